/*
 * Describes one site's source and target sides along with its migration choices, such as
 * overwrite, hidden-list, subsite, hub and associated-site flags, new-site settings, handler
 * names, and list and library settings. All members are plain auto-properties with no logic or
 * validation.
 */
using System;
using System.Collections.Generic;

namespace SharepointMigration.common
{
    public class SiteInfo
    {
        public string JobId { get; set; }
        public string SourceSiteName { get; set; }
        public Guid SourceSiteId { get; set; }
        public string SourceSiteUrl { get; set; }
        public string SourceSiteType { get; set; }
        public string SourceSiteTemplate { get; set; }
        public bool IsSourceHubSite { get; set; }
        public Guid SourceHubSiteId { get; set; }

        /// <summary>
        /// The web ids are kept separately from the site ids; both pairs stay Guid.Empty until
        /// assigned.
        /// </summary>
        public Guid SourceWebId { get; set; }

        public Guid TargetWebId { get; set; }
        public string ParentWebUrl { get; set; }
        public bool OverWriteFiles { get; set; }
        public string SitePicOption { get; set; }
        public bool IncludeAssociatedSites { get; set; }
        public bool IncludeGenericLists { get; set; }
        public bool IncludeDocumentLibrary { get; set; }
        public bool IncludeHiddenList { get; set; }
        public bool IsSubSite { get; set; }
        public bool IsAssociatedSite { get; set; }
        public bool IsNewSiteCreated { get; set; }

        public NewsiteInfo NewSiteSetting { get; set; }

        public List<string> Handlers { get; set; }

        /// <summary>
        /// ListSettings and LibrarySettings are null until assigned, and nothing checks them
        /// against IncludeGenericLists or IncludeDocumentLibrary.
        /// </summary>
        public List<ListSettings> ListSettings { get; set; }

        public List<LibrarySettings> LibrarySettings { get; set; }

        public string TargetSiteName { get; set; }
        public Guid TargetSiteId { get; set; }
        public string TargetSiteUrl { get; set; }
        public string TargetSiteType { get; set; }
        public string TargetSiteTemplate { get; set; }
        public Guid TargetHubSiteId { get; set; }
        public string TargetHubSiteUrl { get; set; }
        public bool IsTargetHubSite { get; set; }

        /// <summary>
        /// Defaults to zero, and no range is enforced here.
        /// </summary>
        public int FileVersionsCount { get; set; }
        public bool IsMigrateExternalUser { get; set; }
        /// <summary>
        /// Free text with no fixed set of values; it is null until assigned.
        /// </summary>
        public string Status { get; set; }

    }
}
