/*
 * Records the outcome of migrating one content type: the job, the source and target site names and
 * ids, the content type id and its names on each side, whether the template was updated, and
 * status text.
 */
using System;

namespace SharepointMigration.common
{
    public class ContentTypeResult
    {
        public string JobId { get; set; }
        public string SourceSiteName { get; set; }
        public Guid SourceSiteId { get; set; }
        public string TargetSiteName { get; set; }
        public Guid TargetSiteId { get; set; }
        public string ContentTypeId { get; set; }
        public string SourceContentTypeName { get; set; }
        public string TargetContentTypeName { get; set; }
        public Boolean IsTemplateUpdated { get; set; }
        public String Status { get; set; }
        public String StatusCode { get; set; }
    }
}
