/*
 * Pairs a key_Setting string with a Value to form a single setting entry.
 */
namespace SharepointMigration.common
{
    public class GraphTokenDetail
    {
        public string key_Setting { get; set; }
        public string Value { get; set; }
    }
}
