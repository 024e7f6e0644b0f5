/*
 * Carries a source and a target user name and mail, with a status text and code, all as plain
 * settable strings.
 */
namespace SharepointMigration.common
{
    public class GroupUserStatus
    {
        public string SourceUser { get; set; }
        public string TargetUser { get; set; }
        public string SourceUserMail { get; set; }
        public string TargetUserMail { get; set; }
        public string Status { get; set; }
        public string StatusCode { get; set; }
    }
}
