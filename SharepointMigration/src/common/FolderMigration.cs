/*
 * Pairs a source and a target SharePoint client Folder object with a target path string.
 */
using Microsoft.SharePoint.Client;

namespace SharepointMigration.common
{
    public class FolderMigration
    {
        public Folder SourceFolder { get; set; }

        public Folder TargetFolder { get; set; }

        public string TargetFolderPath { get; set; }

    }
}
