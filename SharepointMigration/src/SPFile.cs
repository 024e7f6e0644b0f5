namespace SharepointMigration {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:deployment-manifest-schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SPFile {
        private System.Collections.Generic.List<DictionaryEntry> PropertiesField;
        
        private System.Collections.Generic.List<SPFile> VersionsField;
        
        private System.Collections.Generic.List<SPWebPart> WebPartsField;
        
        private System.Collections.Generic.List<SPPersonalization> PersonalizationsField;
        
        private System.Collections.Generic.List<SPLink> LinksField;
        
        private System.Collections.Generic.List<SPEventReceiverDefinition> EventReceiversField;
        
        private string nameField;
        
        private string idField;
        
        private string urlField;
        
        private System.Nullable<int> listItemIntIdField;
        
        private System.Nullable<bool> inDocumentLibraryField;
        
        private string parentWebIdField;
        
        private string mD5HashField;
        
        private string parentWebUrlField;
        
        private string parentIdField;
        
        private string listIdField;
        
        private string fileValueField;
        
        private string checkinCommentField;
        
        private string versionField;
        
        private string authorField;
        
        private string modifiedByField;
        
        private System.Nullable<System.DateTime> timeCreatedField;
        
        private System.Nullable<System.DateTime> timeLastModifiedField;
        
        private string failureMessageField;
        
        private System.Nullable<bool> isGhostedField;
        
        private string setupPathField;
        
        private string setupPathUserField;
        
        private sbyte setupPathVersionField;
        
        private System.Collections.Generic.List<System.Xml.XmlAttribute> anyAttrField;
        
        public SPFile() {
            this.anyAttrField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.EventReceiversField = new System.Collections.Generic.List<SPEventReceiverDefinition>();
            this.LinksField = new System.Collections.Generic.List<SPLink>();
            this.PersonalizationsField = new System.Collections.Generic.List<SPPersonalization>();
            this.WebPartsField = new System.Collections.Generic.List<SPWebPart>();
            this.VersionsField = new System.Collections.Generic.List<SPFile>();
            this.PropertiesField = new System.Collections.Generic.List<DictionaryEntry>();
            this.versionField = "1.0";
            this.setupPathVersionField = ((sbyte)(15));
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Property", IsNullable=false)]
        public System.Collections.Generic.List<DictionaryEntry> Properties {
            get {
                return this.PropertiesField;
            }
            set {
                this.PropertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("File", IsNullable=false)]
        public System.Collections.Generic.List<SPFile> Versions {
            get {
                return this.VersionsField;
            }
            set {
                this.VersionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("WebPart", IsNullable=false)]
        public System.Collections.Generic.List<SPWebPart> WebParts {
            get {
                return this.WebPartsField;
            }
            set {
                this.WebPartsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Personalization", IsNullable=false)]
        public System.Collections.Generic.List<SPPersonalization> Personalizations {
            get {
                return this.PersonalizationsField;
            }
            set {
                this.PersonalizationsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Link", IsNullable=false)]
        public System.Collections.Generic.List<SPLink> Links {
            get {
                return this.LinksField;
            }
            set {
                this.LinksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("EventReceiver", IsNullable=false)]
        public System.Collections.Generic.List<SPEventReceiverDefinition> EventReceivers {
            get {
                return this.EventReceiversField;
            }
            set {
                this.EventReceiversField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ListItemIntId {
            get {
                if ((this.listItemIntIdField.HasValue == true)) {
                    return this.listItemIntIdField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.listItemIntIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ListItemIntIdSpecified {
            get {
                return this.listItemIntIdField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.listItemIntIdField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool InDocumentLibrary {
            get {
                if ((this.inDocumentLibraryField.HasValue == true)) {
                    return this.inDocumentLibraryField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.inDocumentLibraryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InDocumentLibrarySpecified {
            get {
                return this.inDocumentLibraryField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.inDocumentLibraryField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ParentWebId {
            get {
                return this.parentWebIdField;
            }
            set {
                this.parentWebIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MD5Hash {
            get {
                return this.mD5HashField;
            }
            set {
                this.mD5HashField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ParentWebUrl {
            get {
                return this.parentWebUrlField;
            }
            set {
                this.parentWebUrlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ParentId {
            get {
                return this.parentIdField;
            }
            set {
                this.parentIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ListId {
            get {
                return this.listIdField;
            }
            set {
                this.listIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FileValue {
            get {
                return this.fileValueField;
            }
            set {
                this.fileValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CheckinComment {
            get {
                return this.checkinCommentField;
            }
            set {
                this.checkinCommentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("1.0")]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Author {
            get {
                return this.authorField;
            }
            set {
                this.authorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ModifiedBy {
            get {
                return this.modifiedByField;
            }
            set {
                this.modifiedByField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime TimeCreated {
            get {
                if ((this.timeCreatedField.HasValue == true)) {
                    return this.timeCreatedField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.timeCreatedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeCreatedSpecified {
            get {
                return this.timeCreatedField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.timeCreatedField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime TimeLastModified {
            get {
                if ((this.timeLastModifiedField.HasValue == true)) {
                    return this.timeLastModifiedField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.timeLastModifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeLastModifiedSpecified {
            get {
                return this.timeLastModifiedField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.timeLastModifiedField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FailureMessage {
            get {
                return this.failureMessageField;
            }
            set {
                this.failureMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsGhosted {
            get {
                if ((this.isGhostedField.HasValue == true)) {
                    return this.isGhostedField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.isGhostedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsGhostedSpecified {
            get {
                return this.isGhostedField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.isGhostedField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SetupPath {
            get {
                return this.setupPathField;
            }
            set {
                this.setupPathField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SetupPathUser {
            get {
                return this.setupPathUserField;
            }
            set {
                this.setupPathUserField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(sbyte), "15")]
        public sbyte SetupPathVersion {
            get {
                return this.setupPathVersionField;
            }
            set {
                this.setupPathVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
}
