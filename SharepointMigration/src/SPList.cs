namespace SharepointMigration
{
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:deployment-manifest-schema")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SPDocumentLibrary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SPPictureLibrary))]
    public class SPList
    {

        private System.Collections.Generic.List<object> itemsField;

        private string idField;

        private string titleField;

        private string rootFolderIdField;

        private string rootFolderUrlField;

        private string parentWebIdField;

        private string parentWebUrlField;

        private System.Nullable<SPBaseType> baseTypeField;

        private string baseTemplateField;

        private string templateFeatureIdField;

        private string descriptionField;

        private string directionField;

        private string documentTemplateIdField;

        private string eventSinkAssemblyField;

        private string sendToLocationNameField;

        private string sendToLocationUrlField;

        private string eventSinkClassField;

        private string eventSinkDataField;

        private string imageUrlField;

        private System.Nullable<bool> allowDeletionField;

        private System.Nullable<bool> allowMultiResponsesField;

        private System.Nullable<bool> enableAttachmentsField;

        private System.Nullable<bool> enableModerationField;

        private System.Nullable<bool> enableVersioningField;

        private System.Nullable<bool> enableMinorVersionsField;

        private System.Nullable<bool> requestAccessEnabledField;

        private System.Nullable<DraftVisibilityType> draftVersionVisibilityField;

        private System.Nullable<bool> forceCheckoutField;

        private System.Nullable<bool> excludeFromTemplateField;

        private System.Nullable<bool> hiddenField;

        private System.Nullable<bool> multipleDataListField;

        private System.Nullable<bool> orderedField;

        private System.Nullable<bool> showUserField;

        private System.Nullable<bool> enablePeopleSelectorField;

        private System.Nullable<bool> enableResourceSelectorField;

        private System.Nullable<bool> noThrottleListOperationsField;

        private string authorField;

        private System.Nullable<System.DateTime> createdField;

        private System.Nullable<bool> onQuickLaunchField;

        private System.Nullable<int> readSecurityField;

        private System.Nullable<int> writeSecurityField;

        private System.Nullable<int> versionField;

        private System.Nullable<int> majorVersionLimitField;

        private System.Nullable<int> majorWithMinorVersionsLimitField;

        private string emailAliasField;

        private System.Nullable<bool> enableContentTypesField;

        private System.Nullable<bool> navigateForFormsPagesField;

        private System.Nullable<bool> needUpdateSiteClientTagField;

        private System.Nullable<bool> enableDeployWithDependentListField;

        private System.Nullable<bool> enableFolderCreationField;

        private System.Nullable<DefaultItemOpen> defaultItemOpenField;

        private string defaultContentApprovalWorkflowIdField;

        private System.Nullable<bool> enableAssignToEmailField;

        private System.Nullable<bool> enableSyndicationField;

        private System.Nullable<bool> irmEnabledField;

        private System.Nullable<bool> irmExpireField;

        private System.Nullable<bool> irmRejectField;

        private System.Nullable<bool> noCrawlField;

        private System.Nullable<bool> enforceDataValidationField;

        private System.Nullable<bool> preserveEmptyValuesField;

        private System.Nullable<bool> strictTypeCoercionField;

        private string titleResourceField;

        private string descriptionResourceField;

        private string dataSourceField;

        private string validationFormulaField;

        private string validationMessageField;

        private System.Nullable<bool> disableGridEditingField;

        private System.Nullable<SPBrowserFileHandling> browserFileHandlingField;

        private System.Nullable<bool> hasUniqueRoleAssignmentsField;

        private System.Nullable<bool> readOnlyUIField;

        private System.Nullable<System.DateTime> modifiedField;

        private System.Collections.Generic.List<System.Xml.XmlAttribute> anyAttrField;

        public SPList()
        {
            this.anyAttrField = new System.Collections.Generic.List<System.Xml.XmlAttribute>();
            this.itemsField = new System.Collections.Generic.List<object>();
        }

        [System.Xml.Serialization.XmlElementAttribute("Resources", typeof(SPUserResourceCollection))]
        [System.Xml.Serialization.XmlElementAttribute("Validation", typeof(ValidationDefinition))]
        [System.Xml.Serialization.XmlElementAttribute("UserCustomActions", typeof(SPUserCustomActionCollection))]
        [System.Xml.Serialization.XmlElementAttribute("Views", typeof(SPViewCollection1))]
        [System.Xml.Serialization.XmlElementAttribute("DeletedFields", typeof(ListDeletedFields))]
        [System.Xml.Serialization.XmlElementAttribute("ContentTypes", typeof(SPContentTypeCollection))]
        [System.Xml.Serialization.XmlElementAttribute("DeletedViews", typeof(ListDeletedViews))]
        [System.Xml.Serialization.XmlElementAttribute("DeletedContentTypes", typeof(ListDeletedContentTypes))]
        [System.Xml.Serialization.XmlElementAttribute("Fields", typeof(SPFieldCollection))]
        [System.Xml.Serialization.XmlElementAttribute("Forms", typeof(SPFormCollection))]
        [System.Xml.Serialization.XmlElementAttribute("EventReceivers", typeof(SPEventReceiverDefinitionCollection))]
        [System.Xml.Serialization.XmlElementAttribute("FieldIndexes", typeof(SPFieldIndexCollection))]
        public System.Collections.Generic.List<object> Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RootFolderId
        {
            get
            {
                return this.rootFolderIdField;
            }
            set
            {
                this.rootFolderIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RootFolderUrl
        {
            get
            {
                return this.rootFolderUrlField;
            }
            set
            {
                this.rootFolderUrlField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ParentWebId
        {
            get
            {
                return this.parentWebIdField;
            }
            set
            {
                this.parentWebIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ParentWebUrl
        {
            get
            {
                return this.parentWebUrlField;
            }
            set
            {
                this.parentWebUrlField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SPBaseType BaseType
        {
            get
            {
                if ((this.baseTypeField == null))
                {
                    return SPBaseType.UnspecifiedBaseType;
                }
                else
                {
                    return ((SPBaseType)(this.baseTypeField));
                }
            }
            set
            {
                this.baseTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseTypeSpecified
        {
            get
            {
                return this.baseTypeField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.baseTypeField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BaseTemplate
        {
            get
            {
                return this.baseTemplateField;
            }
            set
            {
                this.baseTemplateField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TemplateFeatureId
        {
            get
            {
                return this.templateFeatureIdField;
            }
            set
            {
                this.templateFeatureIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Direction
        {
            get
            {
                return this.directionField;
            }
            set
            {
                this.directionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DocumentTemplateId
        {
            get
            {
                return this.documentTemplateIdField;
            }
            set
            {
                this.documentTemplateIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EventSinkAssembly
        {
            get
            {
                return this.eventSinkAssemblyField;
            }
            set
            {
                this.eventSinkAssemblyField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SendToLocationName
        {
            get
            {
                return this.sendToLocationNameField;
            }
            set
            {
                this.sendToLocationNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SendToLocationUrl
        {
            get
            {
                return this.sendToLocationUrlField;
            }
            set
            {
                this.sendToLocationUrlField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EventSinkClass
        {
            get
            {
                return this.eventSinkClassField;
            }
            set
            {
                this.eventSinkClassField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EventSinkData
        {
            get
            {
                return this.eventSinkDataField;
            }
            set
            {
                this.eventSinkDataField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ImageUrl
        {
            get
            {
                return this.imageUrlField;
            }
            set
            {
                this.imageUrlField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AllowDeletion
        {
            get
            {
                return ((this.allowDeletionField.HasValue) && (this.allowDeletionField.Value));
            }
            set
            {
                this.allowDeletionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowDeletionSpecified
        {
            get
            {
                return this.allowDeletionField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.allowDeletionField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AllowMultiResponses
        {
            get
            {
                return ((this.allowMultiResponsesField.HasValue) && (this.allowMultiResponsesField.Value));
            }
            set
            {
                this.allowMultiResponsesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowMultiResponsesSpecified
        {
            get
            {
                return this.allowMultiResponsesField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.allowMultiResponsesField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableAttachments
        {
            get
            {
                return ((this.enableAttachmentsField.HasValue) && (this.enableAttachmentsField.Value));
            }
            set
            {
                this.enableAttachmentsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableAttachmentsSpecified
        {
            get
            {
                return this.enableAttachmentsField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.enableAttachmentsField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableModeration
        {
            get
            {
                return ((this.enableModerationField.HasValue) && (this.enableModerationField.Value));
            }
            set
            {
                this.enableModerationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableModerationSpecified
        {
            get
            {
                return this.enableModerationField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.enableModerationField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableVersioning
        {
            get
            {
                return ((this.enableVersioningField.HasValue) && (this.enableVersioningField.Value));
            }
            set
            {
                this.enableVersioningField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableVersioningSpecified
        {
            get
            {
                return this.enableVersioningField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.enableVersioningField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableMinorVersions
        {
            get
            {
                return ((this.enableMinorVersionsField.HasValue) && (this.enableMinorVersionsField.Value));
            }
            set
            {
                this.enableMinorVersionsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableMinorVersionsSpecified
        {
            get
            {
                return this.enableMinorVersionsField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.enableMinorVersionsField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool RequestAccessEnabled
        {
            get
            {
                return ((this.requestAccessEnabledField.HasValue) && (this.requestAccessEnabledField.Value));
            }
            set
            {
                this.requestAccessEnabledField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestAccessEnabledSpecified
        {
            get
            {
                return this.requestAccessEnabledField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.requestAccessEnabledField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DraftVisibilityType DraftVersionVisibility
        {
            get
            {
                if ((this.draftVersionVisibilityField == null))
                {
                    return SharepointMigration.DraftVisibilityType.Reader;
                }
                else
                {
                    return ((DraftVisibilityType)(this.draftVersionVisibilityField));
                }
            }
            set
            {
                this.draftVersionVisibilityField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DraftVersionVisibilitySpecified
        {
            get
            {
                return this.draftVersionVisibilityField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.draftVersionVisibilityField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ForceCheckout
        {
            get
            {
                return ((this.forceCheckoutField.HasValue) && (this.forceCheckoutField.Value));
            }
            set
            {
                this.forceCheckoutField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForceCheckoutSpecified
        {
            get
            {
                return this.forceCheckoutField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.forceCheckoutField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ExcludeFromTemplate
        {
            get
            {
                return ((this.excludeFromTemplateField.HasValue) && (this.excludeFromTemplateField.Value));
            }
            set
            {
                this.excludeFromTemplateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExcludeFromTemplateSpecified
        {
            get
            {
                return this.excludeFromTemplateField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.excludeFromTemplateField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Hidden
        {
            get
            {
                return ((this.hiddenField.HasValue) && (this.hiddenField.Value));
            }
            set
            {
                this.hiddenField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HiddenSpecified
        {
            get
            {
                return this.hiddenField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.hiddenField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool MultipleDataList
        {
            get
            {
                return ((this.multipleDataListField.HasValue) && (this.multipleDataListField.Value));
            }
            set
            {
                this.multipleDataListField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MultipleDataListSpecified
        {
            get
            {
                return this.multipleDataListField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.multipleDataListField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Ordered
        {
            get
            {
                return ((this.orderedField.HasValue) && (this.orderedField.Value));
            }
            set
            {
                this.orderedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrderedSpecified
        {
            get
            {
                return this.orderedField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.orderedField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShowUser
        {
            get
            {
                return ((this.showUserField.HasValue) && (this.showUserField.Value));
            }
            set
            {
                this.showUserField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowUserSpecified
        {
            get
            {
                return this.showUserField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.showUserField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnablePeopleSelector
        {
            get
            {
                return ((this.enablePeopleSelectorField.HasValue) && (this.enablePeopleSelectorField.Value));
            }
            set
            {
                this.enablePeopleSelectorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnablePeopleSelectorSpecified
        {
            get
            {
                return this.enablePeopleSelectorField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.enablePeopleSelectorField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableResourceSelector
        {
            get
            {
                return ((this.enableResourceSelectorField.HasValue) && (this.enableResourceSelectorField.Value));
            }
            set
            {
                this.enableResourceSelectorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableResourceSelectorSpecified
        {
            get
            {
                return this.enableResourceSelectorField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.enableResourceSelectorField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool NoThrottleListOperations
        {
            get
            {
                return ((this.noThrottleListOperationsField.HasValue) && (this.noThrottleListOperationsField.Value));
            }
            set
            {
                this.noThrottleListOperationsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NoThrottleListOperationsSpecified
        {
            get
            {
                return this.noThrottleListOperationsField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.noThrottleListOperationsField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Author
        {
            get
            {
                return this.authorField;
            }
            set
            {
                this.authorField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime Created
        {
            get
            {
                if ((this.createdField == null))
                {
                    return default(System.DateTime);
                }
                else
                {
                    return ((System.DateTime)(this.createdField));
                }
            }
            set
            {
                this.createdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CreatedSpecified
        {
            get
            {
                return this.createdField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.createdField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool OnQuickLaunch
        {
            get
            {
                return ((this.onQuickLaunchField.HasValue) && (this.onQuickLaunchField.Value));
            }
            set
            {
                this.onQuickLaunchField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OnQuickLaunchSpecified
        {
            get
            {
                return this.onQuickLaunchField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.onQuickLaunchField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ReadSecurity
        {
            get
            {
                if ((this.readSecurityField == null))
                {
                    return 0;
                }
                else
                {
                    return ((int)(this.readSecurityField));
                }
            }
            set
            {
                this.readSecurityField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReadSecuritySpecified
        {
            get
            {
                return this.readSecurityField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.readSecurityField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int WriteSecurity
        {
            get
            {
                if ((this.writeSecurityField == null))
                {
                    return 0;
                }
                else
                {
                    return ((int)(this.writeSecurityField));
                }
            }
            set
            {
                this.writeSecurityField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WriteSecuritySpecified
        {
            get
            {
                return this.writeSecurityField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.writeSecurityField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Version
        {
            get
            {
                if ((this.versionField == null))
                {
                    return 0;
                }
                else
                {
                    return ((int)(this.versionField));
                }
            }
            set
            {
                this.versionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VersionSpecified
        {
            get
            {
                return this.versionField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.versionField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MajorVersionLimit
        {
            get
            {
                if ((this.majorVersionLimitField == null))
                {
                    return 0;
                }
                else
                {
                    return ((int)(this.majorVersionLimitField));
                }
            }
            set
            {
                this.majorVersionLimitField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MajorVersionLimitSpecified
        {
            get
            {
                return this.majorVersionLimitField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.majorVersionLimitField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MajorWithMinorVersionsLimit
        {
            get
            {
                if ((this.majorWithMinorVersionsLimitField == null))
                {
                    return 0;
                }
                else
                {
                    return ((int)(this.majorWithMinorVersionsLimitField));
                }
            }
            set
            {
                this.majorWithMinorVersionsLimitField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MajorWithMinorVersionsLimitSpecified
        {
            get
            {
                return this.majorWithMinorVersionsLimitField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.majorWithMinorVersionsLimitField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EmailAlias
        {
            get
            {
                return this.emailAliasField;
            }
            set
            {
                this.emailAliasField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableContentTypes
        {
            get
            {
                return ((this.enableContentTypesField.HasValue) && (this.enableContentTypesField.Value));
            }
            set
            {
                this.enableContentTypesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableContentTypesSpecified
        {
            get
            {
                return this.enableContentTypesField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.enableContentTypesField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool NavigateForFormsPages
        {
            get
            {
                return ((this.navigateForFormsPagesField.HasValue) && (this.navigateForFormsPagesField.Value));
            }
            set
            {
                this.navigateForFormsPagesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NavigateForFormsPagesSpecified
        {
            get
            {
                return this.navigateForFormsPagesField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.navigateForFormsPagesField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool NeedUpdateSiteClientTag
        {
            get
            {
                return ((this.needUpdateSiteClientTagField.HasValue) && (this.needUpdateSiteClientTagField.Value));
            }
            set
            {
                this.needUpdateSiteClientTagField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NeedUpdateSiteClientTagSpecified
        {
            get
            {
                return this.needUpdateSiteClientTagField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.needUpdateSiteClientTagField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableDeployWithDependentList
        {
            get
            {
                return ((this.enableDeployWithDependentListField.HasValue) && (this.enableDeployWithDependentListField.Value));
            }
            set
            {
                this.enableDeployWithDependentListField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableDeployWithDependentListSpecified
        {
            get
            {
                return this.enableDeployWithDependentListField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.enableDeployWithDependentListField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableFolderCreation
        {
            get
            {
                return ((this.enableFolderCreationField.HasValue) && (this.enableFolderCreationField.Value));
            }
            set
            {
                this.enableFolderCreationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableFolderCreationSpecified
        {
            get
            {
                return this.enableFolderCreationField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.enableFolderCreationField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DefaultItemOpen DefaultItemOpen
        {
            get
            {
                if ((this.defaultItemOpenField == null))
                {
                    return SharepointMigration.DefaultItemOpen.Browser;
                }
                else
                {
                    return ((DefaultItemOpen)(this.defaultItemOpenField));
                }
            }
            set
            {
                this.defaultItemOpenField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DefaultItemOpenSpecified
        {
            get
            {
                return this.defaultItemOpenField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.defaultItemOpenField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DefaultContentApprovalWorkflowId
        {
            get
            {
                return this.defaultContentApprovalWorkflowIdField;
            }
            set
            {
                this.defaultContentApprovalWorkflowIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableAssignToEmail
        {
            get
            {
                return ((this.enableAssignToEmailField.HasValue) && (this.enableAssignToEmailField.Value));
            }
            set
            {
                this.enableAssignToEmailField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableAssignToEmailSpecified
        {
            get
            {
                return this.enableAssignToEmailField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.enableAssignToEmailField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableSyndication
        {
            get
            {
                return ((this.enableSyndicationField.HasValue) && (this.enableSyndicationField.Value));
            }
            set
            {
                this.enableSyndicationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableSyndicationSpecified
        {
            get
            {
                return this.enableSyndicationField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.enableSyndicationField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IrmEnabled
        {
            get
            {
                return ((this.irmEnabledField.HasValue) && (this.irmEnabledField.Value));
            }
            set
            {
                this.irmEnabledField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IrmEnabledSpecified
        {
            get
            {
                return this.irmEnabledField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.irmEnabledField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IrmExpire
        {
            get
            {
                return ((this.irmExpireField.HasValue) && (this.irmExpireField.Value));
            }
            set
            {
                this.irmExpireField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IrmExpireSpecified
        {
            get
            {
                return this.irmExpireField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.irmExpireField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IrmReject
        {
            get
            {
                return ((this.irmRejectField.HasValue) && (this.irmRejectField.Value));
            }
            set
            {
                this.irmRejectField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IrmRejectSpecified
        {
            get
            {
                return this.irmRejectField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.irmRejectField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool NoCrawl
        {
            get
            {
                return ((this.noCrawlField.HasValue) && (this.noCrawlField.Value));
            }
            set
            {
                this.noCrawlField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NoCrawlSpecified
        {
            get
            {
                return this.noCrawlField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.noCrawlField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnforceDataValidation
        {
            get
            {
                return ((this.enforceDataValidationField.HasValue) && (this.enforceDataValidationField.Value));
            }
            set
            {
                this.enforceDataValidationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnforceDataValidationSpecified
        {
            get
            {
                return this.enforceDataValidationField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.enforceDataValidationField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool PreserveEmptyValues
        {
            get
            {
                return ((this.preserveEmptyValuesField.HasValue) && (this.preserveEmptyValuesField.Value));
            }
            set
            {
                this.preserveEmptyValuesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PreserveEmptyValuesSpecified
        {
            get
            {
                return this.preserveEmptyValuesField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.preserveEmptyValuesField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool StrictTypeCoercion
        {
            get
            {
                return ((this.strictTypeCoercionField.HasValue) && (this.strictTypeCoercionField.Value));
            }
            set
            {
                this.strictTypeCoercionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StrictTypeCoercionSpecified
        {
            get
            {
                return this.strictTypeCoercionField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.strictTypeCoercionField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TitleResource
        {
            get
            {
                return this.titleResourceField;
            }
            set
            {
                this.titleResourceField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DescriptionResource
        {
            get
            {
                return this.descriptionResourceField;
            }
            set
            {
                this.descriptionResourceField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DataSource
        {
            get
            {
                return this.dataSourceField;
            }
            set
            {
                this.dataSourceField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ValidationFormula
        {
            get
            {
                return this.validationFormulaField;
            }
            set
            {
                this.validationFormulaField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ValidationMessage
        {
            get
            {
                return this.validationMessageField;
            }
            set
            {
                this.validationMessageField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DisableGridEditing
        {
            get
            {
                return ((this.disableGridEditingField.HasValue) && (this.disableGridEditingField.Value));
            }
            set
            {
                this.disableGridEditingField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DisableGridEditingSpecified
        {
            get
            {
                return this.disableGridEditingField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.disableGridEditingField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SPBrowserFileHandling BrowserFileHandling
        {
            get
            {
                if ((this.browserFileHandlingField == null))
                {
                    return SharepointMigration.SPBrowserFileHandling.Permissive;
                }
                else
                {
                    return ((SPBrowserFileHandling)(this.browserFileHandlingField));
                }
            }
            set
            {
                this.browserFileHandlingField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BrowserFileHandlingSpecified
        {
            get
            {
                return this.browserFileHandlingField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.browserFileHandlingField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasUniqueRoleAssignments
        {
            get
            {
                return ((this.hasUniqueRoleAssignmentsField.HasValue) && (this.hasUniqueRoleAssignmentsField.Value));
            }
            set
            {
                this.hasUniqueRoleAssignmentsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasUniqueRoleAssignmentsSpecified
        {
            get
            {
                return this.hasUniqueRoleAssignmentsField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.hasUniqueRoleAssignmentsField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReadOnlyUI
        {
            get
            {
                return ((this.readOnlyUIField.HasValue) && (this.readOnlyUIField.Value));
            }
            set
            {
                this.readOnlyUIField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReadOnlyUISpecified
        {
            get
            {
                return this.readOnlyUIField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.readOnlyUIField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime Modified
        {
            get
            {
                if ((this.modifiedField == null))
                {
                    return default(System.DateTime);
                }
                else
                {
                    return ((System.DateTime)(this.modifiedField));
                }
            }
            set
            {
                this.modifiedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ModifiedSpecified
        {
            get
            {
                return this.modifiedField.HasValue;
            }
            set
            {
                if ((value == false))
                {
                    this.modifiedField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Collections.Generic.List<System.Xml.XmlAttribute> AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }
    }
}
