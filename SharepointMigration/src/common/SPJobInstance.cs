/*
 * Pairs a command string with an instance key in two settable properties, with no behavior.
 */
namespace SharepointMigration.common
{
    public class SPJobInstance
    {
        public string Command { get; set; }
        public string instanceKey { get; set; }
    }
}
