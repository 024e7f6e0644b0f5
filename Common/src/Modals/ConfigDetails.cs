/*
 * Describes table layouts as lists of column name and type pairs. ColumnSettings is one column,
 * and ConfigDetails keeps one list per table or result set. Every property is a plain get/set over
 * a private field, so nothing is created, copied or checked here, and a new instance has every
 * list null until a caller or a deserializer assigns it. Some result sets have a second list whose
 * name ends in IndexedColumns, beside the plain list with the same stem. The class does not link
 * the two lists, so code that reads both cannot rely on it to keep them consistent.
 */
using System.Collections.Generic;

namespace Common.Modals
{
    /// <summary>
    /// One column entry: a name and a type, both free strings. Neither is trimmed, checked for
    /// emptiness or matched against a set of known types, so any text stored here reaches the code
    /// that reads it unchanged.
    /// </summary>
    public class ColumnSettings
    {
        private string _columnName;
        private string _columnType;

        public string ColumnName
        {
               get { return _columnName; }
               set { _columnName = value; }

        }

        /// <summary>
        /// ColumnType is a string rather than an enum, so any value, including null, can be stored.
        /// </summary>
        public string ColumnType
        {
               get { return _columnType; }
               set { _columnType = value; }

        }
    }

    /// <summary>
    /// Picks a table by property name rather than by key, so reading a table's columns means naming
    /// the matching property, and adding a table means adding a field and property pair here. Each
    /// getter returns the stored list itself, so adding or removing ColumnSettings through it
    /// changes the list that every holder of this instance sees.
    /// </summary>
    public class ConfigDetails
    {
        /// <summary>
        /// Lists for the user, schedule and token tables. They are null until assigned, so code
        /// that iterates them without a null check throws NullReferenceException.
        /// </summary>
        private List<ColumnSettings> _userTableColumns;
        private List<ColumnSettings> _scheduleTableColumns;  
        private List<ColumnSettings> _tokenTableColumns;

        /// <summary>
        /// Schedule info, account and group mail migration tables, with the same null default as
        /// every list here.
        /// </summary>
        private List<ColumnSettings> _scheduleInfoTableColumns;
        private List<ColumnSettings> _accountTableColumns;
        private List<ColumnSettings> _groupMailMigrationTableColumns;

        /// <summary>
        /// Column lists for a file manifest and for migrated library files, list items and web
        /// parts. None of them has an indexed counterpart.
        /// </summary>
        private List<ColumnSettings> _spFileManifestColumns;
        private List<ColumnSettings> _migratedSP_LibraryFilesColumns;
        private List<ColumnSettings> _migratedSP_ListItemsColumns;
        private List<ColumnSettings> _migratedSP_WebPartsColumns;

        /// <summary>
        /// History table columns, with no indexed counterpart.
        /// </summary>
        private List<ColumnSettings> _historyTableColumns;

        /// <summary>
        /// Migration, migration job, job settings and site settings tables. Job settings and site
        /// settings also have indexed lists further down.
        /// </summary>
        private List<ColumnSettings> _spMigrationColumns;
        private List<ColumnSettings> _spMigrationJobColumns;
        private List<ColumnSettings> _jobSettingsColumns;
        private List<ColumnSettings> _sharePointSiteSettingsColumns;

        /// <summary>
        /// Column lists for per-object result sets: site, list and library actions, group users,
        /// permissions, security groups, content types, list items, library files and site pages.
        /// Each of these has an indexed counterpart below with the same stem.
        /// </summary>
        private List<ColumnSettings> _Site_ActionResultsColumns;
        private List<ColumnSettings> _List_ActionResultsColumns;
        private List<ColumnSettings> _Library_ActionResultsColumns;
        private List<ColumnSettings> _SharePoint_GroupUsersResultColumns;
        private List<ColumnSettings> _SitePermissionResultColumns;
        private List<ColumnSettings> _SiteSecurityGroupResultColumns;
        private List<ColumnSettings> _ContentTypeResultColumns;
        private List<ColumnSettings> _ListPermissionResultColumns;
        private List<ColumnSettings> _DocumentPermissionResultColumns;
        private List<ColumnSettings> _ListItemResultColumns;
        private List<ColumnSettings> _LibraryFilesResultColumns;
        private List<ColumnSettings> _SitePagesResultColumns;

        /// <summary>
        /// User mapping lists. Only the not-mapped list has an indexed counterpart.
        /// </summary>
        private List<ColumnSettings> _ApplicationUsersMappingColumns;
        private List<ColumnSettings> _notRequiredUsersMappingColumns;
        private List<ColumnSettings> _notMappedUsersColumns;

        /// <summary>
        /// Library and list settings tables, with no indexed counterparts.
        /// </summary>
        private List<ColumnSettings> _sharePoint_LibrarySettingsColumns;
        private List<ColumnSettings> _sharePoint_ListSettingsColumns;

        /// <summary>
        /// Indexed lists start here. Each shares its stem with a plain Columns list above, for
        /// example SitePermissionResultIndexedColumns beside SitePermissionResultColumns. They are
        /// separate List instances, so assigning one never fills or changes the other.
        /// </summary>
        private List<ColumnSettings> _sharePointSiteSettingsIndexedColumns;
        private List<ColumnSettings> _Site_ActionResultsIndexedColumns;
        private List<ColumnSettings> _List_ActionResultsIndexedColumns;
        private List<ColumnSettings> _Library_ActionResultsIndexedColumns;
        private List<ColumnSettings> _SharePoint_GroupUsersResultIndexedColumns;
        private List<ColumnSettings> _SitePermissionResultIndexedColumns;
        private List<ColumnSettings> _SiteSecurityGroupResultIndexedColumns;
        private List<ColumnSettings> _ContentTypeResultIndexedColumns;
        private List<ColumnSettings> _ListPermissionResultIndexedColumns;
        private List<ColumnSettings> _DocumentPermissionResultIndexedColumns;
        private List<ColumnSettings> _ListItemResultIndexedColumns;
        private List<ColumnSettings> _LibraryFilesResultIndexedColumns;
        private List<ColumnSettings> _SitePagesResultIndexedColumns;
        private List<ColumnSettings> _jobSettingsIndexedColumns;
      

        /// <summary>
        /// Last indexed list, paired with _notMappedUsersColumns.
        /// </summary>
        private List<ColumnSettings> _notMappedUsersIndexedColumns;


        /// <summary>
        /// Properties follow the field order above. Each setter stores the reference without
        /// copying, so a caller that keeps the list it passed in can still change what this
        /// instance returns.
        /// </summary>
        public List<ColumnSettings> UserTableColumns { 
               get { return _userTableColumns; }
               set { _userTableColumns = value; }
               
        }
        public List<ColumnSettings> ScheduleTableColumns { 
               get { return _scheduleTableColumns; }
               set { _scheduleTableColumns = value; }
               
        }
        public List<ColumnSettings> TokenTableColumns { 
               get { return _tokenTableColumns; }
               set { _tokenTableColumns = value; }
               
        }
        public List<ColumnSettings> ScheduleInfoTableColumns { 
               get { return _scheduleInfoTableColumns; }
               set { _scheduleInfoTableColumns = value; }
               
        }
        public List<ColumnSettings> AccountTableColumns { 
               get { return _accountTableColumns; }
               set { _accountTableColumns = value; }
               
        }
        public List<ColumnSettings> GroupMailMigrationTableColumns { 
               get { return _groupMailMigrationTableColumns; }
               set { _groupMailMigrationTableColumns = value; }
               
        }
        public List<ColumnSettings> SpFileManifestColumns { 
               get { return _spFileManifestColumns; }
               set { _spFileManifestColumns = value; }
               
        }
        /// <summary>
        /// Underscores such as the one in MigratedSP_LibraryFilesColumns are part of the public
        /// property name, so anything that binds by property name sees this exact spelling.
        /// </summary>
        public List<ColumnSettings> MigratedSP_LibraryFilesColumns { 
               get { return _migratedSP_LibraryFilesColumns; }
               set { _migratedSP_LibraryFilesColumns = value; }
               
        }
        public List<ColumnSettings> MigratedSP_ListItemsColumns { 
               get { return _migratedSP_ListItemsColumns; }
               set { _migratedSP_ListItemsColumns = value; }
               
        }
        public List<ColumnSettings> MigratedSP_WebPartsColumns { 
               get { return _migratedSP_WebPartsColumns; }
               set { _migratedSP_WebPartsColumns = value; }
               
        }
        public List<ColumnSettings> HistoryTableColumns { 
               get { return _historyTableColumns; }
               set { _historyTableColumns = value; }
               
        }
        public List<ColumnSettings> SpMigrationColumns { 
               get { return _spMigrationColumns; }
               set { _spMigrationColumns = value; }
               
        }
        public List<ColumnSettings> SpMigrationJobColumns { 
               get { return _spMigrationJobColumns; }
               set { _spMigrationJobColumns = value; }
               
        }
        public List<ColumnSettings> JobSettingsColumns { 
               get { return _jobSettingsColumns; }
               set { _jobSettingsColumns = value; }
               
        }
        public List<ColumnSettings> SharePointSiteSettingsColumns { 
               get { return _sharePointSiteSettingsColumns; }
               set { _sharePointSiteSettingsColumns = value; }
               
        }
        /// <summary>
        /// Field casing varies, as in _Site_ActionResultsColumns against _jobSettingsColumns, but
        /// only the property names are public, so that casing matters only inside this class.
        /// </summary>
        public List<ColumnSettings> Site_ActionResultsColumns { 
               get { return _Site_ActionResultsColumns; }
               set { _Site_ActionResultsColumns = value; }
               
        }
        public List<ColumnSettings> List_ActionResultsColumns { 
               get { return _List_ActionResultsColumns; }
               set { _List_ActionResultsColumns = value; }
               
        }
        public List<ColumnSettings> Library_ActionResultsColumns { 
               get { return _Library_ActionResultsColumns; }
               set { _Library_ActionResultsColumns = value; }
               
        }
        public List<ColumnSettings> SharePoint_GroupUsersResultColumns { 
               get { return _SharePoint_GroupUsersResultColumns; }
               set { _SharePoint_GroupUsersResultColumns = value; }
               
        }
        public List<ColumnSettings> SitePermissionResultColumns { 
               get { return _SitePermissionResultColumns; }
               set { _SitePermissionResultColumns = value; }
               
        }
        public List<ColumnSettings> SiteSecurityGroupResultColumns { 
               get { return _SiteSecurityGroupResultColumns; }
               set { _SiteSecurityGroupResultColumns = value; }
               
        }
        public List<ColumnSettings> ContentTypeResultColumns { 
               get { return _ContentTypeResultColumns; }
               set { _ContentTypeResultColumns = value; }
               
        }
        public List<ColumnSettings> ListPermissionResultColumns { 
               get { return _ListPermissionResultColumns; }
               set { _ListPermissionResultColumns = value; }
               
        }
        public List<ColumnSettings> DocumentPermissionResultColumns { 
               get { return _DocumentPermissionResultColumns; }
               set { _DocumentPermissionResultColumns = value; }
               
        }
        public List<ColumnSettings> ListItemResultColumns { 
               get { return _ListItemResultColumns; }
               set { _ListItemResultColumns = value; }
               
        }
        public List<ColumnSettings> LibraryFilesResultColumns { 
               get { return _LibraryFilesResultColumns; }
               set { _LibraryFilesResultColumns = value; }
               
        }
        public List<ColumnSettings> SitePagesResultColumns { 
               get { return _SitePagesResultColumns; }
               set { _SitePagesResultColumns = value; }
               
        }
        /// <summary>
        /// ApplicationUsersMappingColumns is backed by a field with a capitalised prefix, unlike
        /// its two neighbours. The public names follow one style.
        /// </summary>
        public List<ColumnSettings> ApplicationUsersMappingColumns { 
               get { return _ApplicationUsersMappingColumns; }
               set { _ApplicationUsersMappingColumns = value; }
               
        }
        public List<ColumnSettings> NotRequiredUsersMappingColumns { 
               get { return _notRequiredUsersMappingColumns; }
               set { _notRequiredUsersMappingColumns = value; }
               
        }
        public List<ColumnSettings> NotMappedUsersColumns { 
               get { return _notMappedUsersColumns; }
               set { _notMappedUsersColumns = value; }
               
        }
        public List<ColumnSettings> SharePoint_LibrarySettingsColumns { 
               get { return _sharePoint_LibrarySettingsColumns; }
               set { _sharePoint_LibrarySettingsColumns = value; }
               
        }
        public List<ColumnSettings> SharePoint_ListSettingsColumns { 
               get { return _sharePoint_ListSettingsColumns; }
               set { _sharePoint_ListSettingsColumns = value; }
               
        }
        /// <summary>
        /// Indexed list properties. Setting one leaves the plain list with the same stem untouched.
        /// </summary>
        public List<ColumnSettings> SharePointSiteSettingsIndexedColumns { 
               get { return _sharePointSiteSettingsIndexedColumns; }
               set { _sharePointSiteSettingsIndexedColumns = value; }
               
        }
        public List<ColumnSettings> Site_ActionResultsIndexedColumns { 
               get { return _Site_ActionResultsIndexedColumns; }
               set { _Site_ActionResultsIndexedColumns = value; }
               
        }
        public List<ColumnSettings> List_ActionResultsIndexedColumns { 
               get { return _List_ActionResultsIndexedColumns; }
               set { _List_ActionResultsIndexedColumns = value; }
               
        }
        public List<ColumnSettings> Library_ActionResultsIndexedColumns { 
               get { return _Library_ActionResultsIndexedColumns; }
               set { _Library_ActionResultsIndexedColumns = value; }
               
        }
        public List<ColumnSettings> SharePoint_GroupUsersResultIndexedColumns { 
               get { return _SharePoint_GroupUsersResultIndexedColumns; }
               set { _SharePoint_GroupUsersResultIndexedColumns = value; }
               
        }
        public List<ColumnSettings> SitePermissionResultIndexedColumns { 
               get { return _SitePermissionResultIndexedColumns; }
               set { _SitePermissionResultIndexedColumns = value; }
               
        }
        public List<ColumnSettings> SiteSecurityGroupResultIndexedColumns { 
               get { return _SiteSecurityGroupResultIndexedColumns; }
               set { _SiteSecurityGroupResultIndexedColumns = value; }
               
        }
        public List<ColumnSettings> ContentTypeResultIndexedColumns { 
               get { return _ContentTypeResultIndexedColumns; }
               set { _ContentTypeResultIndexedColumns = value; }
               
        }
        public List<ColumnSettings> ListPermissionResultIndexedColumns { 
               get { return _ListPermissionResultIndexedColumns; }
               set { _ListPermissionResultIndexedColumns = value; }
               
        }
        public List<ColumnSettings> DocumentPermissionResultIndexedColumns { 
               get { return _DocumentPermissionResultIndexedColumns; }
               set { _DocumentPermissionResultIndexedColumns = value; }
               
        }
        public List<ColumnSettings> ListItemResultIndexedColumns { 
               get { return _ListItemResultIndexedColumns; }
               set { _ListItemResultIndexedColumns = value; }
               
        }
        public List<ColumnSettings> LibraryFilesResultIndexedColumns { 
               get { return _LibraryFilesResultIndexedColumns; }
               set { _LibraryFilesResultIndexedColumns = value; }
               
        }
        public List<ColumnSettings> SitePagesResultIndexedColumns { 
               get { return _SitePagesResultIndexedColumns; }
               set { _SitePagesResultIndexedColumns = value; }
               
        }
        public List<ColumnSettings> JobSettingsIndexedColumns { 
               get { return _jobSettingsIndexedColumns; }
               set { _jobSettingsIndexedColumns = value; }
               
        }
        /// <summary>
        /// NotMappedUsersIndexedColumns pairs with NotMappedUsersColumns and, like every list here,
        /// returns null on a new instance.
        /// </summary>
        public List<ColumnSettings> NotMappedUsersIndexedColumns { 
               get { return _notMappedUsersIndexedColumns; }
               set { _notMappedUsersIndexedColumns = value; }
               
        }


       
    }
}
