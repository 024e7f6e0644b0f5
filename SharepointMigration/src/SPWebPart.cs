namespace SharepointMigration {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:deployment-manifest-schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SPWebPart {
        
        private object[] itemsField;
        
        private ItemsChoiceType[] itemsElementNameField;
        
        private string nameField;
        
        private string listIdField;
        
        private string listRootFolderUrlField;
        
        private string typeField;
        
        private System.Nullable<int> userIdField;
        
        private string displayNameField;
        
        private string webPartTypeIdField;
        
        private string assemblyField;
        
        private string classField;
        
        private string solutionIdField;
        
        private string versionField;
        
        private string baseViewIDField;
        
        private string webPartZoneIDField;
        
        private string isIncludedField;
        
        private string webPartOrderField;
        
        private string frameStateField;
        
        private string sourceField;
        
        private string allUsersPropertiesField;
        
        private string perUserPropertiesField;
        
        private string webPartIdPropertyField;
        
        private string contentTypeIdField;
        
        private string levelField;
        
        private string flagsField;
        
        private string scopeField;
        
        private System.Nullable<bool> hiddenField;
        
        private System.Nullable<bool> threadedField;
        
        private System.Nullable<bool> readOnlyField;
        
        private System.Nullable<bool> recurrenceRowsetField;
        
        private System.Nullable<bool> fPModifiedField;
        
        private string moderationTypeField;
        
        private System.Nullable<bool> personalField;
        
        private System.Nullable<bool> orderedViewField;
        
        [System.Xml.Serialization.XmlElementAttribute("OpenApplicationExtension", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("Script", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("RowLimitExceeded", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("View", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("Toolbar", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("RowLimit", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("ParameterBindings", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("PagedRowset", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("Query", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("ProjectedFields", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("ViewBidiHeader", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("ViewFooter", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("ViewHeader", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("ViewEmpty", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("ViewFields", typeof(SPFieldLinkCollection))]
        [System.Xml.Serialization.XmlElementAttribute("ViewStyle", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("XslLink", typeof(object))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlElementAttribute("WebParts", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("Xsl", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("ViewData", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("GroupByHeader", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("GroupByFooter", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("JS", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("InlineEdit", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("Formats", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("Aggregations", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("ViewBody", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("CalendarViewStyles", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("CalendarSettings", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("JSLink", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("MobileItemLimit", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("Mobile", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("PagedRecurrenceRowset", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("PagedClientCallbackRowset", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("Method", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("List", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("Joins", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("MetaData", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("ListFormBody", typeof(object))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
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
        public string ListId {
            get {
                return this.listIdField;
            }
            set {
                this.listIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ListRootFolderUrl {
            get {
                return this.listRootFolderUrlField;
            }
            set {
                this.listRootFolderUrlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int UserId {
            get {
                if ((this.userIdField.HasValue == true)) {
                    return this.userIdField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.userIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UserIdSpecified {
            get {
                return this.userIdField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.userIdField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WebPartTypeId {
            get {
                return this.webPartTypeIdField;
            }
            set {
                this.webPartTypeIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Assembly {
            get {
                return this.assemblyField;
            }
            set {
                this.assemblyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Class {
            get {
                return this.classField;
            }
            set {
                this.classField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SolutionId {
            get {
                return this.solutionIdField;
            }
            set {
                this.solutionIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BaseViewID {
            get {
                return this.baseViewIDField;
            }
            set {
                this.baseViewIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WebPartZoneID {
            get {
                return this.webPartZoneIDField;
            }
            set {
                this.webPartZoneIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IsIncluded {
            get {
                return this.isIncludedField;
            }
            set {
                this.isIncludedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WebPartOrder {
            get {
                return this.webPartOrderField;
            }
            set {
                this.webPartOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FrameState {
            get {
                return this.frameStateField;
            }
            set {
                this.frameStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AllUsersProperties {
            get {
                return this.allUsersPropertiesField;
            }
            set {
                this.allUsersPropertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PerUserProperties {
            get {
                return this.perUserPropertiesField;
            }
            set {
                this.perUserPropertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WebPartIdProperty {
            get {
                return this.webPartIdPropertyField;
            }
            set {
                this.webPartIdPropertyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ContentTypeId {
            get {
                return this.contentTypeIdField;
            }
            set {
                this.contentTypeIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Flags {
            get {
                return this.flagsField;
            }
            set {
                this.flagsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Scope {
            get {
                return this.scopeField;
            }
            set {
                this.scopeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Hidden {
            get {
                if ((this.hiddenField.HasValue == true)) {
                    return this.hiddenField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.hiddenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HiddenSpecified {
            get {
                return this.hiddenField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.hiddenField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Threaded {
            get {
                if ((this.threadedField.HasValue == true)) {
                    return this.threadedField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.threadedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThreadedSpecified {
            get {
                return this.threadedField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.threadedField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReadOnly {
            get {
                if ((this.readOnlyField.HasValue == true)) {
                    return this.readOnlyField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.readOnlyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReadOnlySpecified {
            get {
                return this.readOnlyField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.readOnlyField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool RecurrenceRowset {
            get {
                if ((this.recurrenceRowsetField.HasValue == true)) {
                    return this.recurrenceRowsetField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.recurrenceRowsetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RecurrenceRowsetSpecified {
            get {
                return this.recurrenceRowsetField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.recurrenceRowsetField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FPModified {
            get {
                if ((this.fPModifiedField.HasValue == true)) {
                    return this.fPModifiedField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.fPModifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FPModifiedSpecified {
            get {
                return this.fPModifiedField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.fPModifiedField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ModerationType {
            get {
                return this.moderationTypeField;
            }
            set {
                this.moderationTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Personal {
            get {
                if ((this.personalField.HasValue == true)) {
                    return this.personalField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.personalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PersonalSpecified {
            get {
                return this.personalField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.personalField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool OrderedView {
            get {
                if ((this.orderedViewField.HasValue == true)) {
                    return this.orderedViewField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.orderedViewField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrderedViewSpecified {
            get {
                return this.orderedViewField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.orderedViewField = null;
                }
            }
        }
    }
}
