/*
 * Links one source list to one target list by name and URL, plus a settings flag.
 */
namespace SharepointMigration.common
{
    public class ListMapping
    {
        public string SourceList { get; set; }

        public string TargetList { get; set; }

        public string SourceListUrl { get; set; }

        public string TargetListUrl { get; set; }

        public bool IncludeSettings { get; set; }
    }
}
