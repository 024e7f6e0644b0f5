/*
 * Maps a source group name to its target group name.
 */
namespace SharepointMigration.common
{
    public class SiteGroupInfo
    {
        public string SourceGroupName { get; set; }
        public string TargetGroupName { get; set; }
    }
}
