/*
 * Two mutable result records that pair a source site with a target site, by name and Guid, and
 * carry a job id plus string status fields. GroupUserResult describes one source user matched to a
 * target user. SiteSecurityGroupResult describes one group with its users and role names.
 */
using System;
using System.Collections.Generic;

namespace SharepointMigration.common
{
    public class GroupUserResult
    {
        public string JobId { get; set; }
        public string SourceSiteName { get; set; }
        public Guid SourceSiteId { get; set; }
        public string TargetSiteName { get; set; }
        public Guid TargetSiteId { get; set; }
        public string SourceUserName { get; set; }
        public string SourceUserId { get; set; }
        public string SourceUserMail { get; set; }
        public string TargetUserName { get; set; }
        public string TargetUserId { get; set; }
        public string TargetUserMail { get; set; }
        public string Type { get; set; }
        public string Status { get; set; }
        public string StatusCode { get; set; }
    }
    public class SiteSecurityGroupResult
    {
        public string JobId { get; set; }
        public string SourceSiteName { get; set; }
        public Guid SourceSiteId { get; set; }
        public string TargetSiteName { get; set; }
        public Guid TargetSiteId { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// Neither list is initialized here, so both stay null until a caller assigns them.
        /// </summary>
        public List<GroupUserStatus> Users { get; set; }
        public List<string> Roles { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public string StatusCode { get; set; }
    }
}
