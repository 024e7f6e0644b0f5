/*
 * Exposes admin-only HTTP actions that store schedule records through DBManagerV2 and register or
 * unregister matching tasks with the hosted scheduler. Adding a schedule first persists it, then
 * builds a TaskScheduling from the stored id and hands it to the hosted service. Removal deletes
 * the row and then the running task. Reads and partial updates go straight to the store, and an
 * anonymous endpoint triggers an immediate run by key.
 */
using Common;
using Common.Modals;
using Common.Scheduler;

using Jering.Javascript.NodeJS;

using DravaRex;
using log4net;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

using Newtonsoft.Json;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace DravaRex.Controllers
{
    /// <summary>
    /// Every action needs the GlobalAdmin role under the custom scheme unless it carries
    /// AllowAnonymous, as RunSchedule does.
    /// </summary>
    [Authorize(AuthenticationSchemes = "CustomAuthenticationScheme", Roles = "GlobalAdmin")]

    public class SchedulerController : ControllerBase
    {
        CommonDBSettings _CommonDBSettings;
        NodeConfig _nodeConfig;
        SchedulerHostedService _schedulerHostedService;
        public readonly IConfiguration _configuration;
        private readonly ILog _Logger;
        INodeJSService _nodeServices;

        public SchedulerController(CommonDBSettings SqlSettings, NodeConfig nodeConfig, IHostedService service, INodeJSService nodeServices,
                 IConfiguration configuration, ILog log)
        {
            _CommonDBSettings = SqlSettings;
            _nodeConfig = nodeConfig;
            _nodeServices = nodeServices;
            // The cast uses as, so if the registered hosted service is not a
            // SchedulerHostedService this field is null and the add, remove and run calls throw.
            _schedulerHostedService = service as SchedulerHostedService;
            _configuration = configuration;
            _Logger = log;
        }
        [HttpPost]
        public string CreateDatabaseAndTable()
        {
            return DBManagerV2.CreateDatabaseAndTable(_CommonDBSettings.DBPath, _CommonDBSettings.ScheduleTableName, null);
        }


        [HttpPost]
        public ScheduleWrapper AddSchedule([FromBody] ScheduleWrapper Schedule)
        {

            ScheduleWrapper returnSchedule = DBManagerV2.AddSchedule(Schedule);
            // The task is built from the id the store returned rather than from the request body,
            // so it points at the persisted record.
            TaskScheduling taskScheduling = new TaskScheduling(_nodeServices, _nodeConfig, returnSchedule.ScheduleId, _configuration, _Logger, _CommonDBSettings);
            _schedulerHostedService.AddScheduleTask(taskScheduling);
            return returnSchedule;
        }
        [HttpGet]
        public ScheduleWrapper GetSchedule([FromQuery] string ScheduleId)
        {
            return DBManagerV2.GetSchedule(ScheduleId);

        }
        [HttpGet]
        public List<ScheduleWrapper> GetAllScheduels()
        {
            return DBManagerV2.GetAllSchedules();
        }
        [HttpPatch]
        public void UpdateSchedule([FromQuery] string ScheduleId, [FromBody] dynamic schedule)
        {
            // Only the store is written here; the hosted scheduler is not told about the change.
            DBManagerV2.UpdateSchedule(ScheduleId, schedule);
        }
        [HttpDelete]
        public void RemoveSchedule([FromQuery] string ScheduleId)
        {
            // Deletes by the ScheduleId column, then drops the matching task from the hosted
            // service.
            DBManagerV2.RemoveDataFromDB(_CommonDBSettings.ScheduleTableName, "ScheduleId", ScheduleId);
            _schedulerHostedService.RemoveScheduleTask(ScheduleId);
        }

        [HttpPost]
        public ScheduleWrapper AddScheduleAnonymous([FromBody] ScheduleWrapper Schedule)
        {

            ScheduleWrapper returnSchedule = DBManagerV2.AddSchedule(Schedule);
            TaskScheduling taskScheduling = new TaskScheduling(_nodeServices, _nodeConfig, returnSchedule.ScheduleId, _configuration, _Logger, _CommonDBSettings);
            _schedulerHostedService.AddScheduleTask(taskScheduling);
            return returnSchedule;
        }

        [HttpPost]

        [AllowAnonymous]
        public async Task<string> RunSchedule([FromQuery]string key)
        {
            // The run is awaited, so the fixed success text is returned only if the call completes
            // without throwing.
            await _schedulerHostedService.ExecuteOnceAsyncNow(null , key, null);

            return "Scheduler run successfully";
        }


    }
}
