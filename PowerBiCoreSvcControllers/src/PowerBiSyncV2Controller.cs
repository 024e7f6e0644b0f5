/*
 * Exposes HTTP endpoints that create, update, run, read and delete scheduled jobs, and that run a
 * device-code sign-in per app name. Schedules go through DBManagerV2 and the
 * SchedulerHostedService resolved in the constructor. Each job's settings are stored as JSON in a
 * separate schedule-info table keyed by ScheduleId. For sign-in, GetDeviceCode returns an object
 * shaped { code, adalConf }, and SaveRefreshTokens expects that same shape back. SaveRefreshTokens
 * redeems the code, reads the access token's claims, and inserts or updates a JSON record in the
 * app's account table. GetTokensFromRefreshToken reads that record later, and GetAccountTableName
 * maps app names to tables for both.
 */
using Common;
using Common.Modals;
using static Common.Modals.PowerBiSyncModel;
using Common.Scheduler;
using Jering.Javascript.NodeJS;
using log4net;
using log4net.Appender;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Reflection;

namespace PowerBiCoreSvc.Controllers
{
    public partial class PowerBiSyncV2Controller : ControllerBase
    {
        #region Private Properties

        /// <summary>
        /// Only ScheduleTableName is read from these settings, in DeleteSchedule; the schedule-info
        /// and account tables come from _JalviMexAutomateDBSettings.
        /// </summary>
        private CommonDBSettings _SqlSettings;
        private JalviMexAutomateSettings _JalviMexAutomateSettings;
        private NodeConfig _nodeConfig;
        /// <summary>
        /// Holds the resolved hosted service cast with "as", so it is null when that service is not
        /// a SchedulerHostedService; every schedule add, update, run, list and delete goes through
        /// it.
        /// </summary>
        private SchedulerHostedService _schedulerService;
        private IHostedService _hostedService;
        private INodeJSService _nodeServices;
        /// <summary>
        /// Read by key for the client id that TokenParser compares against and for the values
        /// GetClientId returns.
        /// </summary>
        public readonly IConfiguration _configuration;
        private AdalConfig _adalConfig;
        /// <summary>
        /// Used only when the app name is "Velsato", both for the device code and for redeeming it.
        /// </summary>
        private AdalConfigForVelsato _adalConfigForW365;
        /// <summary>
        /// Supplies the schedule-info table name and the per-app account table names used by
        /// GetAccountTableName.
        /// </summary>
        private JalviMexAutomateDBSettings _JalviMexAutomateDBSettings;
        private ILog log;
        #endregion

        /// <summary>
        /// Inject dependecies
        /// </summary>
        /// <param name="sqlSettings"></param>
        /// <param name="nodeConfig"></param>
        /// <param name="_log"></param>
        /// <param name="nodeServices"></param>
        /// <param name="configuration"></param>
        /// <param name="provider"></param>
        /// <param name="jalviMexAutomateSettings"></param>
        public PowerBiSyncV2Controller(CommonDBSettings sqlSettings, NodeConfig nodeConfig, ILog _log, INodeJSService nodeServices, Microsoft.Extensions.Configuration.IConfiguration configuration, IServiceProvider provider, JalviMexAutomateSettings jalviMexAutomateSettings)
        {
            _SqlSettings = sqlSettings;
            _JalviMexAutomateSettings = jalviMexAutomateSettings;
            _nodeConfig = nodeConfig;
            log = _log;
            // GetRequiredService throws when no IHostedService is registered; with several
            // registered, it returns the last one, which is what the cast below receives.
            _hostedService = provider.GetRequiredService<IHostedService>();
            _schedulerService = _hostedService as SchedulerHostedService;
            _nodeServices = nodeServices;
            _configuration = configuration;
            // The three settings sections are copied out once here, so later edits to
            // _JalviMexAutomateSettings are not seen by these fields.
            _adalConfig = _JalviMexAutomateSettings.adalConfig;
            _adalConfigForW365 = _JalviMexAutomateSettings.adalConfigForVelsato;
            _JalviMexAutomateDBSettings = _JalviMexAutomateSettings.DbSettings;
        }
        #region Helper Methods

        /// <summary>
        /// Returns the bearer token from an authorization header
        /// </summary>
        /// <param name="authorizationHeader"></param>
        /// <returns></returns>
        [NonAction]
        public string GetAccessToken(string authorizationHeader)
        {
            // Returns an empty string unless the header splits into exactly two space-separated
            // parts and the first is exactly "Bearer", case-sensitive. For example, "Bearer abc"
            // gives "abc", while "bearer abc" and "Bearer a b" both give "". A null header throws
            // on Split.
            string token = string.Empty;
            var parts = authorizationHeader.Split(' ');
            if (parts.Length == 2 && parts[0] == "Bearer")
            {
                token = parts[1];
            }
            return token;
        }
        /// <summary>
        /// Copies six claims into a UserTokenInfo that callers cast back from object. Each claim
        /// must be present, because FirstOrDefault yields null and .Value then throws. For the UPN,
        /// whichever of preferred_username or upn comes first in the token is taken.
        /// </summary>
        [NonAction]
        public object TokenParser(string token, bool IsAuthenticationCheck)
        {
            var jwtToken = new JwtSecurityToken(token);
            UserTokenInfo userInfo = new UserTokenInfo()
            {
                UserName = jwtToken.Claims.FirstOrDefault(m => m.Type == "name").Value,
                UPN = jwtToken.Claims.FirstOrDefault(m => m.Type == "preferred_username" || m.Type == "upn").Value,
                TenantId = jwtToken.Claims.FirstOrDefault(m => m.Type == "tid").Value,
                ObjectId = jwtToken.Claims.FirstOrDefault(m => m.Type == "oid").Value,
                exp = jwtToken.Claims.FirstOrDefault(m => m.Type == "exp").Value,
                clientId = jwtToken.Claims.FirstOrDefault(m => m.Type == "aud").Value
            };
            if (IsAuthenticationCheck)
            {
                // exp holds seconds since the Unix epoch; a value of 3600 yields an instant one
                // hour after it. A non-numeric exp makes long.Parse throw.
                long tokenExpiry = long.Parse(userInfo.exp);
                // This DateTime has Unspecified kind, but DateTime comparison ignores Kind, so it
                // compares correctly with DateTime.UtcNow as long as both are UTC values.
                DateTime utcExpiryDateTime = (new DateTime(1970, 1, 1, 0, 0, 0, 0)).AddSeconds(tokenExpiry);
                DateTime currentUtcDateTime = Convert.ToDateTime(DateTime.UtcNow);
                // Both conditions must hold: the aud claim equals the configured client id, and
                // the expiry is strictly after now. Otherwise a plain Exception carrying
                // "Unauthorized" is thrown.
                if (userInfo.clientId == _configuration["JalviMexAutomate:AdalConfig:clientId"] && utcExpiryDateTime > currentUtcDateTime)
                {
                    return userInfo;
                }
                throw new Exception("Unauthorized");
            }
            return userInfo;
        }
        /// <summary>
        /// Add file backup schedule
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [NonAction]
        public async Task<ScheduleWrapper> AddBackupSchedule(Common.Modals.PowerBiSyncModel.ScheduleData data)
        {
            // Builds the stored schedule from the request. Input and ScheduleId both take
            // settings.ScheduleId, and Key takes settings.ScheduleName, which is the name
            // CreateOrUpdateSchedule looks jobs up by. The three timestamps use an ISO-like UTC
            // text in which "T" and "Z" are literal and FFF drops trailing zeros, so 500 ms prints
            // as ".5".
            try
            {
                ScheduleWrapper schedule = new ScheduleWrapper()
                {
                    Schedule = data.settings.ScheduleTime,
                    Input = data.settings.ScheduleId,
                    ActionName = data.ActionName,
                    LibraryKey = data.libName,
                    Type = Constant.ScheduleNodeScriptType,
                    Key = data.settings.ScheduleName,
                    IndexFileName = data.indexFileName,
                    ScheduleId = data.settings.ScheduleId,
                    CreatedTime = string.Format("{0:yyyy-MM-ddTHH:mm:ss.FFFZ}", DateTime.UtcNow),
                    LastUpdatedTime = string.Format("{0:yyyy-MM-ddTHH:mm:ss.FFFZ}", DateTime.UtcNow),
                    LastRunStatus = "Not Started",
                    StartTime = string.Format("{0:yyyy-MM-ddTHH:mm:ss.FFFZ}", DateTime.UtcNow)
                };
                // Returns whatever AddScheduleInDB returns. On any exception the error is logged
                // and null is returned, which CreateOrUpdateSchedule then turns into its "Add or
                // update schedule function failed" exception.
                var result = await DBManagerV2.AddScheduleInDB(schedule, _schedulerService, _nodeServices, _configuration, log);
                log.Info("one drive backup schedule added successfully " + schedule.ScheduleId);
                return result;
            }
            catch (Exception ex)
            {
                log.Error("Error in AddOneDriveBackupSchedule function" + ex);
                return null;
            }
        }
        /// <summary>
        /// Update file backup schedule
        /// </summary>
        /// <param name="data"></param>
        /// <param name="FromLib"></param>
        /// <returns></returns>
        [NonAction]
        public async Task<ScheduleWrapper> UpdateBackupSchedule(ScheduleWrapper data, bool FromLib = false)
        {
            try
            {
                // FromLib is forwarded unchanged. As in AddBackupSchedule, failures are logged and
                // yield null rather than throwing.
                var result = await DBManagerV2.UpdateScheduleInDB(data, _schedulerService, _nodeServices, _configuration, log, FromLib);
                log.Info("one drive backup schedule updated successfully for " + data.ScheduleId);
                return result;
            }
            catch (Exception ex)
            {
                log.Error("Error in UpdateBackupSchedule function " + data.ScheduleId + ex);
                return null;
            }
        }
        #endregion
        #region Endpoints

        /// <summary>
        /// Run a schedule now
        /// </summary>
        /// <param name="scheduleId"></param>
        /// <returns></returns>
        [HttpPost]
        public async Task<object> RunNow([FromQuery] string scheduleId)
        {
            // Looks up the schedule by id and runs its ActionName and Key once through the
            // overload below. An unknown id returns null without running anything. The (string)
            // cast throws InvalidCastException if the scheduler returns a non-string object. Every
            // exception is logged and rethrown.
            try
            {
                log.Info("Run Now OneDrive backup initiated " + scheduleId);
                var schedule = DBManagerV2.GetSchedule(scheduleId);
                string result = string.Empty;
                if (schedule != null)
                {
                    result = (string)await RunNow(schedule.ActionName, schedule.Key);
                }
                else
                {
                    result = null;
                }
                log.Info("Run Now OneDrive backup Finished for " + scheduleId + ": " + result);
                return result;
            }
            catch (Exception ex)
            {
                log.Error("Error in RunNowOneDriveBackup function " + scheduleId + " " + ex);
                throw ex;
            }
        }
        /// <summary>
        /// Not routable. Passes syncTimeInterval, which is null unless a caller supplies it,
        /// straight to ExecuteOnceAsyncNow and rethrows any failure.
        /// </summary>
        [NonAction]
        public async Task<object> RunNow(string action, string key, SyncTimeInterval syncTimeInterval = null)
        {
            try
            {
                return await _schedulerService.ExecuteOnceAsyncNow(action, key, syncTimeInterval);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Get settings of a schedule
        /// </summary>
        /// <param name="scheduleId"></param>
        /// <param name="fromLib"></param>
        /// <returns></returns>
        [HttpGet]
        public async Task<ScheduleInfo> GetSetting([FromQuery] string scheduleId, [FromQuery] bool fromLib = false)
        {
            // Returns null when no info row exists. Otherwise it attaches the stored schedule
            // record, which may itself be null if only the info row remains.
            ScheduleInfo settings = await DBManagerV2.GetScheduleInfo(scheduleId);
            if (settings != null)
            {
                settings.Schedule = DBManagerV2.GetSchedule(scheduleId);
            }
            return settings;
        }
        /// <summary>
        /// Get settings of all schedules
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public async Task<List<ScheduleDetails>> GetAllSettings()
        {
            // Delegates entirely to DBManagerV2, handing it the scheduler and the schedule-info
            // table name.
            return await DBManagerV2.GetAllSchedules(_schedulerService, _JalviMexAutomateDBSettings.ScheduleInfoTableName);
        }

        /// <summary>
        /// Finds the job by ScheduleName and takes one of several paths. If no job has that name,
        /// it is added. If the name exists and isCreate is true, it throws
        /// InvalidOperationException. If the name exists and FromLib is false, the scheduler is
        /// updated only when ScheduleTime changed. If FromLib is true, only LastRunStatus and
        /// LastUpdatedTime are refreshed. For example, an edit with isCreate=false, FromLib=false
        /// and an unchanged time skips the scheduler and only rewrites the settings JSON below.
        /// </summary>
        [HttpPost]
        public async Task<object> CreateOrUpdateSchedule([FromBody] Common.Modals.PowerBiSyncModel.ScheduleData data, [FromQuery] bool isCreate, [FromQuery] bool FromLib = false)
        {
            try
            {
                log.Info("save backup settings function initiated " + data.settings.ScheduleId);
                var schedule = DBManagerV2.GetScheduleByKey(data.settings.ScheduleName);
                if (schedule == null)
                {
                    schedule = await AddBackupSchedule(data);
                }
                else
                {
                    if (isCreate)
                    {
                        log.Info("Job name already exist " + data.settings.ScheduleId);
                        throw new InvalidOperationException("Job name already exist");
                    }
                    else
                    {
                        log.Info("Update schedule block - " + data.settings.ScheduleId);
                        if (schedule.Schedule != data.settings.ScheduleTime && !FromLib)
                        {
                            schedule.Schedule = data.settings.ScheduleTime;
                            schedule = await UpdateBackupSchedule(schedule);
                        }
                        else if (FromLib)
                        {
                            schedule.LastRunStatus = data.settings.LastRunStatus;
                            schedule.LastUpdatedTime = string.Format("{0:yyyy-MM-ddTHH:mm:ss.FFFZ}", DateTime.UtcNow);
                            schedule = await UpdateBackupSchedule(schedule, FromLib);

                        }
                    }
                }
                if (schedule != null)
                {
                    // The info row is looked up by the request's ScheduleId but inserted under
                    // schedule.ScheduleId.
                    ScheduleInfo result = await DBManagerV2.GetScheduleInfo(data.settings.ScheduleId);
                    if (result == null)
                    {
                        // Every single quote is stripped from the serialized settings before
                        // storing, so a job titled "Team's sync" is saved as "Teams sync".
                        string stringify = JsonConvert.SerializeObject(data.settings);
                        ScheduleInfo scheduleInfo = new ScheduleInfo
                        {
                            ScheduleId = schedule.ScheduleId,
                            value = stringify.Replace("'", "")
                        };
                        // The object's public properties are read through reflection and passed
                        // with the object itself to the generic insert helper.
                        PropertyInfo[] properties = scheduleInfo.GetType().GetProperties();
                        DBManagerV2.AddDataInTable(_JalviMexAutomateDBSettings.ScheduleInfoTableName, properties, scheduleInfo);
                    }
                    else
                    {
                        string stringify = JsonConvert.SerializeObject(data.settings);
                        result.value = stringify.Replace("'", "");
                        await DBManagerV2.UpdateDataInTable("ScheduleId", schedule.ScheduleId, result, _JalviMexAutomateDBSettings.ScheduleInfoTableName);
                    }
                }
                else
                {
                    // A null schedule here means the add or update helper caught an exception and
                    // returned null.
                    throw new Exception("Add or update schedule function failed");
                }
                log.Info("save onedrive backup settings function executed successfully " + data.settings.ScheduleId);
                return schedule;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the schedule row, then the info row, then the in-memory task, in that order. If
        /// RemoveScheduleTask throws, both rows are already gone. When nothing throws, it returns
        /// "Success" whether or not the id existed.
        /// </summary>
        [HttpDelete]
        public async Task<string> DeleteSchedule([FromQuery] string ScheduleId)
        {
            try
            {
                log.Info("Delete schedulefunction initiated " + ScheduleId);
                DBManagerV2.RemoveDataFromDB(_SqlSettings.ScheduleTableName, "ScheduleId", ScheduleId);
                DBManagerV2.RemoveDataFromDB(_JalviMexAutomateDBSettings.ScheduleInfoTableName, "ScheduleId", ScheduleId);
                _schedulerService.RemoveScheduleTask(ScheduleId);
                log.Info("Delete schedulefunction completed " + ScheduleId);
                return "Success";
            }
            catch (Exception ex)
            {
                log.Error("Error in Delete schedulefunction " + ScheduleId + " " + ex);
                throw ex;
            }
        }
        /// <summary>
        /// Each value is the raw configuration string, or null when its key is absent. The result
        /// serializes as an anonymous object whose property names match the local variable names.
        /// </summary>
        [HttpGet]
        public object GetClientId()
        {
            string clientId = _configuration["JalviMexAutomate:AdalConfig:clientId"];
            string authority = _configuration["JalviMexAutomate:AdalConfig:Authority"];
            string isTodoSyncEnabled = _configuration["JalviMexAutomate:isTodoSyncEnabled"];
            string VelsatoSyncEnabled = _configuration["JalviMexAutomate:VelsatoSyncEnabled"];
            string PlannerPBIAdvSetupGuide = _configuration["JalviMexAutomate:PlannerPBIAdvSetupGuide"];
            return new { clientId, authority, isTodoSyncEnabled, VelsatoSyncEnabled,PlannerPBIAdvSetupGuide  };
        }
        [HttpGet]
        public async Task<object> GetDeviceCode([FromQuery] string appName, [FromQuery] bool FromAccept = false)
        {
            try
            {
                log.Info("Get device code function initiated " + appName);
                var deviceCodeTokenManager = new DeviceCodeTokenManager(log);
                dynamic deviceCode = new JObject();
                dynamic adalConf = new JObject();
                if (appName.Equals("Velsato", StringComparison.OrdinalIgnoreCase))
                {
                    deviceCode = await deviceCodeTokenManager.AcquireDeviceCode(_adalConfigForW365.resource, _adalConfigForW365.clientId);
                    adalConf = _adalConfigForW365;
                }
                else if (appName.Equals("OneDrive", StringComparison.OrdinalIgnoreCase))
                {
                    deviceCode = await deviceCodeTokenManager.AcquireDeviceCodeV2(_adalConfig.resource, _adalConfig.clientId, _adalConfig.scopeForOneDrive, _adalConfig.authority);
                    adalConf = _adalConfig;
                }
                else if (appName.Equals("PowerBi", StringComparison.OrdinalIgnoreCase))
                {
                    deviceCode = await deviceCodeTokenManager.AcquireDeviceCodeV2(_adalConfig.resource, _adalConfig.clientId, _adalConfig.scopeForPowerBi, _adalConfig.authority);
                    adalConf = _adalConfig;
                }
                else if (appName.Equals("Planner", StringComparison.OrdinalIgnoreCase))
                {
                    deviceCode = await deviceCodeTokenManager.AcquireDeviceCodeV2(_adalConfig.resource, _adalConfig.officeAppclientId, _adalConfig.scopeForPlanner, _adalConfig.authority);
                    adalConf = _adalConfig;
                }
                else if (appName.Equals("ToDo", StringComparison.OrdinalIgnoreCase))
                {
                    deviceCode = await deviceCodeTokenManager.AcquireDeviceCodeV2(_adalConfig.resource, _adalConfig.clientId, FromAccept ? _adalConfig.scopeForTodoUser : _adalConfig.scopeForToDoAdmin, _adalConfig.authority);
                    adalConf = _adalConfig;
                }
                else if (appName.Equals("yammer", StringComparison.OrdinalIgnoreCase))
                {
                    deviceCode = await deviceCodeTokenManager.AcquireDeviceCodeV2(_adalConfig.resource, _adalConfig.clientId, _adalConfig.scopeForYammer, _adalConfig.authority);
                    adalConf = _adalConfig;
                }
                // The whole config object goes to the client because SaveRefreshTokens reads the
                // scope back from adalConf in the posted body rather than from server
                // configuration.
                var data = new { code = deviceCode, adalConf };
                log.Info("Get device code function executed successfully " + appName);
                return data;
            }
            catch (Exception ex)
            {
                log.Error("Error in GetDeviceCode function " + appName + " " + ex);
                throw ex;
            }
        }

        /// <summary>
        /// Redeems a device code posted as { code, adalConf } and stores the resulting refresh
        /// token for the signed-in user. Returns the user's UPN, object id and account table name,
        /// or the string "null refresh token" when no refresh token comes back.
        /// </summary>
        [HttpPost]
        public async Task<object> SaveRefreshTokens([FromBody] dynamic data, [FromQuery] string appName, [FromQuery] bool FromAccept = false)
        {
            try
            {
                object responseData= new JObject();
                log.Info("Get and save refresh token function initiated " + appName);
                // The direct cast requires the bound body to be a JObject; any other runtime type
                // throws InvalidCastException.
                JObject tokenData = (JObject)data;
                var deviceCodeTokenManager = new DeviceCodeTokenManager(log);
                AuthResult result;
                if (appName.Equals("Velsato", StringComparison.OrdinalIgnoreCase))
                {
                    result = await deviceCodeTokenManager.AcquireTokenByDeviceCodeAsync(tokenData["code"].ToObject<DeviceCodeInfo>(), _adalConfigForW365.clientId, _adalConfigForW365.authority);
                }
                else
                {
                    // The scope is taken from the client-sent adalConf, so that object must
                    // contain the matching scope key or the indexer chain fails. An app name
                    // outside this list leaves scopes empty.
                    string scopes = string.Empty;

                    if (appName.Equals("ToDo", StringComparison.OrdinalIgnoreCase))
                    {
                        scopes = FromAccept ? tokenData["adalConf"]["scopeForTodoUser"].ToString() : tokenData["adalConf"]["scopeForToDoAdmin"].ToString();
                    }
                    else if (appName.Equals("PowerBi", StringComparison.OrdinalIgnoreCase))
                    {
                        scopes = tokenData["adalConf"]["scopeForPowerBi"].ToString();
                    }
                    else if (appName.Equals("Planner", StringComparison.OrdinalIgnoreCase))
                    {
                        scopes = tokenData["adalConf"]["scopeForPlanner"].ToString();
                    }
                    else if (appName.Equals("OneDrive", StringComparison.OrdinalIgnoreCase))
                    {
                        scopes = tokenData["adalConf"]["scopeForOneDrive"].ToString();
                    }
                    else if (appName.Equals("yammer", StringComparison.OrdinalIgnoreCase))
                    {
                        scopes = tokenData["adalConf"]["scopeForYammer"].ToString();
                    }

                    // Planner needs the same officeAppclientId here that GetDeviceCode used to
                    // request the code; all other non-Velsato apps use clientId.
                    string clientId = _adalConfig.clientId;
                    if (appName.Equals("Planner", StringComparison.OrdinalIgnoreCase))
                    {
                        clientId = _adalConfig.officeAppclientId;
                    }
                    result = await deviceCodeTokenManager.AcquireTokenByDeviceCodeAsyncV2(tokenData["code"].ToObject<DeviceCodeInfo>(), clientId, scopes, _adalConfig.authority);
                }

                // When no refresh token comes back, nothing is written and the caller receives the
                // plain string instead of an object.
                if (result.refresh_token != null)
                {
                    DeviceCodeResTokenWrapper tokenDetails = new DeviceCodeResTokenWrapper();
                    // With false, TokenParser skips the audience and expiry checks and only
                    // extracts the claims.
                    UserTokenInfo userInfoFromAccessToken = (UserTokenInfo)TokenParser(result.access_token, false);
                    string tableName = GetAccountTableName(appName);
                    if (appName.Equals("Planner", StringComparison.OrdinalIgnoreCase) || appName.Equals("Velsato", StringComparison.OrdinalIgnoreCase))
                    {
                        // Only Planner and Velsato go through LicenseCheck, and it is awaited
                        // before any token record is read or written.
                        await LicenseCheck(tableName, userInfoFromAccessToken.UPN);
                    }
                    // Records are keyed by the lower-cased object id, the same key used for the
                    // insert and update below, so ids differing only in case share one record.
                    var response = DBManagerV2.GetTokenValue(userInfoFromAccessToken.ObjectId.ToLower(), tableName);
                    if (response == null)
                    {
                        // ValidTo is now plus expires_in seconds; an expires_in of 3600 gives a
                        // time one hour from the save.
                        tokenDetails = new DeviceCodeResTokenWrapper()
                        {
                            upn = userInfoFromAccessToken.UPN.ToLower(),
                            tenantId = userInfoFromAccessToken.TenantId,
                            userId = userInfoFromAccessToken.ObjectId,
                            refreshToken = result.refresh_token,
                            ValidTo = string.Format("{0:yyyy-MM-ddTHH:mm:ss.FFFZ}", DateTime.UtcNow.AddSeconds(result.expires_in)),
                            isInvalidGrant = false
                        };
                    }
                    else
                    {
                        // For an existing user, the stored upn, tenantId, userId and ValidTo are
                        // kept. Only the refresh token is replaced, and isInvalidGrant is reset to
                        // false.
                        tokenDetails = JsonConvert.DeserializeObject<DeviceCodeResTokenWrapper>(response.value);
                        tokenDetails.refreshToken = result.refresh_token;
                        tokenDetails.isInvalidGrant = false;
                    }
                    // Called on every save before the insert or update, whichever branch was
                    // taken.
                    DBManagerV2.CreateTables(tableName);
                    var dataObj = new { userId = userInfoFromAccessToken.ObjectId.ToLower(), value = 
                        JsonConvert.SerializeObject(tokenDetails)};
                    if (response == null)
                    {
                        PropertyInfo[] properties = dataObj.GetType().GetProperties();
                        DBManagerV2.AddDataInTable(tableName, properties, dataObj);
                    }
                    else
                    {
                        await DBManagerV2.UpdateDataInTable("userId", userInfoFromAccessToken.ObjectId.ToLower(), dataObj, tableName);
                    }
                    // The appName field carries the table name from GetAccountTableName, not the
                    // app name that was passed in.
                    responseData = new { upn = userInfoFromAccessToken.UPN.ToLower(), objectId = userInfoFromAccessToken.ObjectId, appName = tableName };
                }
                else
                {
                    log.Info("null refresh token " + appName);
                    return "null refresh token";
                }
                log.Info("Get and save refresh token function executed successfully " + appName);
                return responseData;
            }
            catch (Exception ex)
            {
                log.Error("Error in GetAndSaveRefreshToken function " + appName + " " + ex);
                throw ex;
            }
        }
        /// <summary>
        /// Returns "Please login" both when no record exists and when the stored refresh token is
        /// null; otherwise it returns GetAppToken's result. The userId is used as given, while
        /// SaveRefreshTokens stores records under lower-cased object ids.
        /// </summary>
        [HttpGet]
        public async Task<object> GetTokensFromRefreshToken([FromQuery] string userId, [FromQuery] string appName, [FromQuery] bool fromLib = false)
        {
            try
            {
                log.Info("Get tokens from refresh token function initiated " + userId);
                string tableName = GetAccountTableName(appName);
                var response = DBManagerV2.GetTokenValue(userId, tableName);
                if (response == null)
                {
                    log.Info("No refresh token exist");
                    return "Please login";
                }
                DeviceCodeResTokenWrapper tokenInfo = JsonConvert.DeserializeObject<DeviceCodeResTokenWrapper>(response.value);
                if (tokenInfo.refreshToken != null)
                {
                    return await GetAppToken(appName, tokenInfo.refreshToken);
                }
                else
                {
                    log.Info("No refresh token exist " + userId);
                    return "Please login";
                }
            }
            catch (Exception ex)
            {
                log.Error("Error in GetRefreshTokenForUser " + userId + " " + ex);
                throw ex;
            }
        }

        /// <summary>
        /// The table of an app's linked accounts; empty for an app without one.
        /// </summary>
        private string GetAccountTableName(string appName)
        {
            // Matching ignores case, so "onedrive" and "OneDrive" both map to
            // OneDriveAccountTableName. The empty result for an unknown name is passed on
            // unchanged to the DB calls of both callers.
            string tableName = string.Empty;
            if (appName.Equals("Velsato", StringComparison.OrdinalIgnoreCase))
            {
                tableName = _JalviMexAutomateDBSettings.VelsatoAccountTableName;
            }
            else if (appName.Equals("OneDrive", StringComparison.OrdinalIgnoreCase))
            {
                tableName = _JalviMexAutomateDBSettings.OneDriveAccountTableName;
            }
            else if (appName.Equals("PowerBi", StringComparison.OrdinalIgnoreCase))
            {
                tableName = _JalviMexAutomateDBSettings.PowerBiAccountTableName;
            }
            else if (appName.Equals("Planner", StringComparison.OrdinalIgnoreCase))
            {
                tableName = _JalviMexAutomateDBSettings.PlannerAccountTableName;
            }
            else if (appName.Equals("ToDo", StringComparison.OrdinalIgnoreCase))
            {
                tableName = _JalviMexAutomateDBSettings.ToDoAccountTableName;
            }
            else if (appName.Equals("yammer", StringComparison.OrdinalIgnoreCase))
            {
                tableName = _JalviMexAutomateDBSettings.YammerAccountTableName;
            }
            return tableName;
        }

        #endregion

    }


}
