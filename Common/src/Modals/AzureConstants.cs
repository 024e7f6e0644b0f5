/*
 * Holds claim-type identifiers for reading Azure AD token claims, plus formats for issuer and
 * sign-in endpoint strings.
 */
namespace Common.Modals
{
    public static class AzureConstants
    {
        /// <summary>
        /// The const values are copied into calling code when it compiles, while the static
        /// readonly strings below are read at run time.
        /// </summary>
        public const string TenantId = "http://schemas.microsoft.com/identity/claims/tenantid";
        public const string ObjectId = "http://schemas.microsoft.com/identity/claims/objectidentifier";
        public const string UserPrincipalName = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/upn";
        public const string Name = "name";
        public const string Role = "http://schemas.microsoft.com/ws/2008/06/identity/claims/role";

        /// <summary>
        /// string.Format with a tenant ID fills {0}, giving the tenant's issuer string with its
        /// trailing slash.
        /// </summary>
        public static readonly string IssuerFormat = "https://sts.windows.net/{0}/";
        /// <summary>
        /// Ends with a slash, so a tenant or path can be appended directly.
        /// </summary>
        public static readonly string AuthEndpointPrefix = "https://login.microsoftonline.com/";
    }
}
