/*
 * Turns one stored refresh token into the access tokens an app needs, choosing client id, scope
 * and authority by app name. GraphHost supplies the base Graph address for the URL lookups; it is
 * read from configuration and falls back to a fixed address.
 */
using Common;
using Common.Modals;
using static Common.Modals.PowerBiSyncModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using log4net;

namespace PowerBiCoreSvc.Controllers
{
    public partial class PowerBiSyncV2Controller : ControllerBase
    {
        #region Public Methods
        /// <summary>
        /// Address of Microsoft Graph (setting JalviMexAutomate:GraphHost).
        /// </summary>
        private string GraphHost => _configuration["JalviMexAutomate:GraphHost"] ?? "https://graph.microsoft.com";

        #region Get Method for access Token

        /// <summary>
        /// To get App tokens
        /// </summary>
        [NonAction]
        public async Task<AppTokens> GetAppToken(string appName, string refreshToken)
        {
            // appName is compared case-insensitively. A name other than Velsato, OneDrive or
            // Planner skips every branch and returns an AppTokens with no tokens set, not null.
            log.Info("GetAppToken function initiated " + appName);
            AppTokens appTokens = new AppTokens();
            DeviceCodeTokenManager tokenManager = new DeviceCodeTokenManager(log);
            string graphResource = "https://graph.microsoft.com";

            try
            {
                if (appName.Equals("Velsato", StringComparison.OrdinalIgnoreCase))
                {
                    // Velsato uses the W365 client settings and derives four tokens from one
                    // refresh token. PlannerToken, which is also reused as DeskAppToken, reads the
                    // root site and personal drive URLs from Graph. Those URLs then become the
                    // resources for SpRestToken and for MySpRestToken, the latter on the scheme
                    // and host of the drive URL.
                    appTokens.PlannerToken = await tokenManager.GetAccessTokenFromDeviceCode(refreshToken, graphResource, _adalConfigForW365.clientId, _adalConfigForW365.scope, _adalConfigForW365.authority);
                    appTokens.DeskAppToken = appTokens.PlannerToken;
                    appTokens.RootSiteName = ApiClient.Get<dynamic>(appTokens.PlannerToken, GraphHost + "/v1.0/sites/root").webUrl.ToString();
                    appTokens.SpRestToken = await tokenManager.GetAccessTokenFromDeviceCode(refreshToken, appTokens.RootSiteName, _adalConfigForW365.clientId, _adalConfigForW365.scope, _adalConfigForW365.authority);
                    var oneDriveUrl = ApiClient.Get<dynamic>(appTokens.PlannerToken, GraphHost + "/v1.0/me/drive").webUrl.ToString();
                    appTokens.OneDriveUrl = oneDriveUrl.Substring(0, oneDriveUrl.LastIndexOf('/'));
                    var split = oneDriveUrl.Split('/');
                    appTokens.PersonalRootSiteName = split[0] + "//" + split[2];
                    appTokens.MySpRestToken = await tokenManager.GetAccessTokenFromDeviceCode(refreshToken, appTokens.PersonalRootSiteName, _adalConfigForW365.clientId, _adalConfigForW365.scope, _adalConfigForW365.authority);

                }
                else if (appName.Equals("OneDrive", StringComparison.OrdinalIgnoreCase))
                {
                    // A null token from the manager ends the call with null. GetTokenInfo reads
                    // that null as a rejected refresh token and records it on the account.
                    string refreshedToken = await tokenManager.GetAccessTokenFromDeviceCode(refreshToken, graphResource, _adalConfig.clientId, _adalConfig.scopeForOneDrive, _adalConfig.authority);
                    if (refreshedToken != null)
                        appTokens.OneDriveApiToken = refreshedToken;
                    else
                        return null;


                }
                else if (appName.Equals("Planner", StringComparison.OrdinalIgnoreCase))
                {
                    // Planner uses officeAppclientId with the Planner scope, not the client id
                    // used for OneDrive.
                    string refreshedToken = await tokenManager.GetAccessTokenFromDeviceCode(refreshToken, graphResource, _adalConfig.officeAppclientId, _adalConfig.scopeForPlanner, _adalConfig.authority);
                    if (refreshedToken != null)
                        appTokens.PlannerToken = refreshedToken;
                    else
                        return null;

                }
                log.Info("GetAppToken function completed " + appName);
                return appTokens;

            }
            catch (Exception exc)
            {
                // Any exception, including a failed Graph lookup, also yields null, so callers
                // cannot tell a thrown error from a null token.
                log.Error("Error in GetAppToken for Velsato");
                log.Error(exc);
                return null;
            }
        }

        #endregion
        #endregion


    }
}
