/*
 * Holds strings for SharePoint migration: a DLL path, two databases each given by path and name,
 * several table names, and a long run of entries for settings, results and user mappings.
 */
namespace Common.Modals
{
    public class SharepointMigrationSettings
    {
        public string SpMigrationDllPath { get; set; }

        /// <summary>
        /// The job database takes its path here and its name on the next line.
        /// </summary>
        public string SpMigrationJobDBPath { get; set; }

        public string SpMigrationDBName { get; set; }

        /// <summary>
        /// The common database is likewise split into a name and a path, listed name first.
        /// </summary>
        public string SpMigrationCommonDBName { get; set; }

        public string SpMigrationCommonDBPath { get; set; }

        public string SpMigrationGeneralTableName { get; set; }

        public string SpMigrationJobTableName { get; set; }

        public string SpFileManifestTableName { get; set; }

        public string SpListMigrationTableName { get; set; }

        public string SpWebpartMigrationTableName { get; set; }

        public string SpDocumentMigrationTableName { get; set; }

        /// <summary>
        /// From here on each property is a plain string named for a settings set, an action or item
        /// result, or a user mapping; nothing in the type fixes its format.
        /// </summary>
        public string SharePointSettings { get; set; }

        public string SPListSettings { get; set; }

        public string SPLibrarySettings { get; set; }

        public string SPUsersMapping { get; set; }

        public string SiteActionResults { get; set; }

        public string ListActionResults { get; set; }

        public string LibraryActionResults { get; set; }

        public string GroupUsersResult { get; set; }
       
        public string SitePermissionResult { get; set; }

        public string SiteSecurityGroupResult { get; set; }

        public string ContentTypeResult { get; set; }

        public string ListPermissionResult { get; set; }

        public string DocumentPermissionResult { get; set; }

        public string ListItemResult { get; set; }

        public string LibraryFilesResult { get; set; }

        public string SitePagesResult { get; set; }

        /// <summary>
        /// These three user-mapping entries follow SPUsersMapping, which sits above among the
        /// settings entries.
        /// </summary>
        public string ApplicationUsersMapping { get; set; }

        public string NotRequiredUsersMapping { get; set; }

        public string NotMappedUsers { get; set; }
    }
}
