/*
 * Per-list context for item work: source and target list ids, names, site titles and web URLs,
 * plus each list's CSOM field collection.
 */
using System;
using Microsoft.SharePoint.Client;

namespace SharepointMigration.common
{
    public class ListItemCommonInfo
    {
        public Guid SourceListId { get; set; }
        public Guid TargetListId { get; set; }
        public string SourceListName { get; set; }
        public string TargetListName { get; set; }
        public string SourceSiteTitle { get; set; }
        public string TargetSiteTitle { get; set; }
        public string SourceWebUrl { get; set; }
        public string TargetWebUrl { get; set; }
        /// <summary>
        /// Both field collections start null until a caller sets them.
        /// </summary>
        public FieldCollection FieldCollection { get; set; }
        public FieldCollection TargetListFieldCollection { get; set; }
    }
}
