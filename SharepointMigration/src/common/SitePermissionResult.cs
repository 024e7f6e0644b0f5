/*
 * Site-level counterpart of the list and document results: it keeps the job id, the source and
 * target site and user details, the roles and a status, but has no list, library, type or group
 * name fields.
 */
using System;
using System.Collections.Generic;

namespace SharepointMigration.common
{
    public class SitePermissionResult
    {
        public string JobId { get; set; }
        public string SourceSiteName { get; set; }
        public Guid SourceSiteId { get; set; }
        public string TargetSiteName { get; set; }
        public Guid TargetSiteId { get; set; }
        public string SourceUser { get; set; }
        public string TargetUser { get; set; }
        public int SourceUserId { get; set; }
        public int TargetUserId { get; set; }
        public string SourceUserMail { get; set; }
        public string TargetUserMail { get; set; }
        /// <summary>
        /// Remains null unless a caller sets it.
        /// </summary>
        public List<string> Roles { get; set; }
        public string Status { get; set; }
        public string StatusCode { get; set; }
    }
}
