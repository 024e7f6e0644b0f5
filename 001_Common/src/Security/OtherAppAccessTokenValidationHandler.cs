namespace Common.Security
{
    /// <summary>
    /// Claim types that tokens of other apps carry.
    /// </summary>
    public static class OtherAppAccessTokenValidationHandler
    {
        public const string APP_NAME_CLAIM_KEYWORD = "appname";
        public const string SCOPE_CLAIM_KEYWORD = "scp";
    }
}
