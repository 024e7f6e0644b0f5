/*
 * Collects authentication scheme names as compile-time string constants; each value matches its
 * field name, so code can name a scheme through the constant instead of retyping the literal.
 */
namespace Common.Security.Authentication
{
    public static class AuthSchemes
    {

        public const string AzureAuthenticationScheme = "AzureAuthenticationScheme";
        public const string AzureW365AuthenticationScheme = "AzureW365AuthenticationScheme";
        public const string MatrixAuthenticationScheme = "MatrixAuthenticationScheme";
        public const string CustomAuthenticationScheme = "CustomAuthenticationScheme";
        public const string AuthenticationScheme = "AuthenticationScheme"; //Authentication


    }
}
