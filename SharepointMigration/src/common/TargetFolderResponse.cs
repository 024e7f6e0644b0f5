/*
 * Pairs a target CSOM Folder with the source folder's times, stored as untyped objects.
 */
using Microsoft.SharePoint.Client;

namespace SharepointMigration.common
{
    public class TargetFolderResponse
    {
        public Folder TargetFolder { get; set; }
        public object SourceFolderModifiedTime { get; set; }
        public object SourceFolderCreatedTime { get; set; }
    }
}
