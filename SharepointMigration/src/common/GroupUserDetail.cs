/*
 * Holds a group member's id, display name, mail and user principal name.
 */
namespace SharepointMigration.common
{
    public class GroupUserDetail
    {
        public string id { get; set; }
        public string displayName { get; set; }
        public string mail { get; set; }
        public string userPrincipalName { get; set; }
    }
}
