/*
 * Mutable record for one file or folder action: source and target server-relative URLs, file
 * identity and size, folder timestamps and modifier, inner library titles, and version details.
 * Every member is an unvalidated auto-property, so any subset may be left null or zero depending
 * on the action.
 */
using System;
using Microsoft.SharePoint.Client;

namespace SharepointMigration.common
{
    public class MultithreadingActionInfo
    {
        public string ActionName { get; set; }
        public string FileServerRelativeUrl { get; set; }
        public string FileName { get; set; }
        public Guid FileUniqueId { get; set; }
        public string TargetFolderServerRelativeUrl { get; set; }
        public string TargetFolderPath { get; set; }
        public string SourceFolderServerRelativeUrl { get; set; }
        public string SourceFolderModifiedUserLoginName { get; set; }
        /// <summary>
        /// Typed as object, so readers must cast, and any value type stored here is boxed.
        /// </summary>
        public object SourceFolderCreatedTime { get; set; }
        public object SourceFolderModifiedTime { get; set; }
        public string FolderName { get; set; }
        public string SourceInnerDocumentLibraryTitle { get; set; }
        public string TargetInnerDocumentLibraryTitle { get; set; }
        public string TargetRootFolderServerRelativeUrl { get; set; }
        public int FileVersion { get; set; }
        public FileMigrationResult FileMigrationResult { get; set; }
        public bool IsLastVersion { get; set; }
        public long FileSize { get; set; }
        public ListItem ListItemAllFields { get; set; }
        public string Message { get; set; }
        public string SourceLibraryName { get; set; }
        public string TargetLibraryName { get; set; }
        /// <summary>
        /// The version label and the preceding version are free-form strings, separate from the
        /// integer FileVersion.
        /// </summary>
        public string VersionLabel
        {
            get; set;
        }
        public string BeforeVersion
        {
            get; set;
        }
    }
}
