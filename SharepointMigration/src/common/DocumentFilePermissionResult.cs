/*
 * Records the outcome of one permission between a source site and a target site: user names and
 * numeric ids on both sides, a group name, a Type string, and string status and status code.
 */
using System;

namespace SharepointMigration.common
{
    public class DocumentFilePermissionResult
    {
        public string SourceSiteName { get; set; }
        public Guid SourceSiteId { get; set; }
        public string TargetSiteName { get; set; }
        public Guid TargetSiteId { get; set; }
        public string Type { get; set; }
        public string SourceUser { get; set; }
        public string TargetUser { get; set; }
        public int SourceUserId { get; set; }
        public int TargetUserId { get; set; }
        public string GroupName { get; set; }
        public string Status { get; set; }
        public string StatusCode { get; set; }

    }
}
