/*
 * Exchanges stored refresh tokens for Microsoft 365 access tokens, lists and deletes linked
 * accounts, and records and resets sync schedules. GetAppTokens and GetUserAccounts hand their
 * work to the token manager and to GetAccountList. DeleteAccount and AddHistory write straight to
 * DBManagerV2 tables named in _JalviMexAutomateDBSettings. ResetSchedule forwards to a Node.js
 * library through NodeService and resolves the script path from _nodeConfig.LibraryPath.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Jering.Javascript.NodeJS;
using System.IO;
using Common;
using Microsoft.Extensions.Configuration;
using System.Web;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;
using System;
using System.Threading.Tasks;
using Common.Modals;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.Primitives;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.Logging;
using static Common.Modals.PowerBiSyncModel;
using System.Security.Cryptography.X509Certificates;

namespace PowerBiCoreSvc.Controllers
{
    public partial class PowerBiSyncV2Controller : ControllerBase
    {
        [NonAction]
        public async Task<object> GetAppTokens(string refreshToken, string refreshTokenForW365)
        {
            try
            {
                log.Info("Get AppTokens function initiated");

                AppTokens appTokens = new AppTokens();
                string resource = "https://graph.microsoft.com";
                var tokenManager = new DeviceCodeTokenManager(log);
                if (refreshToken != null)
                {
                    appTokens.OneDriveApiToken = await tokenManager.GetAccessTokenFromDeviceCode(refreshToken, resource, _adalConfig.clientId, _adalConfig.scopeForOneDrive, _adalConfig.authority);
                }
                if (refreshTokenForW365 != null)
                {
                    // The W365 steps must run in this order: PlannerToken authorizes the two Graph
                    // lookups, and the URLs those lookups return are the resources for SpRestToken
                    // and MySpRestToken. Moving a token request above its lookup would leave it
                    // with no resource.
                    appTokens.PlannerToken = await tokenManager.GetAccessTokenFromDeviceCode(refreshTokenForW365, resource, _adalConfigForW365.clientId, _adalConfigForW365.scope, _adalConfigForW365.authority);
                    appTokens.DeskAppToken = appTokens.PlannerToken;
                    appTokens.RootSiteName = ApiClient.Get<dynamic>(appTokens.PlannerToken, GraphHost + "/v1.0/sites/root").webUrl.ToString();
                    appTokens.SpRestToken = await tokenManager.GetAccessTokenFromDeviceCode(refreshTokenForW365, appTokens.RootSiteName, _adalConfigForW365.clientId, _adalConfigForW365.scope, _adalConfigForW365.authority);
                    var oneDriveUrl = ApiClient.Get<dynamic>(appTokens.PlannerToken, GraphHost + "/v1.0/me/drive").webUrl.ToString();
                    appTokens.OneDriveUrl = oneDriveUrl.Substring(0, oneDriveUrl.LastIndexOf('/'));
                    var split = oneDriveUrl.Split('/');
                    appTokens.PersonalRootSiteName = split[0] + "//" + split[2];
                    appTokens.MySpRestToken = await tokenManager.GetAccessTokenFromDeviceCode(refreshTokenForW365, appTokens.PersonalRootSiteName, _adalConfigForW365.clientId, _adalConfigForW365.scope, _adalConfigForW365.authority);

                }
                log.Info("Get AppTokens function executed successfully");
                return appTokens;
            }
            catch (Exception e)
            {
                log.Error("Error in GetAppTokens function " + e);
                throw e;
            }
        }

        [HttpGet]
        public async Task<object> GetUserAccounts()
        {
            try
            {
                log.Info("Get User Account function initiated ");
                // Delegates to GetAccountList, which first creates the four account tables and
                // then returns every stored account wrapped in ApiResult.
                var response = await GetAccountList();
                log.Info("Get User Account function completed ");
                return response;
            }

            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpDelete]
        public async Task<object> DeleteAccount([FromQuery] string userId, [FromQuery] string accountType)
        {
            log.Info("Delete account function initiated " + userId);
            try
            {

                // accountType picks the table whose rows with a matching userId are removed. An
                // unrecognized or null accountType matches no case, deletes nothing and still
                // returns "Success".
                switch (accountType)
                {
                    case "OneDriveAccount":
                        DBManagerV2.RemoveDataFromDB(_JalviMexAutomateDBSettings.OneDriveAccountTableName, nameof(AccountInfo.userId), userId);
                        break;

                    case "VelsatoAccount":
                        DBManagerV2.RemoveDataFromDB(_JalviMexAutomateDBSettings.VelsatoAccountTableName, nameof(AccountInfo.userId), userId);
                        break;

                    case "PowerBiAccount":
                        DBManagerV2.RemoveDataFromDB(_JalviMexAutomateDBSettings.PowerBiAccountTableName, nameof(AccountInfo.userId), userId);
                        break;

                    case "PlannerAccount":
                        DBManagerV2.RemoveDataFromDB(_JalviMexAutomateDBSettings.PlannerAccountTableName, nameof(AccountInfo.userId), userId);
                        break;
                }
                log.Info("Delete account function completed " + userId);
                return "Success";

            }
            catch (Exception ex)
            {
                log.Info("Error in Delete account function- " + userId);
                log.Error(ex);
                throw ex;
            }
        }

        [HttpPost]
        public async Task AddHistory([FromBody] HistoryData history)
        {
            log.Info($"AddHistory function initiated {history.ScheduleId}");
            try
            {
                //Create table if not exists
                DBManagerV2.CreateTables(_JalviMexAutomateDBSettings.HistoryTableName, null, null);

                //create and update obj
                var update = new
                {
                    scheduleId = history.ScheduleId,
                    historyData = JsonConvert.SerializeObject(history),
                    createdDateTime = history.CreatedDateTime
                };

                //get all update obj properties
                PropertyInfo[] properties = update.GetType().GetProperties();

                //add poerties and data in table
                DBManagerV2.AddDataInTable(_JalviMexAutomateDBSettings.HistoryTableName, properties, update);
                log.Info($"AddHistory function completed {history.ScheduleId}");
            }

            catch (Exception ex)
            {
                log.Info($"Error in AddHistory function {history.ScheduleId}");
                throw ex;
            }
        }

        [HttpGet]
        public async Task<object> ResetSchedule([FromQuery] string ScheduleId)
        {
            log.Info("ResetSchedule function initiated " + ScheduleId);
            // _nodeConfig.LibraryPath is a format string filled with the library key as {0} and
            // the script file as {1}, and GetFullPath makes the result absolute. The schedule id
            // is the only argument to the Node function resetSchedule, and its result is returned
            // unchanged.
            string libraryPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.powerbiSyncLib, "index.js"));
            var response = await new NodeService("resetSchedule", _nodeServices, libraryPath, ScheduleId).DoExecute();
            log.Info("ResetSchedule function completed " + ScheduleId);
            return response;
        }
    }
}
