/*
 * Holds a user name, password and tenantUrl as plain strings.
 */
namespace SharepointMigration.common
{
    public class SPUserDetailInfo
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string tenantUrl { get; set; }
    }
}
