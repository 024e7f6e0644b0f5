namespace SharepointMigration {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:deployment-manifest-schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SPPersonalization {
        
        private string webPartIdField;
        
        private int userIdField;
        
        private string webPartOrderField;
        
        private string webPartZoneIdField;
        
        private string isIncludedField;
        
        private string frameStateField;
        
        private string userPropertiesField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WebPartId {
            get {
                return this.webPartIdField;
            }
            set {
                this.webPartIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int UserId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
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
        public string WebPartZoneId {
            get {
                return this.webPartZoneIdField;
            }
            set {
                this.webPartZoneIdField = value;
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
        public string FrameState {
            get {
                return this.frameStateField;
            }
            set {
                this.frameStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UserProperties {
            get {
                return this.userPropertiesField;
            }
            set {
                this.userPropertiesField = value;
            }
        }
    }
}
