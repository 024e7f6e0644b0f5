using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Common.Modals;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Common
{
    /// <summary>
    /// Azure AD device-code sign-in (v1 with a resource, v2 with scopes) and access tokens from
    /// refresh tokens. A v2 scope is asked for as "{resource}/{scope}".
    /// </summary>
    public class DeviceCodeTokenManager
    {
        /// <summary>
        /// Authority of the v1 device-code request, which its callers don't name.
        /// </summary>
        public static string Authority = "https://login.microsoftonline.com/common";
        private readonly ILog log;

        public DeviceCodeTokenManager(ILog log)
        {
            this.log = log;
        }

        public Task<JObject> AcquireDeviceCode(string resource, string clientId)
        {
            return ApiClient.PostFormAsync<JObject>(Authority + "/oauth2/devicecode", ("client_id", clientId), ("resource", resource));
        }

        public Task<JObject> AcquireDeviceCodeV2(string resource, string clientId, string scope, string authority)
        {
            return ApiClient.PostFormAsync<JObject>(authority + "/oauth2/v2.0/devicecode", ("client_id", clientId), ("scope", Scope(resource, scope)));
        }

        public Task<AuthResult> AcquireTokenByDeviceCodeAsync(DeviceCodeInfo code, string clientId, string authority)
        {
            return Poll(code, authority + "/oauth2/token", ("grant_type", "device_code"), ("client_id", clientId), ("code", code.device_code));
        }

        public Task<AuthResult> AcquireTokenByDeviceCodeAsyncV2(DeviceCodeInfo code, string clientId, string scopes, string authority)
        {
            return Poll(code, authority + "/oauth2/v2.0/token", ("grant_type", "urn:ietf:params:oauth:grant-type:device_code"), ("client_id", clientId), ("device_code", code.device_code));
        }

        /// <summary>
        /// Access token for the resource from a refresh token, or null when the refresh is refused.
        /// </summary>
        public async Task<string> GetAccessTokenFromDeviceCode(string refreshToken, string resource, string clientId, string scope, string authority)
        {
            try
            {
                var result = await ApiClient.PostFormAsync<AuthResult>(authority + "/oauth2/v2.0/token", ("grant_type", "refresh_token"), ("client_id", clientId),
                    ("refresh_token", refreshToken), ("scope", Scope(resource, scope)));
                return result.access_token;
            }
            catch (Exception ex)
            {
                log.Error("Refresh token refused for " + resource + ": " + ex.Message);
                return null;
            }
        }

        private static string Scope(string resource, string scope)
        {
            return string.IsNullOrEmpty(resource) ? scope : resource.TrimEnd('/') + "/" + scope;
        }

        /// <summary>
        /// Asks for the token every interval seconds while the sign-in is pending; a refusal or an
        /// expired code gives a result without tokens.
        /// </summary>
        private async Task<AuthResult> Poll(DeviceCodeInfo code, string url, params (string, string)[] form)
        {
            DateTime until = DateTime.UtcNow.AddSeconds(code.expires_in);
            while (true)
            {
                try
                {
                    return await ApiClient.PostFormAsync<AuthResult>(url, form);
                }
                catch (HttpRequestException ex) when (ex.Message.Contains("authorization_pending") && DateTime.UtcNow < until)
                {
                    await Task.Delay(TimeSpan.FromSeconds(Math.Max(1, code.interval)));
                }
                catch (HttpRequestException ex)
                {
                    log.Error("Device code sign-in failed: " + ex.Message);
                    return new AuthResult();
                }
            }
        }
    }

    /// <summary>
    /// The answer to a device-code request.
    /// </summary>
    public class DeviceCodeInfo
    {
        public string user_code { get; set; }
        public string device_code { get; set; }
        public string verification_url { get; set; }
        public string message { get; set; }
        public int expires_in { get; set; }
        public int interval { get; set; }
    }

    /// <summary>
    /// The saved refresh token of a linked account.
    /// </summary>
    public class DeviceCodeResTokenWrapper : TokenDetail
    {
        public bool isInvalidGrant { get; set; }
    }

    /// <summary>
    /// A row of an account table: the user id and the saved DeviceCodeResTokenWrapper as JSON.
    /// </summary>
    public class AccountWrapper
    {
        public string userId { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// Licence hosts handed to the library: Jalvimex host, Velsato host, Velsato product id,
    /// Planner component.
    /// </summary>
    public class LicenseHostSettings<T1, T2, T3, T4> : Tuple<T1, T2, T3, T4>
    {
        public LicenseHostSettings(T1 item1, T2 item2, T3 item3, T4 item4) : base(item1, item2, item3, item4)
        {
        }
    }
}
