/*
 * Carries one user's sign-in data: an ID token, several access tokens for distinct APIs, root site
 * names, a OneDrive URL and a license flag.
 */
namespace Common.Modals
{
    public class TokenInfo
    {
        public string IdToken { get; set; }
        public string DeskAppToken { get; set; }
        public string RootSiteName { get; set; }
        public string SpRestToken { get; set; }
        public string MySpRestToken { get; set; }
        public string PlannerToken { get; set; }
        public string OutlookToken { get; set; }
        public string OutlookGraphToken { get; set; }
        public string OneDriveUrl { get; set; }
        public string PersonalRootSiteName { get; set; }
        /// <summary>
        /// Defaults to false, so a new instance reads as unlicensed until this is set.
        /// </summary>
        public bool IsLicenseValid { get; set; }
    }
}
