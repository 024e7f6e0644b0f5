using System;
using System.Collections.Generic;

namespace Common.Modals
{
    /// <summary>
    /// Class contains all required information for migration
    /// </summary>
    public class MigrateInfo
    {
        /// <summary>
        /// All backing fields start with default values: null for strings, lists and objects, false
        /// for bools, 0 for the int and Guid.Empty for the Guids. No constructor here changes those
        /// defaults.
        /// </summary>
        private string _jobId;
        private string _Sourceurl;
        private string _sourceUserName;
        private string _sourcePassword;
        private string _targetUserName;
        private string _targetPassword;
        private string _targeturl;
        /// <summary>
        /// Unassigned Guid fields read as Guid.Empty, which looks the same as an ID that was
        /// explicitly set to Guid.Empty.
        /// </summary>
        private Guid _sourcesiteid;
        private Guid _targetsiteid;
        /// <summary>
        /// Handlers, Lists and Documents stay null until assigned, not empty, so readers must tell
        /// a null list apart from an empty one.
        /// </summary>
        private List<string> _handlers;
        private List<string> _lists;
        private List<string> _documents;
        private CommonDBSettings _sqlSettings;
        private NodeConfig _nodeConfig;
        private SharepointMigrationSettings _sharepointMigrationSettings;
        private bool _isNewSite;
        private NewsiteInfo _newSiteDetails;
        private bool _includeassociatedsites;
        private bool _isSourceHubSite;
        private bool _isTargetHubSite;
        private bool _isAssociatedSite;
        /// <summary>
        /// The hub site IDs are strings, while SourceSiteId and TargetSiteId are Guids, so
        /// comparing them needs a parse or a string conversion.
        /// </summary>
        private string _sourceHubSiteId;
        private string _targetHubSiteId;
        private string _action;
        private bool _IsNewsiteCreated;
        /// <summary>
        /// The elements are typed as object, so nothing here fixes their shape, and every consumer
        /// has to cast or inspect each entry itself.
        /// </summary>
        private List<object> _listMapping;
        private string _sourceKey;
        private string _targetKey;
        private bool _isSubSite;
        private string _targetHubSiteUrl;
        private bool _overWriteFiles;
        /// <summary>
        /// Typed as Object, so any value is accepted and nothing here checks its shape.
        /// </summary>
        private Object _sharePointSiteSettings;
        private bool _includeHiddenList;
        private bool _isAllDocuments;
        private bool _isAllLists;
        private string _sourceTokenKey;
        private string _targetTokenKey;
        private bool _migrateExternalUser;
        private string _targetSiteType;
        /// <summary>
        /// Reads as 0 when never set, and any int, including a negative one, is accepted because
        /// this class does no range check.
        /// </summary>
        private int _FileVersionsCount;

        /// <summary>
        /// JobID
        /// </summary>
        public string JobId { get => _jobId; set => _jobId = value; }
        /// <summary>
        /// Source site URL
        /// </summary>
        public string SourceSiteUrl { get => _Sourceurl; set => _Sourceurl = value; }
        /// <summary>
        /// SOurce UserName
        /// </summary>
        public string SourceUsername { get => _sourceUserName; set => _sourceUserName = value; }
        /// <summary>
        /// Source Password
        /// </summary>
        public string SourcePassword { get => _sourcePassword; set => _sourcePassword = value; }
        /// <summary>
        /// Target Username
        /// </summary>
        public string TargetUsername { get => _targetUserName; set => _targetUserName = value; }
        /// <summary>
        /// Target Password
        /// </summary>
        public string TargetPassword { get => _targetPassword; set => _targetPassword = value; }
        /// <summary>
        /// Target Url
        /// </summary>
        public string TargetSiteUrl { get => _targeturl; set => _targeturl = value; }
        /// <summary>
        /// Source site ID
        /// </summary>
        public Guid SourceSiteId { get => _sourcesiteid; set => _sourcesiteid = value; }
        /// <summary>
        /// Target site ID
        /// </summary>
        public Guid TargetSiteId { get => _targetsiteid; set => _targetsiteid = value; }
        /// <summary>
        /// Handlers for migration
        /// </summary>
        public List<string> Handlers { get => _handlers; set => _handlers = value; }
        /// <summary>
        /// Lists for migration
        /// </summary>
        public List<string> Lists { get => _lists; set => _lists = value; }
        /// <summary>
        /// Documents for migration
        /// </summary>
        public List<string> Documents { get => _documents; set => _documents = value; }
        /// <summary>
        /// SQL Settings
        /// </summary>
        public CommonDBSettings SQLSettings { get => _sqlSettings; set => _sqlSettings = value; }
        /// <summary>
        /// App Settings
        /// </summary>
        public NodeConfig NodeConfig { get => _nodeConfig; set => _nodeConfig = value; }
        /// <summary>
        /// Sharepoint Migration Settings
        /// </summary>
        public SharepointMigrationSettings SharepointMigrationSettings { get => _sharepointMigrationSettings; set => _sharepointMigrationSettings = value; }
        /// <summary>
        /// True if migration from source to a new target site
        /// </summary>
        public bool IsNewSite { get => _isNewSite; set => _isNewSite = value; }
        /// <summary>
        /// Newsite info if migrating to a new site
        /// </summary>
        public NewsiteInfo NewSiteDetails { get => _newSiteDetails; set => _newSiteDetails = value; }
        /// <summary>
        /// True if assiciated sites are need to be migrated
        /// </summary>
        public bool IncludeAssociatedSites { get => _includeassociatedsites; set => _includeassociatedsites = value; }
        /// <summary>
        /// True if migration from hub site
        /// </summary>
        public bool IsSourceHubSite { get => _isSourceHubSite; set => _isSourceHubSite = value; }
        /// <summary>
        /// True if migration to a target hub site
        /// </summary>
        public bool IsTargetHubSite { get => _isTargetHubSite; set => _isTargetHubSite = value; }
        /// <summary>
        /// True if is associated site of hub site
        /// </summary>
        public bool IsAssociatedSite { get => _isAssociatedSite; set => _isAssociatedSite = value; }
        /// <summary>
        /// Source hub site ID
        /// </summary>
        public string SourceHubSiteId { get => _sourceHubSiteId; set => _sourceHubSiteId = value; }
        /// <summary>
        /// Target hub site ID 
        /// </summary>
        public string TargetHubSiteId { get => _targetHubSiteId; set => _targetHubSiteId = value; }
        /// <summary>
        /// Action taken
        /// </summary>
        public string Action { get => _action; set => _action = value; }
        /// <summary>
        /// True if new site is created
        /// </summary>
        public bool IsNewSiteCreated { get => _IsNewsiteCreated; set => _IsNewsiteCreated = value; }
        /// <summary>
        /// Field and list mapping between source and target site
        /// </summary>
        public List<object> ListMapping { get => _listMapping; set => _listMapping = value; }
        /// <summary>
        /// Source key
        /// </summary>
        public string SourceKey { get => _sourceKey; set => _sourceKey = value; }
        /// <summary>
        /// Target key
        /// </summary>

        public string TargetKey { get => _targetKey; set => _targetKey = value; }
        /// <summary>
        /// if migrating a subsite
        /// </summary>
        public bool IsSubSite { get => _isSubSite; set => _isSubSite = value; }
        /// <summary>
        /// target Hub site URL
        /// </summary>
        public string TargetHubSiteUrl { get => _targetHubSiteUrl; set => _targetHubSiteUrl = value; }
        /// <summary>
        /// True if docuemnts will be overwritten
        /// </summary>
        public bool OverWriteFiles { get => _overWriteFiles; set => _overWriteFiles = value; }
        /// <summary>
        /// Source details in json to pass to the migration services
        /// </summary>
        public Object SharePointSiteSettings { get => _sharePointSiteSettings; set => _sharePointSiteSettings = value; }
        /// <summary>
        /// True if hidden lists need to be migration as well
        /// </summary>
        public bool IncludeHiddenList { get => _includeHiddenList; set => _includeHiddenList = value; }
        /// <summary>
        /// True if migrating all documents
        /// </summary>
        public bool IsAllDocuments { get => _isAllDocuments; set => _isAllDocuments = value; }
        /// <summary>
        /// true is migrating all lists
        /// </summary>
        public bool IsAllLists { get => _isAllLists; set => _isAllLists = value; }

        /// <summary>
        /// Refresh token key for source
        /// </summary>
        public string SourceTokenKey { get => _sourceTokenKey; set => _sourceTokenKey = value; }

        /// <summary>
        /// Refresh token key for target
        /// </summary>
        public string TargetTokenKey { get => _targetTokenKey; set => _targetTokenKey = value; }
        /// <summary>
        /// Reads as false unless set.
        /// </summary>
        public bool MigrateExternalUser { get => _migrateExternalUser; set => _migrateExternalUser = value; }
        /// <summary>
        /// Target site type i.e., TeamSite or CommunictionsSite
        /// </summary>
        public string TargetSiteType { get => _targetSiteType; set => _targetSiteType = value; }
        /// <summary>
        /// Number of file versions
        /// </summary>
        public int FileVersionsCount { get => _FileVersionsCount; set => _FileVersionsCount = value; }
    }

    /// <summary>
    /// For webSocket initial payload details
    /// </summary>
    public class SharePointInfo
    {
        /// <summary>
        /// Each field here has a property with the same name and type in MigrateInfo. Nothing in
        /// this class copies between the two, so renaming one side needs the other changed by hand.
        /// </summary>
        private string _action;
        private string _jobId;
        private string _sourceUserName;
        private string _sourcePassword;
        private string _targetUserName;
        private string _targetPassword;
        private string _sourceKey;
        private string _targetKey;

        /// <summary>
        /// These settings objects are held by reference, so one instance assigned to several models
        /// is shared rather than copied by this class.
        /// </summary>
        private CommonDBSettings _sqlSettings;
        private NodeConfig _nodeConfig;
        private SharepointMigrationSettings _sharepointMigrationSettings;

        /// <summary>
        /// Action
        /// </summary>
        public string Action { get => _action; set => _action = value; }
        /// <summary>
        /// JobId
        /// </summary>
        public string JobId { get => _jobId; set => _jobId = value; }
        /// <summary>
        /// Source username
        /// </summary>
        public string SourceUsername { get => _sourceUserName; set => _sourceUserName = value; }
        /// <summary>
        /// Source Password
        /// </summary>
        public string SourcePassword { get => _sourcePassword; set => _sourcePassword = value; }
        /// <summary>
        /// Target username
        /// </summary>
        public string TargetUsername { get => _targetUserName; set => _targetUserName = value; }
        /// <summary>
        /// Target password
        /// </summary>
        public string TargetPassword { get => _targetPassword; set => _targetPassword = value; }
        /// <summary>
        /// Source key
        /// </summary>
        public string SourceKey { get => _sourceKey; set => _sourceKey = value; }
        /// <summary>
        /// Target Key
        /// </summary>
        public string TargetKey { get => _targetKey; set => _targetKey = value; }

        /// <summary>
        /// SQL Settings
        /// </summary>
        public CommonDBSettings SQLSettings { get => _sqlSettings; set => _sqlSettings = value; }
        /// <summary>
        /// App Settings
        /// </summary>
        public NodeConfig NodeConfig { get => _nodeConfig; set => _nodeConfig = value; }
        /// <summary>
        /// Sharepoint Migration Settings
        /// </summary>
        public SharepointMigrationSettings SharepointMigrationSettings { get => _sharepointMigrationSettings; set => _sharepointMigrationSettings = value; }
        /// <summary>
        /// The sites, user mappings and job settings of the migration, handed on to the library.
        /// </summary>
        public Object SharePointSiteSettings { get; set; }
        public Object UserMappings { get; set; }
        public Object JobSettings { get; set; }
    }

    /// <summary>
    /// Job instance command
    /// </summary>
    public class SPJobInstance
    {
        /// <summary>
        /// Command is a free-form string, and no set of allowed values is enforced here.
        /// </summary>
        private string _command;
        /// <summary>
        /// The public property instanceKey starts in lower case, unlike Command, so anything that
        /// binds by member name must use it exactly as spelled.
        /// </summary>
        private string _instanceKey;

        /// <summary>
        /// Command
        /// </summary>
        public string Command { get => _command; set => _command = value; }
        /// <summary>
        /// Websocket key
        /// </summary>
        public string instanceKey { get => _instanceKey; set => _instanceKey = value; }

    }

    /// <summary>
    /// For decrypted token details
    /// </summary>
    public class TokenDetail
    {
        /// <summary>
        /// ValidTo is kept as a string, not a DateTime, so checking expiry means parsing it, and
        /// the format is not enforced here.
        /// </summary>
        private string _validTo;
        private string _key_Setting;
        /// <summary>
        /// String and string are the same type, so this field matches the other string fields
        /// despite the different spelling.
        /// </summary>
        private String _refreshtoken;
        private string _tenantId;
        /// <summary>
        /// This holds the encrypted token, while refreshToken holds the refresh token, so the two
        /// must not be swapped when a token is refreshed.
        /// </summary>
        private string _token;
        private string _upn;
        private string _userId;

        /// <summary>
        /// Valid time of Access Token
        /// </summary>
        public string ValidTo { get => _validTo; set => _validTo = value; }
        /// <summary>
        /// Credentails Key
        /// </summary>
        public string key_Setting { get => _key_Setting; set => _key_Setting = value; }
        /// <summary>
        /// Refresh Token
        /// </summary>
        public string refreshToken { get => _refreshtoken; set => _refreshtoken = value; }
        /// <summary>
        /// Tenant ID
        /// </summary>
        public string tenantId { get => _tenantId; set => _tenantId = value; }
        /// <summary>
        /// Encrypted token
        /// </summary>
        public string token { get => _token; set => _token = value; }
        /// <summary>
        /// Upn holds domain name
        /// </summary>
        public string upn { get => _upn; set => _upn = value; }
        /// <summary>
        /// userId represent AD User name
        /// </summary>
        public string userId { get => _userId; set => _userId = value; }
    }

    /// <summary>
    /// Token web service post example model
    /// </summary>
    public class CommonSiteInfo
    {
        /// <summary>
        /// The fields described as required for token generation are not checked by this class, and
        /// every string stays null until assigned.
        /// </summary>
        private string _siteUrl;
        private string _siteType;
        private string _tenantUrl;
        private string _siteAdminUrl;
        private string _tokenKey;
        private NodeConfig _nodeConfig;
        private SharepointMigrationSettings _sharepointMigrationSettings;

        /// <summary>
        /// Must to enter siteURL for token generation
        /// </summary>
        public string siteUrl { get => _siteUrl; set => _siteUrl = value; }
        /// <summary>
        /// Must to enter siteType for token generation
        /// </summary>
        public string siteType { get => _siteType; set => _siteType = value; }
        /// <summary>
        /// Must to enter tenantUrl for token generation
        /// </summary>
        public string tenantUrl { get => _tenantUrl; set => _tenantUrl = value; }
        /// <summary>
        /// Must to enter SiteAdminUrl for token generation
        /// </summary>
        public string siteAdminUrl { get => _siteAdminUrl; set => _siteAdminUrl = value; }
        /// <summary>
        /// Must Enter TokenKey for token generation
        /// </summary>
        public string tokenKey { get => _tokenKey; set => _tokenKey = value; }

        /// <summary>
        /// App Settings
        /// </summary>
        public NodeConfig NodeConfig { get => _nodeConfig; set => _nodeConfig = value; }
        /// <summary>
        /// Sharepoint Migration Settings
        /// </summary>
        public SharepointMigrationSettings SharepointMigrationSettings { get => _sharepointMigrationSettings; set => _sharepointMigrationSettings = value; }

    }

    /// <summary>
    /// Traget Registration Service user info
    /// </summary>
    public class SPUserInfo
    {
        /// <summary>
        /// These fields have no access modifier, so they are private by default, the same as the
        /// explicitly private fields in the other classes.
        /// </summary>
        string _userName;
        string _password;
        string _keySetting;

        /// <summary>
        /// Target Registration Service user name
        /// </summary>
        public string UserName { get => _userName; set => _userName = value; }
        /// <summary>
        /// Taget Registration Servie password
        /// </summary>
        public string Password { get => _password; set => _password = value; }
        /// <summary>
        /// Target registration Service  key
        /// </summary>
        public string key_Setting { get => _keySetting; set => _keySetting = value; }

    }

    /// <summary>
    /// To store sharpoint users and tenant url for migration
    /// </summary>
    public class SPUserDetailInfo
    {
        /// <summary>
        /// These are auto-properties with no backing fields, and each stays null until assigned.
        /// </summary>
        public string UserName { get; set; }
        public string Password { get; set; }
        public string tenantUrl { get; set; }
    }

    /// <summary>
    /// source and target user mapping
    /// </summary>
    public class userMapping
    {
        /// <summary>
        /// Every member is an auto-property with no validation, so a mapping can carry a source
        /// user with no target user, or the reverse.
        /// </summary>
        public string SourceUser { get; set; }

        public string TargetUser { get; set; }

        public string SourceUserLoginName { get; set; }

        public string TargetUserLoginName { get; set; }

        /// <summary>
        /// SourceUserId and TargetUserId are ints that read as 0 on a mapping that was never filled
        /// in.
        /// </summary>
        public int SourceUserId { get; set; }

        public int TargetUserId { get; set; }

        public string SourceUserName { get; set; }

        public string TargetUserName { get; set; }
        /// <summary>
        /// SourceTenantUserId and TargetTenantUserId are strings kept apart from the int
        /// SourceUserId and TargetUserId, so one user in a mapping can carry both kinds of
        /// identifier.
        /// </summary>
        public string SourceTenantUserId { get; set; }
        public string TargetTenantUserId { get; set; }
    }
}
