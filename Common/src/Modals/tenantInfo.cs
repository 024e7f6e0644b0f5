/*
 * Holds userName, password and tenantUrl as strings with no logic; each stays null until set.
 */
namespace Common.Modals
{
    public class tenantInfo
    {
        public string userName { get; set; }
        public string password { get; set; }
        public string tenantUrl { get; set; }
    }
}
