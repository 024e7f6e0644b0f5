/*
 * Records the outcome of migrating one page: the site names and ids, the page name and type, the
 * last modified time, web part strings, the source and target page ids, and status text.
 */
using System;
using System.Collections.Generic;

namespace SharepointMigration.common
{
    public class SitePageResult
    {
        public string JobId { get; set; }
        public string SourceSiteName { get; set; }
        public Guid SourceSiteId { get; set; }
        public string TargetSiteName { get; set; }
        public Guid TargetSiteId { get; set; }
        public string PageName { get; set; }
        public string Type { get; set; }
        public DateTime LastModifiedTime { get; set; }
        /// <summary>
        /// This list is null unless a caller assigns one.
        /// </summary>
        public List<String> WebParts { get; set; }
        public Guid SourcePageId { get; set; }
        public Guid TargetPageId { get; set; }
        public String Status { get; set; }
        public String StatusCode { get; set; }
    }
}
