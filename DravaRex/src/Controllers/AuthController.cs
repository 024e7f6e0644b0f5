/*
 * Issues a token over HTTP POST by comparing the body's authKey with the configured AuthKey, then
 * asking TokenManager for a token under the injected options and returning it with its role name.
 */
using System;
using Common.Modals;
using Common.Security.Authentication.Token;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace DravaRex.Controllers
{
    public class AuthController : ControllerBase
    {
        public IConfiguration configuration;
        private readonly TokenAuthOptions tokenOptions;
        public AuthController(IConfiguration configuration, TokenAuthOptions tokenOptions)
        {
            this.configuration = configuration;
            this.tokenOptions = tokenOptions;
        }
        [HttpPost]
        public dynamic GetToken([FromBody] dynamic data)
        {
            string authKey = data.authKey.ToString();
            // The comparison is ordinal and case-sensitive, and a missing AuthKey setting makes
            // this line throw.
            if (configuration["AuthKey"].Equals(authKey))
            {
                try
                {
                    CustomToken token = TokenManager.GetTokenBykey(tokenOptions);
                    return new { isAuth = true, token = token.token, roleName = token.roleName };
                }
                catch (UnauthorizedAccessException e)
                {
                    // The token lookup's access error is replaced by one carrying a user-facing
                    // message.
                    throw new UnauthorizedAccessException("You are not having privilage to login this portal. Please contact administrator");
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            else
            {
                // A key mismatch surfaces as a general Exception, not an access error.
                throw new Exception("Please enter valid authKey");
            }
        }
    }
}
