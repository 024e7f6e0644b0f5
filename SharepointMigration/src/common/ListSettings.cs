/*
 * Pairs a source list with a target list by site, list name, id and URL, plus flags, all settable
 * without validation.
 */
namespace SharepointMigration.common
{
    public class ListSettings
    {
        public string SourceSiteName { get; set; }

        public string SourceSiteId { get; set; }
        public string TargetSiteName { get; set; }
        public string TargetSiteId { get; set; }
        public string ListPicOption { get; set; }
        public string SourceListName { get; set; }
        public string SourceListId { get; set; }
        public string TargetListName { get; set; }
        public string TargetListId { get; set; }

        /// <summary>
        /// Defaults to false unless a caller sets it.
        /// </summary>
        public bool IsHiddenList { get; set; }

        public string SourceListUrl { get; set; }
        public string TargetListUrl { get; set; }
        /// <summary>
        /// Also false by default.
        /// </summary>
        public bool IncludeListSettings { get; set; }

    }
}
