/*
 * Holds token state for one tenant: identity and URL fields, a refresh token, three tokens that
 * each have a string expiry, and an isEncrypted flag. SharePointTokenDetail bundles one such
 * record for the source tenant and one for the target.
 */
namespace SharepointMigration.common
{
    public class TokenDetail
    {
        public string key_Setting {get;set;}
        public string upn { get; set; }
        public string tenantId { get; set; }
        public string tenantUrl { get; set; }
        public string SharePointAdminUrl { get; set; }
        public string userId { get; set; }
        public string refreshToken { get; set; }
        public string token { get; set; }
        /// <summary>
        /// Expiry times are stored as strings, so they must be parsed before they can be compared.
        /// </summary>
        public string ValidTo { get; set; }
        public string adminToken { get; set; }
        public string adminTokenValidTo { get; set; }
        public string graphToken { get; set; }
        public string graphTokenValidTo { get; set; }
        public bool isEncrypted { get; set; }
    }
    public class SharePointTokenDetail
    {
        public TokenDetail migrationSrcTenant_sharePoint_token { get; set; }
        public TokenDetail migrationTrgtTenant_sharePoint_token { get; set; }
    }
}
