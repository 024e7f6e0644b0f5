using Microsoft.IdentityModel.Tokens;
using System.Security.Claims;


namespace Common.Security.Authentication.Token
{
    /// <summary>
    /// This class is passed to the Configure of JwtBearerOptions
    /// </summary>
    public class TokenAuthOptions
    {
        public string Audience { get; set; }

        public string Issuer { get; set; }

        public SigningCredentials SigningCredentials { get; set; }
    }
}
