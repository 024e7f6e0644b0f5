namespace SharepointMigration {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:deployment-manifest-schema")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SPWeb {
        
        private System.Collections.Generic.List<DictionaryEntry> propertiesField;
        
        private System.Collections.Generic.List<SPEventReceiverDefinition> siteEventReceiversField;
        
        private System.Collections.Generic.List<SPEventReceiverDefinition> eventReceiversField;
        
        private System.Collections.Generic.List<SPUserCustomActionDefinition> userCustomActionsField;
        
        private System.Collections.Generic.List<SPUserResourceDefinition> resourcesField;
        
        private System.Collections.Generic.List<SPUserSolution> userSolutionsField;
        
        private string idField;
        
        private string parentIdField;
        
        private string nameField;
        
        private string titleField;
        
        private string localeField;
        
        private System.Nullable<long> languageField;
        
        private bool isRootWebField;
        
        private string serverRelativeUrlField;
        
        private System.Nullable<int> currencyLocaleIdField;
        
        private System.Nullable<long> regionalSettingsLocaleIdField;
        
        private string requestAccessEmailField;
        
        private System.Nullable<int> timeZoneIdField;
        
        private System.Nullable<bool> time24Field;
        
        private System.Nullable<int> calendarTypeField;
        
        private System.Nullable<int> adjustHijriDaysField;
        
        private System.Nullable<int> collationField;
        
        private System.Nullable<short> alternateCalendarTypeField;
        
        private System.Nullable<bool> showWeeksField;
        
        private System.Nullable<short> firstWeekOfYearField;
        
        private System.Nullable<short> workDaysField;
        
        private System.Nullable<short> workDayStartHourField;
        
        private System.Nullable<short> workDayEndHourField;
        
        private System.Nullable<long> firstDayOfWeekField;
        
        private string descriptionField;
        
        private string alternateHeaderField;
        
        private string authorField;
        
        private System.Nullable<int> configurationField;
        
        private System.Nullable<bool> hasUniqueRoleAssignmentsField;
        
        private System.Nullable<bool> hasUniqueRoleDefinitionsField;
        
        private System.Nullable<System.DateTime> createdField;
        
        private string themeCompositeField;
        
        private string themedCssFolderUrlField;
        
        private string webTemplateField;
        
        private System.Nullable<AnonymousState> anonymousStateField;
        
        private string rootFolderIdField;
        
        private System.Nullable<bool> systemCatalogsIncludedField;
        
        private string welcomePageUrlField;
        
        private string alternateCssUrlField;
        
        private string customizedCssFilesField;
        
        private string customJSUrlField;
        
        private System.Nullable<bool> includeSupportingFoldersField;
        
        private string securityProviderField;
        
        private string masterUrlField;
        
        private string customMasterUrlField;
        
        private string siteLogoUrlField;
        
        private string siteLogoDescriptionField;
        
        private System.Nullable<bool> useSharedNavigationField;
        
        private System.Nullable<int> uIVersionField;
        
        private System.Nullable<short> clientTagField;
        
        private System.Nullable<bool> isMultilingualField;
        
        private string alternateUICulturesField;
        
        private System.Nullable<bool> overwriteTranslationsOnChangeField;
        
        private string appInstanceIdField;
        
        private string appWebDomainIdField;
        
        private System.Nullable<bool> noCrawlField;
        
        private System.Nullable<bool> allowAutomaticASPXPageIndexingField;
        
        private System.Nullable<bool> presenceEnabledField;
        
        private System.Nullable<bool> syndicationEnabledField;
        
        private System.Nullable<bool> quickLaunchEnabledField;
        
        private System.Nullable<bool> treeViewEnabledField;
        
        private System.Nullable<bool> parserEnabledField;
        
        private System.Nullable<bool> provisionedField;
        
        private System.Nullable<bool> cacheAllSchemaField;
        
        private System.Nullable<WebASPXPageIndexMode> aSPXPageIndexModeField;
        
        private System.Nullable<bool> uIVersionConfigurationEnabledField;
        
        private System.Nullable<bool> excludeFromOfflineClientField;
        
        private System.Nullable<bool> enableMinimalDownloadField;

        private System.Nullable<bool> hideSiteContentsLinkField;


        public SPWeb() {
            this.userSolutionsField = new System.Collections.Generic.List<SPUserSolution>();
            this.resourcesField = new System.Collections.Generic.List<SPUserResourceDefinition>();
            this.userCustomActionsField = new System.Collections.Generic.List<SPUserCustomActionDefinition>();
            this.eventReceiversField = new System.Collections.Generic.List<SPEventReceiverDefinition>();
            this.siteEventReceiversField = new System.Collections.Generic.List<SPEventReceiverDefinition>();
            this.propertiesField = new System.Collections.Generic.List<DictionaryEntry>();
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Property", IsNullable=false)]
        public System.Collections.Generic.List<DictionaryEntry> Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("EventReceiver", IsNullable=false)]
        public System.Collections.Generic.List<SPEventReceiverDefinition> SiteEventReceivers {
            get {
                return this.siteEventReceiversField;
            }
            set {
                this.siteEventReceiversField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("EventReceiver", IsNullable=false)]
        public System.Collections.Generic.List<SPEventReceiverDefinition> EventReceivers {
            get {
                return this.eventReceiversField;
            }
            set {
                this.eventReceiversField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("UserCustomAction", IsNullable=false)]
        public System.Collections.Generic.List<SPUserCustomActionDefinition> UserCustomActions {
            get {
                return this.userCustomActionsField;
            }
            set {
                this.userCustomActionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Resource", IsNullable=false)]
        public System.Collections.Generic.List<SPUserResourceDefinition> Resources {
            get {
                return this.resourcesField;
            }
            set {
                this.resourcesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("UserSolution", IsNullable=false)]
        public System.Collections.Generic.List<SPUserSolution> UserSolutions {
            get {
                return this.userSolutionsField;
            }
            set {
                this.userSolutionsField = value;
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
        public string ParentId {
            get {
                return this.parentIdField;
            }
            set {
                this.parentIdField = value;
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
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Locale {
            get {
                return this.localeField;
            }
            set {
                this.localeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long Language {
            get {
                if ((this.languageField.HasValue == true)) {
                    return this.languageField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.languageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LanguageSpecified {
            get {
                return this.languageField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.languageField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsRootWeb {
            get {
                return this.isRootWebField;
            }
            set {
                this.isRootWebField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ServerRelativeUrl {
            get {
                return this.serverRelativeUrlField;
            }
            set {
                this.serverRelativeUrlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CurrencyLocaleId {
            get {
                if ((this.currencyLocaleIdField.HasValue == true)) {
                    return this.currencyLocaleIdField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.currencyLocaleIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CurrencyLocaleIdSpecified {
            get {
                return this.currencyLocaleIdField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.currencyLocaleIdField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long RegionalSettingsLocaleId {
            get {
                if ((this.regionalSettingsLocaleIdField.HasValue == true)) {
                    return this.regionalSettingsLocaleIdField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.regionalSettingsLocaleIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RegionalSettingsLocaleIdSpecified {
            get {
                return this.regionalSettingsLocaleIdField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.regionalSettingsLocaleIdField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RequestAccessEmail {
            get {
                return this.requestAccessEmailField;
            }
            set {
                this.requestAccessEmailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TimeZoneId {
            get {
                if ((this.timeZoneIdField.HasValue == true)) {
                    return this.timeZoneIdField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.timeZoneIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeZoneIdSpecified {
            get {
                return this.timeZoneIdField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.timeZoneIdField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Time24 {
            get {
                if ((this.time24Field.HasValue == true)) {
                    return this.time24Field.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.time24Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Time24Specified {
            get {
                return this.time24Field.HasValue;
            }
            set {
                if ((value == false)) {
                    this.time24Field = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CalendarType {
            get {
                if ((this.calendarTypeField.HasValue == true)) {
                    return this.calendarTypeField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.calendarTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CalendarTypeSpecified {
            get {
                return this.calendarTypeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.calendarTypeField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AdjustHijriDays {
            get {
                if ((this.adjustHijriDaysField.HasValue == true)) {
                    return this.adjustHijriDaysField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.adjustHijriDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AdjustHijriDaysSpecified {
            get {
                return this.adjustHijriDaysField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.adjustHijriDaysField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Collation {
            get {
                if ((this.collationField.HasValue == true)) {
                    return this.collationField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.collationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CollationSpecified {
            get {
                return this.collationField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.collationField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short AlternateCalendarType {
            get {
                if ((this.alternateCalendarTypeField.HasValue == true)) {
                    return this.alternateCalendarTypeField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.alternateCalendarTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlternateCalendarTypeSpecified {
            get {
                return this.alternateCalendarTypeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.alternateCalendarTypeField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShowWeeks {
            get {
                if ((this.showWeeksField.HasValue == true)) {
                    return this.showWeeksField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.showWeeksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShowWeeksSpecified {
            get {
                return this.showWeeksField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.showWeeksField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short FirstWeekOfYear {
            get {
                if ((this.firstWeekOfYearField.HasValue == true)) {
                    return this.firstWeekOfYearField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.firstWeekOfYearField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FirstWeekOfYearSpecified {
            get {
                return this.firstWeekOfYearField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.firstWeekOfYearField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short WorkDays {
            get {
                if ((this.workDaysField.HasValue == true)) {
                    return this.workDaysField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.workDaysField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WorkDaysSpecified {
            get {
                return this.workDaysField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.workDaysField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short WorkDayStartHour {
            get {
                if ((this.workDayStartHourField.HasValue == true)) {
                    return this.workDayStartHourField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.workDayStartHourField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WorkDayStartHourSpecified {
            get {
                return this.workDayStartHourField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.workDayStartHourField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short WorkDayEndHour {
            get {
                if ((this.workDayEndHourField.HasValue == true)) {
                    return this.workDayEndHourField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.workDayEndHourField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WorkDayEndHourSpecified {
            get {
                return this.workDayEndHourField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.workDayEndHourField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long FirstDayOfWeek {
            get {
                if ((this.firstDayOfWeekField.HasValue == true)) {
                    return this.firstDayOfWeekField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.firstDayOfWeekField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FirstDayOfWeekSpecified {
            get {
                return this.firstDayOfWeekField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.firstDayOfWeekField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlternateHeader {
            get {
                return this.alternateHeaderField;
            }
            set {
                this.alternateHeaderField = value;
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
        public int Configuration {
            get {
                if ((this.configurationField.HasValue == true)) {
                    return this.configurationField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.configurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConfigurationSpecified {
            get {
                return this.configurationField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.configurationField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasUniqueRoleAssignments {
            get {
                if ((this.hasUniqueRoleAssignmentsField.HasValue == true)) {
                    return this.hasUniqueRoleAssignmentsField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.hasUniqueRoleAssignmentsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasUniqueRoleAssignmentsSpecified {
            get {
                return this.hasUniqueRoleAssignmentsField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.hasUniqueRoleAssignmentsField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasUniqueRoleDefinitions {
            get {
                if ((this.hasUniqueRoleDefinitionsField.HasValue == true)) {
                    return this.hasUniqueRoleDefinitionsField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.hasUniqueRoleDefinitionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasUniqueRoleDefinitionsSpecified {
            get {
                return this.hasUniqueRoleDefinitionsField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.hasUniqueRoleDefinitionsField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime Created {
            get {
                if ((this.createdField.HasValue == true)) {
                    return this.createdField.Value;
                }
                else {
                    return default(System.DateTime);
                }
            }
            set {
                this.createdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CreatedSpecified {
            get {
                return this.createdField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.createdField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ThemeComposite {
            get {
                return this.themeCompositeField;
            }
            set {
                this.themeCompositeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ThemedCssFolderUrl {
            get {
                return this.themedCssFolderUrlField;
            }
            set {
                this.themedCssFolderUrlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WebTemplate {
            get {
                return this.webTemplateField;
            }
            set {
                this.webTemplateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AnonymousState AnonymousState {
            get {
                if ((this.anonymousStateField.HasValue == true)) {
                    return this.anonymousStateField.Value;
                }
                else {
                    return AnonymousState.Disabled;
                }
            }
            set {
                this.anonymousStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnonymousStateSpecified {
            get {
                return this.anonymousStateField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.anonymousStateField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RootFolderId {
            get {
                return this.rootFolderIdField;
            }
            set {
                this.rootFolderIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SystemCatalogsIncluded {
            get {
                if ((this.systemCatalogsIncludedField.HasValue == true)) {
                    return this.systemCatalogsIncludedField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.systemCatalogsIncludedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SystemCatalogsIncludedSpecified {
            get {
                return this.systemCatalogsIncludedField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.systemCatalogsIncludedField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WelcomePageUrl {
            get {
                return this.welcomePageUrlField;
            }
            set {
                this.welcomePageUrlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlternateCssUrl {
            get {
                return this.alternateCssUrlField;
            }
            set {
                this.alternateCssUrlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CustomizedCssFiles {
            get {
                return this.customizedCssFilesField;
            }
            set {
                this.customizedCssFilesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CustomJSUrl {
            get {
                return this.customJSUrlField;
            }
            set {
                this.customJSUrlField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IncludeSupportingFolders {
            get {
                if ((this.includeSupportingFoldersField.HasValue == true)) {
                    return this.includeSupportingFoldersField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.includeSupportingFoldersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IncludeSupportingFoldersSpecified {
            get {
                return this.includeSupportingFoldersField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.includeSupportingFoldersField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SecurityProvider {
            get {
                return this.securityProviderField;
            }
            set {
                this.securityProviderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string MasterUrl {
            get {
                return this.masterUrlField;
            }
            set {
                this.masterUrlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CustomMasterUrl {
            get {
                return this.customMasterUrlField;
            }
            set {
                this.customMasterUrlField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SiteLogoUrl {
            get {
                return this.siteLogoUrlField;
            }
            set {
                this.siteLogoUrlField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SiteLogoDescription {
            get {
                return this.siteLogoDescriptionField;
            }
            set {
                this.siteLogoDescriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UseSharedNavigation {
            get {
                if ((this.useSharedNavigationField.HasValue == true)) {
                    return this.useSharedNavigationField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.useSharedNavigationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseSharedNavigationSpecified {
            get {
                return this.useSharedNavigationField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.useSharedNavigationField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int UIVersion {
            get {
                if ((this.uIVersionField.HasValue == true)) {
                    return this.uIVersionField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.uIVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UIVersionSpecified {
            get {
                return this.uIVersionField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.uIVersionField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public short ClientTag {
            get {
                if ((this.clientTagField.HasValue == true)) {
                    return this.clientTagField.Value;
                }
                else {
                    return 0;
                }
            }
            set {
                this.clientTagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientTagSpecified {
            get {
                return this.clientTagField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.clientTagField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsMultilingual {
            get {
                if ((this.isMultilingualField.HasValue == true)) {
                    return this.isMultilingualField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.isMultilingualField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsMultilingualSpecified {
            get {
                return this.isMultilingualField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.isMultilingualField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlternateUICultures {
            get {
                return this.alternateUICulturesField;
            }
            set {
                this.alternateUICulturesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool OverwriteTranslationsOnChange {
            get {
                if ((this.overwriteTranslationsOnChangeField.HasValue == true)) {
                    return this.overwriteTranslationsOnChangeField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.overwriteTranslationsOnChangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OverwriteTranslationsOnChangeSpecified {
            get {
                return this.overwriteTranslationsOnChangeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.overwriteTranslationsOnChangeField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AppInstanceId {
            get {
                return this.appInstanceIdField;
            }
            set {
                this.appInstanceIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AppWebDomainId {
            get {
                return this.appWebDomainIdField;
            }
            set {
                this.appWebDomainIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool NoCrawl {
            get {
                if ((this.noCrawlField.HasValue == true)) {
                    return this.noCrawlField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.noCrawlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NoCrawlSpecified {
            get {
                return this.noCrawlField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.noCrawlField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AllowAutomaticASPXPageIndexing {
            get {
                if ((this.allowAutomaticASPXPageIndexingField.HasValue == true)) {
                    return this.allowAutomaticASPXPageIndexingField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.allowAutomaticASPXPageIndexingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowAutomaticASPXPageIndexingSpecified {
            get {
                return this.allowAutomaticASPXPageIndexingField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.allowAutomaticASPXPageIndexingField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool PresenceEnabled {
            get {
                if ((this.presenceEnabledField.HasValue == true)) {
                    return this.presenceEnabledField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.presenceEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PresenceEnabledSpecified {
            get {
                return this.presenceEnabledField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.presenceEnabledField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SyndicationEnabled {
            get {
                if ((this.syndicationEnabledField.HasValue == true)) {
                    return this.syndicationEnabledField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.syndicationEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SyndicationEnabledSpecified {
            get {
                return this.syndicationEnabledField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.syndicationEnabledField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool QuickLaunchEnabled {
            get {
                if ((this.quickLaunchEnabledField.HasValue == true)) {
                    return this.quickLaunchEnabledField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.quickLaunchEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuickLaunchEnabledSpecified {
            get {
                return this.quickLaunchEnabledField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.quickLaunchEnabledField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool TreeViewEnabled {
            get {
                if ((this.treeViewEnabledField.HasValue == true)) {
                    return this.treeViewEnabledField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.treeViewEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TreeViewEnabledSpecified {
            get {
                return this.treeViewEnabledField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.treeViewEnabledField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ParserEnabled {
            get {
                if ((this.parserEnabledField.HasValue == true)) {
                    return this.parserEnabledField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.parserEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ParserEnabledSpecified {
            get {
                return this.parserEnabledField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.parserEnabledField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Provisioned {
            get {
                if ((this.provisionedField.HasValue == true)) {
                    return this.provisionedField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.provisionedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProvisionedSpecified {
            get {
                return this.provisionedField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.provisionedField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool CacheAllSchema {
            get {
                if ((this.cacheAllSchemaField.HasValue == true)) {
                    return this.cacheAllSchemaField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.cacheAllSchemaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CacheAllSchemaSpecified {
            get {
                return this.cacheAllSchemaField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.cacheAllSchemaField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WebASPXPageIndexMode ASPXPageIndexMode {
            get {
                if ((this.aSPXPageIndexModeField.HasValue == true)) {
                    return this.aSPXPageIndexModeField.Value;
                }
                else {
                    return WebASPXPageIndexMode.Automatic;
                }
            }
            set {
                this.aSPXPageIndexModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ASPXPageIndexModeSpecified {
            get {
                return this.aSPXPageIndexModeField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.aSPXPageIndexModeField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UIVersionConfigurationEnabled {
            get {
                if ((this.uIVersionConfigurationEnabledField.HasValue == true)) {
                    return this.uIVersionConfigurationEnabledField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.uIVersionConfigurationEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UIVersionConfigurationEnabledSpecified {
            get {
                return this.uIVersionConfigurationEnabledField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.uIVersionConfigurationEnabledField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ExcludeFromOfflineClient {
            get {
                if ((this.excludeFromOfflineClientField.HasValue == true)) {
                    return this.excludeFromOfflineClientField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.excludeFromOfflineClientField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExcludeFromOfflineClientSpecified {
            get {
                return this.excludeFromOfflineClientField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.excludeFromOfflineClientField = null;
                }
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableMinimalDownload {
            get {
                if ((this.enableMinimalDownloadField.HasValue == true)) {
                    return this.enableMinimalDownloadField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.enableMinimalDownloadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableMinimalDownloadSpecified {
            get {
                return this.enableMinimalDownloadField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.enableMinimalDownloadField = null;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HideSiteContentsLink {
            get {
                if ((this.hideSiteContentsLinkField.HasValue == true)) {
                    return this.hideSiteContentsLinkField.Value;
                }
                else {
                    return false;
                }
            }
            set {
                this.hideSiteContentsLinkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HideSiteContentsLinkSpecified {
            get {
                return this.hideSiteContentsLinkField.HasValue;
            }
            set {
                if ((value == false)) {
                    this.hideSiteContentsLinkField = null;
                }
            }
        }
    }
}
