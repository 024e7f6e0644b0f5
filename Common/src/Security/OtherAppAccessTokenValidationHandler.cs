namespace Common.Security
{
    /// <summary>
    /// Claim types that tokens of other apps carry, as the JwtBearer handler names them (it maps
    /// "scp" to the scope claim type below).
    /// </summary>
    public static class OtherAppAccessTokenValidationHandler
    {
        public const string APP_NAME_CLAIM_KEYWORD = "app_displayname";
        public const string SCOPE_CLAIM_KEYWORD = "http://schemas.microsoft.com/identity/claims/scope";
    }
}
