/*
 * Runs one stored schedule and records its outcome. ExecuteAsync loads the schedule by id and
 * resolves the script library. It then runs either a PowerShell auditor command, for the
 * PowerShell schedule type, or a Node.js action through NodeService. The result and a UTC
 * timestamp are written back to the schedule, and a "Queued" result also marks the stored backup
 * settings as Queued.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Common.Modals;
using Jering.Javascript.NodeJS;
using log4net;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace Common.Scheduler
{
    public class TaskScheduling : IScheduledTask
    {
        /// <summary>
        /// This static logger is used only in the catch block, alongside the injected _log, so
        /// failures reach both loggers.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public string _ScheduleId;
        private INodeJSService _nodeServices;
        private readonly NodeConfig _nodeConfig;
        private readonly CommonDBSettings _sqlSettings;
        private string _clientId;
        private string _serviceHost;
        private readonly Service.SubscriptionService subscriptionService;
        private readonly IConfiguration _configuration;
        private readonly ILog _log;
        public string ScheduleId { get { return _ScheduleId; } set { _ScheduleId = value; } }

        public TaskScheduling(INodeJSService nodeServices, NodeConfig nodeConfig, string ScheduleId, IConfiguration configuration, ILog log, CommonDBSettings sqlSettings)
        {
            _nodeServices = nodeServices;
            _nodeConfig = nodeConfig;
            _ScheduleId = ScheduleId;
            _configuration = configuration;
            _log = log;
            _sqlSettings = sqlSettings;
        }

        public async Task<object> ExecuteAsync(string ScheduleId, DateTime NextRunTime, SyncTimeInterval syncTimeInterval, bool RunNow = false)
        {
            _log.Info("Initiate Schedule " + ScheduleId);
            dynamic result = string.Empty;
            dynamic payload = new Newtonsoft.Json.Linq.JObject();
            // The schedule is loaded before the try block, so an exception from this lookup
            // propagates without any status write. The catch block relies on Schedule for the id
            // it updates.
            var Schedule = DBManagerV2.GetSchedule(ScheduleId);
            try
            {
                // Node config supplies the default library key and entry file. A schedule's own
                // non-empty values override each of them independently.
                var libraryKey = _nodeConfig.DefaultLibKey;
                var indexFileName = _nodeConfig.DefaultIndexFileName;
                if (!string.IsNullOrEmpty(Schedule.LibraryKey))
                {
                    libraryKey = Schedule.LibraryKey;
                }

                if (!string.IsNullOrEmpty(Schedule.IndexFileName))
                {
                    indexFileName = Schedule.IndexFileName;
                }

                // LibraryPath is a format string: with "libs/{0}/{1}", key "abc" and file
                // "index.js", the result is libs/abc/index.js made absolute against the current
                // directory.
                var libraryPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, libraryKey, indexFileName));
                if (Schedule.Type == Constant.SchedulePowershellType)
                {
                    _log.Info("Initiate Do Execute function for  powerShell " + JsonConvert.SerializeObject(Schedule));
                    // ActionName needs at least one underscore: "FsAudit_Scan" gives type
                    // "FsAudit" and action "Scan". Without one, action[1] throws and the catch
                    // records the error; parts after the second are ignored.
                    var action = Schedule.ActionName.Split('_');
                    var applicationType = action[0];
                    var actionName = action[1];
                    // claimFilePath is static state on RoleManager, e.g.
                    // ./Resources/FsAuditAppClaims.json, and it is set right before GetActionClaim
                    // runs.
                    RoleManager.claimFilePath = "./Resources/" + applicationType + "AppClaims.json";
                    var taskToBeExecuted = RoleManager.GetActionClaim(actionName);

                    // An empty command leaves result as the empty string, which is still written
                    // as the last status.
                    if (!String.IsNullOrEmpty(taskToBeExecuted.Command))
                    {
                        string command = null;
                        // Swaps the executing-directory placeholder for the configured auditor dll
                        // path. Any type other than FsAudit or LogonAudit takes the AdAudit
                        // replacement.
                        if (applicationType == "FsAudit") { command = taskToBeExecuted.Command.Replace("[~EXECUTINGDIR]/FsAuditor.dll", _configuration["GingerExAuditor:FsAuditDllPath"]); }
                        else if (applicationType == "LogonAudit") 
                        { command = taskToBeExecuted.Command.Replace("[~EXECUTINGDIR]/LogonAuditor.dll", _configuration["GingerExAuditor:LogonAuditDllPath"]); }
                        else { command = taskToBeExecuted.Command.Replace("[~EXECUTINGDIR]/AdAuditor.dll", _configuration["GingerExAuditor:AdAuditDllPath"]); }
                        var powerShellExecutor = new GingerExAuditEngine.PowerShellExecutor(command, Schedule.Input, "");
                        result = powerShellExecutor.DoExecute();
                    }

                }
                else
                { 
                    _log.Info("Initiate Do Execute function for nodeService " + JsonConvert.SerializeObject(Schedule));

                    NodeService nodeService;
                    // Only JalviMexAutomate passes the host, client ids and license tuple, in the
                    // order Jalvimex host, Velsato host, BoardsPro id, Planner component. Other
                    // apps pass nulls instead.
                    if (_configuration["CommonProps:AppName"] == "JalviMexAutomate")
                    {
                        nodeService = new NodeService(Schedule.ActionName, _nodeServices, libraryPath, Schedule.Input, _configuration["JalviMexAutomate:ServiceHost"],
                            _configuration["JalviMexAutomate:AdalConfig:ClientId"], 
                            new Tuple<string, string, string, string>(_configuration["JalviMexAutomate:LicenseInfo:JalvimexLicenseHost"],
                                                        _configuration["JalviMexAutomate:LicenseInfo:VelsatoLicenseHost"],
                                                        _configuration["JalviMexAutomate:LicenseInfo:VelsatoBoardsProLicenseId"],
                                                        _configuration["JalviMexAutomate:LicenseInfo:PlannerProComponent"]),
                            _configuration["JalviMexAutomate:AdalConfigForOfficeApp:ClientId"]);

                    }
                    else
                    {
                        nodeService = new NodeService(Schedule.ActionName, _nodeServices, libraryPath, Schedule.Input, null, null,null,null);
                    }
                    result = await nodeService.DoExecute(false);
                }

                _log.Info(string.Format("Initiate Do Execute function result {0} - ScheduleId {1}", result , Schedule.ScheduleId));
            }
            catch (Exception ex)
            {
                result = ex.Message;
                log.Fatal(ex);
                _log.Error("Error in Taskscheduling ExecuteAsync function " + ex + " ScheduleId - " + Schedule.ScheduleId);
                payload["LastRunStatus"] = result;
                // This is a UTC timestamp with a literal T and Z, and FFF drops trailing zeros
                // from the fraction.
                payload["LastUpdatedTime"] = String.Format("{0:yyyy-MM-ddTHH:mm:ss.FFFZ}", DateTime.UtcNow);
                DBManagerV2.UpdateSchedule(Schedule.ScheduleId,payload);
                throw;
            }
            payload["LastRunStatus"] = result;
            payload["LastUpdatedTime"] = String.Format("{0:yyyy-MM-ddTHH:mm:ss.FFFZ}", DateTime.UtcNow);
            DBManagerV2.UpdateSchedule(Schedule.ScheduleId, payload);
            // Only a result equal to the string "Queued" touches the schedule info table.
            if(Equals(result, "Queued"))
            {
                PowerBiSyncModel.ScheduleInfo schedule = await DBManagerV2.GetScheduleInfo(Schedule.ScheduleId);
                if (schedule != null)
                {
                    // value holds the backup settings as JSON. Only Status changes before it is
                    // reserialized and written, keyed on ScheduleId, to the configured
                    // ScheduleInfoTableName.
                    var backupSettingsWrapper = JsonConvert.DeserializeObject<PowerBiSyncModel.BackupSettingsWrapper>(schedule.value);
                    backupSettingsWrapper.Status = "Queued";
                    schedule.value = JsonConvert.SerializeObject(backupSettingsWrapper);
                    await DBManagerV2.UpdateDataInTable("ScheduleId", Schedule.ScheduleId, schedule, _configuration["JalviMexAutomate:DBSettings:ScheduleInfoTableName"]);
                }
            }
            return result;
        }
    }
}
