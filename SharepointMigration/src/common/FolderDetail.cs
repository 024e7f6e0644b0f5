/*
 * Pairs a source folder's server-relative URL, name and path with a target folder's
 * server-relative URL.
 */
namespace SharepointMigration.common
{
    public class FolderDetail
    {
        public string SourceFolderServerRelativeUrl { get; set; }

        public string Name { get; set; }

        public string FolderPath { get; set; }

        public string TargetFolderServerRelativeUrl { get; set; }
    }
}
