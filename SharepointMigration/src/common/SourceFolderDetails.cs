/*
 * Folder URL plus created and modified DateTime values, which default to MinValue if unset.
 */
using System;

namespace SharepointMigration.common
{
    public class SourceFolderDetails
    {
        public string serverRelativeUrl { get; set; }
        public DateTime CreatedTime { get; set; }
        public DateTime ModifiedTime { get; set; } 
    }
}
