/*
 * Carries account fields with no logic or validation; LicenseInfo is typed object, so it accepts
 * any value.
 */
namespace Common.Modals
{
    public class AccountInfo
    {
        public string upn { get; set; }
        public string type { get; set; }
        public string userId { get; set; }
        public bool isInvalidGrant { get; set; }
        public object LicenseInfo { get; set; }
    }
}
