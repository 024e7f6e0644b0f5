/*
 * Holds the settings for one migration from a source site to a target site as a mutable object
 * with no logic. Every member is an auto-property with a public getter and setter, so nothing is
 * validated. Unset members keep the language defaults: null for strings and lists, Guid.Empty for
 * ids, false for flags and zero for counts.
 */
using System;
using System.Collections.Generic;

namespace SharepointMigration.common
{
    public class MigrateInfo
    {
        public string JobId { get; set; }

        public string SourceSiteUrl { get; set; }

        public string TargetSiteUrl { get; set; }

        public Guid SourceSiteId { get; set; }

        public Guid TargetSiteId { get; set; }

        /// <summary>
        /// Handlers, Lists, Documents, UserMappings and ListMapping stay null rather than empty
        /// until assigned, so readers must check for null before iterating.
        /// </summary>
        public List<string> Handlers { get; set; }

        public List<string> Lists { get; set; }

        public List<string> Documents { get; set; }

        public List<UserMapping> UserMappings { get; set; }

        public Common.Modals.SharepointMigrationSettings SharepointMigrationSettings { get; set; }

        public bool IsNewSite { get; set; }

        public NewsiteInfo NewSiteDetails { get; set; }

        public bool IncludeAssociatedSites { get; set; }

        public bool IsSourceHubSite { get; set; }

        public bool IsTargetHubSite { get; set; }

        public bool IsAssociatedSite { get; set; }

        public Guid SourceHubSiteId { get; set; }

        public Guid TargetHubSiteId { get; set; }

        public string TargetHubSiteUrl { get; set; }

        public bool IsNewSiteCreated { get; set; }

        public string Action { get; set; }

        public List<ListMapping> ListMapping { get; set; }

        public bool IsSubSite { get; set; }

        public bool OverWriteFiles { get; set; }

        public bool IncludeHiddenList { get; set; }

        /// <summary>
        /// Nothing ties these flags to the Documents and Lists collections, so a flag and a filled
        /// collection can both be set at once.
        /// </summary>
        public bool IsAllDocuments { get; set; }

        public bool IsAllLists { get; set; }

        public bool MigrateExternalUser { get; set; }
        public string TargetSiteType { get; set; }
        /// <summary>
        /// Defaults to zero, and no range is enforced.
        /// </summary>
        public int FileVersionsCount { get; set; }
    }
}
