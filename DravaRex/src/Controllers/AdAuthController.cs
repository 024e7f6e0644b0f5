using System;
using Common.Security.Authentication.Token;
using Microsoft.AspNetCore.Mvc;
using Common.Modals;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace DravaRex.Controllers
{
    [Route("api/[controller]")]
    public class AdAuthController : ControllerBase
    {
        private readonly TokenAuthOptions _tokenOptions;
        private string _userGuid;
        private string _domainName;

        public NodeConfig _nodeConfig;  
        public readonly CommonDBSettings _SqlSettings;
        public readonly IConfiguration _configuration;

        public AdAuthController(TokenAuthOptions tokenOptions, NodeConfig nodeConfig, IConfiguration configuration, CommonDBSettings sqlSettings)
        {
            _tokenOptions = tokenOptions;
            _nodeConfig = nodeConfig;
            _configuration = configuration;
            _SqlSettings = sqlSettings; 
        }

        [HttpPost]
        public object GenerateToken([FromBody] AdUser json)
        {
            // Sends the request body, re-serialized to JSON, to the
            // "AdAudit_GetAuthenticateAdUser" command, then round-trips the result through JSON
            // into a dynamic object so its fields can be read under Result.
            var adUserResult = JsonConvert.SerializeObject(ActionExecutor.ExecuteCommand("AdAudit_GetAuthenticateAdUser", JsonConvert.SerializeObject(json)));
            dynamic adUser = JsonConvert.DeserializeObject(adUserResult);
            _domainName = adUser.Result.domainName.ToString();
            _userGuid = adUser.Result.userGuid.ToString();
            var userName = adUser.Result.userName.ToString();

            // The token lasts ten days from the current UTC time, and the same value is returned
            // to the caller.
            var expiry = DateTime.UtcNow.AddDays(10);

            // The flag is read as text and parsed, so "True" or "false" work in any case, while
            // any other text makes Boolean.Parse throw a FormatException.
            var isAuthenticated = Boolean.Parse(adUser.Result.isAuthenticated.ToString());
            string message = adUser.Result.message.ToString();


            if (isAuthenticated)
                {
                    // The user table name comes from the "CommonProps:DBSettings:UserTableName"
                    // configuration key, and isAddScope is passed through from the request body.
                    var TokenObj = TokenManager.GetToken(
                    _domainName,
                    _userGuid,
                    expiry,
                    _tokenOptions,
                    _configuration["CommonProps:DBSettings:UserTableName"],
                    userName,
                    _nodeConfig,
                    _SqlSettings,
                    json.isAddScope
                    );
                    return new { isAuthenticated = isAuthenticated, userGuid = _userGuid, token = TokenObj.token, expiry = expiry, userName = userName, roleName= TokenObj.roleName };
                }
            else
            {
                // When authentication fails, the caller gets only the command's message string,
                // with no token fields.
                return message;
            }
        }
    }
}
