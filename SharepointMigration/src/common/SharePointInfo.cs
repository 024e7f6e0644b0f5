/*
 * Groups a job's action, source and target credentials and keys, database, node and migration
 * settings, per-site entries and user mappings into one settable object with no logic. Unset
 * members stay null, including both lists.
 */
using System;
using System.Collections.Generic;

namespace SharepointMigration.common
{
    public class SharePointInfo
    {
        public string Action { get; set; }
        public string JobId { get; set; }
        public string SourceUsername { get; set; }
        public string SourcePassword { get; set; }
        public string TargetUsername { get; set; }
        public string TargetPassword { get; set; }
        public string SourceKey { get; set; }
        public string TargetKey { get; set; }
        public Common.Modals.CommonDBSettings SQLSettings { get; set; }

        public Common.Modals.NodeConfig NodeConfig { get; set; }

        public Common.Modals.SharepointMigrationSettings SharepointMigrationSettings { get; set; }

        /// <summary>
        /// Holds one SiteInfo entry per site in the job; it is null, not empty, when never
        /// assigned.
        /// </summary>
        public List<SiteInfo> SharePointSiteSettings { get; set; }

        public List<UserMapping> UserMappings { get; set; }

        public JobSettings JobSettings { get; set; }

    }
}
