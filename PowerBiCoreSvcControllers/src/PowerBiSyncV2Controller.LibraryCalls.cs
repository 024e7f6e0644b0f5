/*
 * Bridges HTTP endpoints to Node.js sync libraries run through NodeService; each call names a
 * library key, a script under _nodeConfig.LibraryPath and a function to execute. Schedule status
 * and progress come from the PowerBI and Planner libraries. GetScheduleStatus combines both and
 * keeps only schedules stored in DBManagerV2. TestApi and GetyammerTokensTestApi await
 * configureInsights before later calls on the same library, and ExecuteLibFunction runs whatever
 * function the request body names.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc;
using Common;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using log4net;
using System.IO;
using Microsoft.Extensions.Configuration;
using Common.Modals;
using Jering.Javascript.NodeJS;
using Microsoft.AspNetCore.Http;

namespace PowerBiCoreSvc.Controllers
{
    public partial class PowerBiSyncV2Controller : ControllerBase
    {
        [HttpGet]
        public async Task<dynamic> GetScheduleStatus()
        {
            log.Info("GetScheduleStatus function initiated");
            JObject scheduleStatus = new JObject();
            // The PowerBI library is queried only when VelsatoSyncEnabled is exactly "true".
            // Otherwise scheduleStatus stays an empty object, and only Planner statuses can match.
            if (_configuration["JalviMexAutomate:VelsatoSyncEnabled"] != null && _configuration["JalviMexAutomate:VelsatoSyncEnabled"] == "true") {
                string libraryPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.powerbiSyncLib, "index.js"));
                dynamic powerbiResult = await new NodeService("GetScheduleStatus", _nodeServices, libraryPath).DoExecute();
                log.Info("GetScheduleStatus function completed");
                scheduleStatus = JsonConvert.DeserializeObject<JObject>(powerbiResult);
            }
            
            string plannerLibraryPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.plannerSyncLib, "nodeSync.js"));
            dynamic plannerResult = await new NodeService("GetScheduleStatus", _nodeServices, plannerLibraryPath).DoExecute();
            JObject result = JsonConvert.DeserializeObject<JObject>(plannerResult);
            // Merge copies the Planner entries into the same object keyed by schedule id. For a
            // key present in both, the Planner content is merged over the PowerBI value.
            scheduleStatus.Merge(result);
            List<Common.Modals.PowerBiSyncModel.ScheduleDetails> scheduleDetailsList = DBManagerV2.GetAllScheduleInfos();
            List<dynamic> listOfStatus = new List<dynamic>();
            foreach (Common.Modals.PowerBiSyncModel.ScheduleDetails schedule in scheduleDetailsList)
            {
                // A schedule is reported only if it is stored in the database and also has a
                // status entry. A status for an unknown id is dropped, and so is a stored schedule
                // with no status.
                if (scheduleStatus[schedule.Schedule.ScheduleId] != null)
                {
                    listOfStatus.Add(new { scheduleId = schedule.Schedule.ScheduleId, progressMsg = scheduleStatus[schedule.Schedule.ScheduleId] });
                }
            }
            
            return listOfStatus;
        }
        [HttpGet]
        public async Task<dynamic> GetProgressMessage([FromQuery] string scheduleId, [FromQuery] string lib)
        {
            string libraryPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.powerbiSyncLib, "index.js"));
            // Any non-null lib switches to the Planner script nodeSync.js; the value itself is
            // never compared.
            if(lib != null)
            {
                libraryPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.plannerSyncLib, "nodeSync.js"));

            }
            return await new NodeService("GetProgressMessage", _nodeServices, libraryPath, scheduleId).DoExecute();
        }
        [HttpGet]
        public async Task<dynamic> TestApi([FromQuery] string scheduleId)
        {
            log.Info("TestApi function initiated");
            string libraryPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.powerbiSyncLib, "index.js"));
            var hostValue = new { Host = _configuration["JalviMexAutomate:ServiceHost"] };
            // configureInsights receives the service host as JSON and is awaited before TestApi,
            // so the two run in that order against the same library path.
            await new NodeService("configureInsights", _nodeServices, libraryPath, JsonConvert.SerializeObject(hostValue)).DoExecute();
            dynamic result = await new NodeService("TestApi", _nodeServices, libraryPath, scheduleId).DoExecute();
            log.Info("TestApi function completed");
            return result;
        }
        [HttpGet]
        public async Task<dynamic> GetyammerTokensTestApi([FromBody] dynamic Data)
        {
            string isAdmin = _configuration["JalviMexAutomate:IsAdmin"];
            // Only an IsAdmin setting of exactly "true" runs the chain; any other value returns an
            // empty 200 response.
            if (isAdmin == "true")
            {
                string plannerLibraryPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.plannerSyncLib, "index.js"));
                dynamic plannerExecutionResult = await new NodeService("getSavedConfigFromRemote", _nodeServices, plannerLibraryPath, (string)Data.input.Main_Heading).DoExecute();

                string libraryPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.powerbiSyncLib, "index.js"));
                var hostValue = new { Host = _configuration["JalviMexAutomate:ServiceHost"], MainHeading = Data.input.Main_Heading };
                await new NodeService("configureInsights", _nodeServices, libraryPath, JsonConvert.SerializeObject(hostValue)).DoExecute();
                dynamic powerbiExecutionResult = await new NodeService("GetTenantDetails", _nodeServices, libraryPath).DoExecute();

                string yammerLibraryPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.yammerSyncLib, "index.js"));
                // The Yammer call gets two inputs: the WUNDER_SYNC.YAMMER section of the saved
                // Planner config as relevantNetworks, and the @iot.id field of the tenant details
                // as currentNetwork. Both earlier results must therefore be JSON text containing
                // those keys.
                dynamic yammerExecutionResult = await new NodeService("getNetworksIdAndTokens", _nodeServices, yammerLibraryPath, JsonConvert.SerializeObject(new { relevantNetworks = JObject.Parse(plannerExecutionResult)["WUNDER_SYNC"]["YAMMER"], currentNetwork = JObject.Parse(powerbiExecutionResult)["@iot.id"] })).DoExecute();
                return yammerExecutionResult;
            }
            else
            {
                return Ok();
            }
        }
        [HttpPost]
        public async Task<dynamic> ExecuteLibFunction([FromBody] dynamic data)
        {
            try
            {
                // actionName and input are required in the body. libKey and indexFileName are
                // optional and fall back to the configured defaults.
                string actionName = data.actionName.ToString();
                string jsonInput = data.input.ToString();
                string libkey = _nodeConfig.DefaultLibKey;
                string indexfileName = _nodeConfig.DefaultIndexFileName;
                if (data.libKey != null)
                {
                    libkey = data.libKey.ToString();
                }
                if (data.indexFileName != null)
                {
                    indexfileName = data.indexFileName.ToString();
                }
                string libraryPath = Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, libkey, indexfileName));
                // A path resolved from request values is rejected with 400 when
                // IsInsideLibraryFolder reports it outside the library folder. The check runs
                // before any Node code does.
                if (!_nodeConfig.IsInsideLibraryFolder(libraryPath))
                {
                    return BadRequest();
                }
                // Besides the input JSON, the Node function receives the main client id, the three
                // license settings as one object, and the W365 client id.
                return await new NodeService(actionName, _nodeServices, libraryPath, jsonInput, null, _adalConfig.clientId, new { jalvimexLicenseHostHomeURL  = _configuration["JalviMexAutomate:LicenseInfo:JalvimexLicenseHost"], velsatoLicenseHostHomeURL = _configuration["JalviMexAutomate:LicenseInfo:VelsatoLicenseHost"], jalviMexProductId = _configuration["JalviMexAutomate:LicenseInfo:VelsatoBoardsProLicenseId"] }, _adalConfigForW365.clientId).DoExecute();
            }
            catch (Exception ex)
            {
                throw ex;
            }
           
        }
    }
}
