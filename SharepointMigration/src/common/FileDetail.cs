/*
 * Carries one file's server-relative URL, name and GUID together with a target folder URL and
 * path; all properties are plain setters.
 */
using System;

namespace SharepointMigration.common
{
    public class FileDetail
    {
        public string FileServerRelativeUrl { get; set; }
        public string Name { get; set; }
        public Guid UniqueId { get; set; }
        public string TargetFolderServerRelativeUrl { get; set; }
        public string TargetFolderPath { get; set; }

        public string InnerDocumentLibraryTitle { get; set; }
    }
}
