/*
 * Records a migrated folder's name and server-relative URL as plain settable strings.
 */
namespace SharepointMigration.common
{
    public class FolderMigratedDetail
    {
        public string Name { get; set; }

        public string ServerRelativeUrl { get; set; }
    }
}
