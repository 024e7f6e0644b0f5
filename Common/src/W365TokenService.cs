using System.Threading.Tasks;
using Common.Modals;
using log4net;
using Newtonsoft.Json.Linq;

namespace Common
{
    /// <summary>
    /// Tokens from the W365 host: a W365 access token for the caller's bearer, then the app
    /// tokens for that W365 token.
    /// </summary>
    public class W365TokenService
    {
        public async Task<string> GetW365Access(string bearerToken, ILog log, string w365Host)
        {
            log.Info("GetW365Access from " + w365Host);
            return (string)(await ApiClient.GetAsync<JObject>(bearerToken, w365Host + "/api/w365/access"))["accessToken"];
        }

        public async Task<TokenInfo> GetAppTokens(string w365AccessToken, ILog log, string w365Host)
        {
            log.Info("GetAppTokens from " + w365Host);
            return await ApiClient.GetAsync<TokenInfo>(w365AccessToken, w365Host + "/api/w365/apptokens");
        }
    }
}
