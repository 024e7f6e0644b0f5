/*
 * Pairs one source library with one target library, each given by site name and id, library name
 * and id, and URL, plus two flags, with no check that the values agree.
 */
namespace SharepointMigration.common
{
    public class LibrarySettings
    {
        public string SourceSiteName { get; set; }

        public string SourceSiteId { get; set; }
        public string TargetSiteName { get; set; }
        public string TargetSiteId { get; set; }
        public string LibPicOption { get; set; }
        public string SourceLibraryName { get; set; }
        public string SourceLibraryId { get; set; }
        public string TargetLibraryName { get; set; }
        public string TargetLibraryId { get; set; }
        /// <summary>
        /// Both bool flags default to false when unset.
        /// </summary>
        public bool IsHiddenLibrary { get; set; }
        public string SourceLibUrl { get; set; }
        /// <summary>
        /// URLs are free strings with no format check.
        /// </summary>
        public string TargetLibUrl { get;set; }

        public bool IncludeLibrarySettings { get; set; }
    }
}
