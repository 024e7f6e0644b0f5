/*
 * Holds a drive's id and name as plain strings.
 */
namespace SharepointMigration.common
{
    public class DriveDetail
    {
        public string id { get; set; }
        public string name { get; set; }
    }
}
