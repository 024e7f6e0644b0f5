namespace SharepointMigration {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:deployment-manifest-schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SPFeature {
        
        private string idField;
        
        private string versionField;
        
        private string webIdField;
        
        private string propertiesField;
        
        private string featureDefinitionNameField;
        
        private System.Nullable<bool> isUserSolutionFeatureField;
        
        private int featureDefinitionScopeField;
        
        public SPFeature() {
            this.versionField = "0.0.0.0";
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
        [System.ComponentModel.DefaultValueAttribute("0.0.0.0")]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WebId {
            get {
                return this.webIdField;
            }
            set {
                this.webIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FeatureDefinitionName {
            get {
                return this.featureDefinitionNameField;
            }
            set {
                this.featureDefinitionNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsUserSolutionFeature {
            get {
                if ((this.isUserSolutionFeatureField.HasValue == true)) {
                    return this.isUserSolutionFeatureField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.isUserSolutionFeatureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsUserSolutionFeatureSpecified {
            get {
                return this.isUserSolutionFeatureField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.isUserSolutionFeatureField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FeatureDefinitionScope {
            get {
                return this.featureDefinitionScopeField;
            }
            set {
                this.featureDefinitionScopeField = value;
            }
        }
    }
}
