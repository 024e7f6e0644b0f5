/*
 * Holds migration options as a mutable bag of values. Each public property reads and writes one
 * private field with no checks, conversion or change notification, so readers get exactly what was
 * last assigned. Until set, booleans read false, integers 0 and strings null, as C# field
 * defaults.
 */
namespace SharepointMigration.common
{
    public class SharePointSettings
    {
        /// <summary>
        /// Most backing fields carry a key_ prefix, but SiteURL_ and setting_ do not, so field
        /// names don't mirror property names.
        /// </summary>
        bool key_OverWriteFiles;
        bool key_MigrateExternalUser;
        bool key_MigrateSiteWikiPage;
        string SiteURL_;
        string key_SourceConnectorSiteAdminURL;
        string key_TargetConnectorSiteAdminURL;
        string setting_;
        bool key_MigrateFilesVersionHistory;
        /// <summary>
        /// The limit is held as text and the count as an int; nothing here parses one or keeps the
        /// two consistent.
        /// </summary>
        string key_FileVersionsLimit;
        int key_FileVersionsCount;
        int key_ThrottlingWaitTime;
        int key_MultiThreadCount;
        string key_PnPModuleVersion;

        public bool OverWriteFiles
        {
    			get { return key_OverWriteFiles; }
    			set { key_OverWriteFiles = value; }
        }

        public bool MigrateExternalUser
        {
            get { return key_MigrateExternalUser; }
            set { key_MigrateExternalUser = value; }
        }

        public bool MigrateSiteWikiPage
        {
            get { return key_MigrateSiteWikiPage; }
            set { key_MigrateSiteWikiPage = value; }
        }

        public string SiteURL
        {
            get { return SiteURL_; }
            set { SiteURL_ = value; }
        }

        public string SourceConnectorSiteAdminURL
        {
            get { return key_SourceConnectorSiteAdminURL; }
            set { key_SourceConnectorSiteAdminURL = value; }
        }
        public string TargetConnectorSiteAdminURL
        {
            get { return key_TargetConnectorSiteAdminURL; }
            set { key_TargetConnectorSiteAdminURL = value; }
        }

        /// <summary>
        /// This public property keeps the key_ prefix in its own name, while its backing field is
        /// setting_.
        /// </summary>
        public string key_Setting
        {
            get { return setting_; }
            set { setting_ = value; }
        }

        public bool MigrateFilesVersionHistory
        {
            get { return key_MigrateFilesVersionHistory; }
            set { key_MigrateFilesVersionHistory = value; }
        }

        public string FileVersionsLimit
        {
            get { return key_FileVersionsLimit; }
            set { key_FileVersionsLimit = value; }
        }

        public int FileVersionsCount
        {
            get { return key_FileVersionsCount; }
            set { key_FileVersionsCount = value; }
        }

        /// <summary>
        /// No range check: zero or negative values are stored as given, for both this and
        /// MultiThreadCount.
        /// </summary>
        public int ThrottlingWaitTime
        {
            get { return key_ThrottlingWaitTime; }
            set { key_ThrottlingWaitTime = value; }
        }

        public int MultiThreadCount
        {
            get { return key_MultiThreadCount; }
            set { key_MultiThreadCount = value; }
        }

        public string PnPModuleVersion
        {
            get { return key_PnPModuleVersion; }
            set { key_PnPModuleVersion = value; }
        }
    }
}
