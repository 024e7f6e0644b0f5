/*
 * Checks product licenses for linked accounts, resolves access tokens for a stored schedule, and
 * serves account and run-history lists from DBManagerV2. GetUserLicenseStatus and
 * CheckLicenseStatus both end in LicenseCheck, which picks a Node library and function by account
 * table name. GetTokenInfo reads a schedule's settings, refreshes its source and target accounts
 * through GetAppToken, and marks any account whose refresh fails. Several methods call
 * CreateTables on their tables before reading them. SetLogLevel changes the log4net threshold at
 * run time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Threading.Tasks;
using Common;
using Common.Modals;
using Jering.Javascript.NodeJS;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using static Common.Modals.PowerBiSyncModel;
using Constant = Common.Modals.Constant;
using System.Runtime.Loader;
using log4net;

namespace PowerBiCoreSvc.Controllers
{
    public partial class PowerBiSyncV2Controller : ControllerBase
    {
        [HttpGet]
        public async Task<object> GetUserLicenseStatus()
        {
            try
            {
                log.Info("GetLicenseStatus function initiated");
                // Both tables are created before reading even when Velsato sync is off; in that
                // case Velsato accounts are simply left out of the list.
                DBManagerV2.CreateTables(_JalviMexAutomateDBSettings.VelsatoAccountTableName, null, null);
                DBManagerV2.CreateTables(_JalviMexAutomateDBSettings.PlannerAccountTableName, null, null);
                List<object> accounts = new List<object>();
                if (_configuration["JalviMexAutomate:VelsatoSyncEnabled"] == "true")
                {

                    List<AccountInfo> unlicensedAccountsOfVelsato = DBManagerV2.GetAccounts(_JalviMexAutomateDBSettings.VelsatoAccountTableName);
                    accounts = accounts.Concat(unlicensedAccountsOfVelsato).ToList();
                }
                List<AccountInfo> unlicensedAccountsOfPlanner = DBManagerV2.GetAccounts(_JalviMexAutomateDBSettings.PlannerAccountTableName);
                accounts = accounts.Concat(unlicensedAccountsOfPlanner).ToList();
                // Accounts are checked one at a time, each awaiting its Node call. account.type
                // goes to LicenseCheck, which compares it with the table names, so a type matching
                // neither gets a null LicenseInfo.
                foreach (AccountInfo account in accounts)
                {
                    object res = await LicenseCheck(account.type, account.upn);
                    account.LicenseInfo = res;
                }
                log.Info("GetLicenseStatus function completed");
                // The result is wrapped in ApiResult like GetAccountList, with each account now
                // carrying its LicenseInfo.
                return new ApiResult<List<object>>(accounts);
            }
            catch (Exception ex)
            {
                log.Error("Error in GetLicenseStatus function " + ex);
                throw ex;
            }
        }

        [HttpGet]
        public async Task<object> CheckLicenseStatus([FromQuery] string appName, [FromQuery] string upn)
        {
            string type = string.Empty;
            // appName maps case-insensitively to a table name; any other name passes an empty type
            // to LicenseCheck.
            if (appName.Equals("Velsato", StringComparison.OrdinalIgnoreCase))
            {
                type = _JalviMexAutomateDBSettings.VelsatoAccountTableName;
            }
            else if (appName.Equals("Planner", StringComparison.OrdinalIgnoreCase))
            {
                type = _JalviMexAutomateDBSettings.PlannerAccountTableName;
            }
            var res = await LicenseCheck(type, upn);
            return res;
        }

        [NonAction]
        public async Task<object> LicenseCheck(string type, string upn)
        {
            string action = "licenseCheck";
            // Planner accounts run licenseCheck in the Planner library's nodeSync.js. Velsato
            // accounts run licenseCheckForVelsato in the PowerBI library's index.js, but only when
            // VelsatoSyncEnabled is "true". Every other case, including Velsato with sync off,
            // returns null. Both calls pass the upn, both client ids and four license settings in
            // a LicenseHostSettings.
            if (type == _JalviMexAutomateDBSettings.PlannerAccountTableName)
            {
                string path = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.plannerSyncLib, "nodeSync.js"));
                NodeService nodeService = new NodeService(action, _nodeServices, path, upn, null, _adalConfig.clientId, new LicenseHostSettings<string, string, string, string>(_configuration["JalviMexAutomate:LicenseInfo:JalvimexLicenseHost"], _configuration["JalviMexAutomate:LicenseInfo:VelsatoLicenseHost"], _configuration["JalviMexAutomate:LicenseInfo:VelsatoBoardsProLicenseId"], _configuration["JalviMexAutomate:LicenseInfo:PlannerProComponent"]), _adalConfigForW365.clientId);
                return await nodeService.DoExecute(true);
            }
            else if (type == _JalviMexAutomateDBSettings.VelsatoAccountTableName)
            {
                if (_configuration["JalviMexAutomate:VelsatoSyncEnabled"] == "true")
                {
                    action = "licenseCheckForVelsato";
                    string path = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.powerbiSyncLib, "index.js"));
                    NodeService nodeService = new NodeService(action, _nodeServices, path, upn, null, _adalConfig.clientId, new LicenseHostSettings<string, string, string, string>(_configuration["JalviMexAutomate:LicenseInfo:JalvimexLicenseHost"], _configuration["JalviMexAutomate:LicenseInfo:VelsatoLicenseHost"], _configuration["JalviMexAutomate:LicenseInfo:VelsatoBoardsProLicenseId"], _configuration["JalviMexAutomate:LicenseInfo:PlannerProComponent"]), _adalConfigForW365.clientId);
                    return await nodeService.DoExecute(true);
                }
            }
            return null;
        }

        [HttpPost]
        public void SetLogLevel([FromQuery] string level)
        {
            // Only "Error" and "Info" change the threshold; any other value leaves it as it was.
            // The threshold is set on the default repository, so it applies to every logger in
            // that repository.
            if (level == "Error")
            {
                // Set the log level to Error
                log4net.LogManager.GetRepository().Threshold = log4net.Core.Level.Error;
            }
            else if (level == "Info")
            {
                // Set the log level to Info
                log4net.LogManager.GetRepository().Threshold = log4net.Core.Level.Info;
            }
            // The message is written at both levels so that it appears whatever the threshold is.
            // With Error only the second line passes; with Info both do.
            log.Info("set log level " + level);
            log.Error("set log level " + level);
        }

        /// <summary>
        /// Reads one schedule by id with logging; errors are logged with the id and rethrown.
        /// </summary>
        async Task<ScheduleInfo> GetScheduleInfoById(string scheduleId)
        {
            try
            {
                log.Info("get job settings function initiated " + scheduleId);
                ScheduleInfo scheduleInfo = await DBManagerV2.GetScheduleInfo(scheduleId);
                log.Info("get job settings Finished " + scheduleId);
                return scheduleInfo;
            }
            catch (Exception ex)
            {
                log.Error("Error in GetSetting function " + scheduleId + " " + ex);
                throw ex;
            }
        }


        /// <summary>
        /// Returns every stored schedule from DBManagerV2.GetAllScheduleInfos, logging around the
        /// call and rethrowing errors.
        /// </summary>
        async Task<List<ScheduleDetails>> GetScheduleInfos()
        {
            try
            {
                log.Info("get  backup settings function initiated");
                List<ScheduleDetails> scheduleInfo = DBManagerV2.GetAllScheduleInfos();
                log.Info("get backup settings Finished");
                return scheduleInfo;
            }
            catch (Exception ex)
            {
                log.Error("Error in GetBackupSettings function " + ex);
                throw ex;
            }
        }
        [HttpGet]
        public async Task<AppTokens> GetTokenInfo([FromQuery] string scheduleId)
        {
            try
            {
                log.Info("GetTokenInfo function initiated " + scheduleId);
                ScheduleInfo res = await DBManagerV2.GetScheduleInfo(scheduleId);

                if (res != null)
                {
                    // res.value holds the schedule settings as JSON, and their JobType decides
                    // which accounts get refreshed.
                    BackupSettingsWrapper backUpSettings = JsonConvert.DeserializeObject<BackupSettingsWrapper>(res.value);
                    AppTokens appToken = new AppTokens();
                    // JobType sets the result. Velsato - OneDrive Sync returns the Velsato tokens
                    // with OneDriveApiToken added. Velsato - PowerBi Sync returns null. Any other
                    // job type returns an AppTokens with nothing set.
                    switch (backUpSettings.JobType)
                    {
                        case "Velsato - OneDrive Sync":
                            AccountWrapper velsatotoken = DBManagerV2.GetTokenValue(backUpSettings.SourceAccountId, _JalviMexAutomateDBSettings.VelsatoAccountTableName);
                            if (velsatotoken != null)
                            {
                                DeviceCodeResTokenWrapper wunderAuth = JsonConvert.DeserializeObject<DeviceCodeResTokenWrapper>(velsatotoken.value);
                                appToken = await GetAppToken("Velsato", wunderAuth.refreshToken);
                                // A null from GetAppToken means the refresh failed. isInvalidGrant
                                // is then set on the stored token and written back under the
                                // account's userId, and appToken stays null.
                                if (appToken == null)
                                {
                                    wunderAuth.isInvalidGrant = true;
                                    velsatotoken.value = JsonConvert.SerializeObject(wunderAuth);
                                    await DBManagerV2.UpdateDataInTable("userId", wunderAuth.userId, velsatotoken, _JalviMexAutomateDBSettings.VelsatoAccountTableName);
                                }
                            }
                            else
                            {
                                // A schedule whose source account is missing from the Velsato
                                // table yields null.
                                return null;
                            }

                            // The OneDrive target is refreshed even after a failed Velsato
                            // refresh, so both accounts are flagged if both tokens are rejected.
                            // The result is still null in that case, because OneDriveApiToken is
                            // attached only to a non-null appToken.
                            AccountWrapper onedriveToken = DBManagerV2.GetTokenValue(backUpSettings.TargetAccountId, _JalviMexAutomateDBSettings.OneDriveAccountTableName);
                            if (onedriveToken != null)
                            {
                                DeviceCodeResTokenWrapper onedriveAuth = JsonConvert.DeserializeObject<DeviceCodeResTokenWrapper>(onedriveToken.value);
                                AppTokens oneDriveAppTokens = await GetAppToken("OneDrive", onedriveAuth.refreshToken);
                                if (oneDriveAppTokens == null)
                                {
                                    onedriveAuth.isInvalidGrant = true;
                                    onedriveToken.value = JsonConvert.SerializeObject(onedriveAuth);
                                    await DBManagerV2.UpdateDataInTable("userId", onedriveAuth.userId, onedriveToken, _JalviMexAutomateDBSettings.OneDriveAccountTableName);
                                }
                                if(appToken!=null)
                                    appToken.OneDriveApiToken = oneDriveAppTokens?.OneDriveApiToken;
                            }
                            else
                            {
                                return null;
                            }
                            break;

                        case "Velsato - PowerBi Sync":
                            appToken = null;
                            break;
                    }
                    log.Info("GetTokenInfo function completed " + scheduleId);
                    return appToken;
                }
                else
                {
                    log.Info("Schedule not found");
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a DB update, is logged with the schedule id
                // and turned into null.
                log.Error("Error in GetTokenInfo function " + scheduleId + " " + ex);
                return null;
            }
        }

        internal async Task<object> GetAccountList()
        {
            try
            {
                log.Info("GetUserAccounts function initiated");

                // All four account tables are created first, then read in a fixed order: OneDrive,
                // Velsato, Planner, PowerBi. The list therefore groups accounts by type in that
                // order, and each Concat builds a new list.
                DBManagerV2.CreateTables(_JalviMexAutomateDBSettings.OneDriveAccountTableName, null, null);
                DBManagerV2.CreateTables(_JalviMexAutomateDBSettings.VelsatoAccountTableName, null, null);
                DBManagerV2.CreateTables(_JalviMexAutomateDBSettings.PlannerAccountTableName, null, null);
                DBManagerV2.CreateTables(_JalviMexAutomateDBSettings.PowerBiAccountTableName, null, null);
                List<object> accounts = new List<object>();

                List<AccountInfo> oneDrive = DBManagerV2.GetAccounts(_JalviMexAutomateDBSettings.OneDriveAccountTableName);
                accounts = accounts.Concat(oneDrive).ToList();
                List<AccountInfo> Velsato = DBManagerV2.GetAccounts(_JalviMexAutomateDBSettings.VelsatoAccountTableName);
                accounts = accounts.Concat(Velsato).ToList();
                List<AccountInfo> Planner = DBManagerV2.GetAccounts(_JalviMexAutomateDBSettings.PlannerAccountTableName);
                accounts = accounts.Concat(Planner).ToList();
                List<AccountInfo> PowerBi = DBManagerV2.GetAccounts(_JalviMexAutomateDBSettings.PowerBiAccountTableName);
                accounts = accounts.Concat(PowerBi).ToList();

                log.Info("GetUserAccounts function completed");
                return new ApiResult<List<object>>(accounts);
            }
            catch (Exception ex)
            {
                log.Error("Error in GetUserAccounts function " + ex);
                throw ex;
            }
        }

        [HttpGet]
        public async Task<List<HistoryData>> GetHistory([FromQuery] string ScheduleId, [FromQuery] DateLimit data, [FromQuery] int limit, [FromQuery] int offset)
        {
            log.Info("GetHistory function initiatiated for scheduleId $" + ScheduleId);
            DBManagerV2.CreateTables(_JalviMexAutomateDBSettings.HistoryTableName, null, null);
            // Both bounds are parsed with AdjustToUniversal and written as yyyy-MM-dd HH:mm:ss.
            // For example, a fromUtc of 10:00 with a +02:00 offset becomes 08:00 in the string. A
            // missing or unparsable bound throws before the query runs.
            string older = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Parse(data.fromUtc, null, System.Globalization.DateTimeStyles.AdjustToUniversal));
            string latter = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Parse(data.toUtc, null, System.Globalization.DateTimeStyles.AdjustToUniversal));
            return await DBManagerV2.GetHistoryLog(ScheduleId, older, latter, limit, offset);
        }

        [HttpGet]
        public async Task<List<HistoryData>> GetHistoryByLimit([FromQuery] string ScheduleId, [FromQuery] int limit, [FromQuery] int offset)
        {
            log.Info("GetHistory function initiatiated for scheduleId $" + ScheduleId);
            DBManagerV2.CreateTables(_JalviMexAutomateDBSettings.HistoryTableName, null, null);
            // Works like GetHistory but has no date window; only limit and offset go to the log
            // query.
            return await DBManagerV2.GetHistoryLogWithLimit(ScheduleId, limit, offset);
        }
    }
}
