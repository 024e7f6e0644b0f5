/*
 * Polls once a minute for how many schedules are running and starts queued Node function calls
 * while there is room under a configured limit. InitiateTimer starts a timer whose callback,
 * GetScheduleStatus, asks one or two Node libraries for their running schedules and merges the
 * JSON replies. The free slots are the limit minus that count, capped by the queue length. Each
 * slot dequeues one NodeFunctionCallInfo from the static NodeService.NodeQueuedCall queue and
 * starts it.
 */
using Common.Modals;
using Jering.Javascript.NodeJS;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading;

namespace Common.CSharpTimer
{
    public class CSharpTimer
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public readonly NodeConfig _nodeConfig;

        public readonly string _AppName;

        /// <summary>
        /// Only the exact, case-sensitive string "true" turns on the extra status query; null or
        /// any other value skips it.
        /// </summary>
        public readonly string _VelsatoEnabled;

        public readonly INodeJSService _nodeServices;

        /// <summary>
        /// Static, so it is shared by every instance of this class; each InitiateTimer call
        /// replaces the stored timer.
        /// </summary>
        public static System.Threading.Timer stateTimer;
      
        /// <summary>
        /// Upper bound on running schedules; a tick starts queued calls only while the merged
        /// running count is below it.
        /// </summary>
        public readonly int _SchedulesAllowed;

        public CSharpTimer(INodeJSService nodeService ,NodeConfig nodeConfig, string AppName,string W365Enabled, int schedulesAllowed)
        {
            _nodeConfig = nodeConfig;
            _AppName = AppName;
            _VelsatoEnabled = W365Enabled;
            _nodeServices = nodeService;
            _SchedulesAllowed = schedulesAllowed;
        }

        public async void InitiateTimer() {
            AutoResetEvent autoEvent = new AutoResetEvent(false);
            // First tick comes after 1000 ms, then one every 60000 ms; the callback is async void,
            // so the timer does not wait for one tick to finish before firing the next.
            stateTimer = new System.Threading.Timer(new TimerCallback(GetScheduleStatus), autoEvent, 1000, 60000);
        }

        /// <summary>
        /// Method to get the Running schedules and based on that call Node Service. 
        /// </summary>
        /// <param name="stateInfo"></param>
        public async void GetScheduleStatus(Object stateInfo) {
            System.Console.WriteLine("test");
            JObject RunningSchedules = new JObject();

            try
            {
                //Getting Running Schedules in W365.
                if (_VelsatoEnabled != null && _VelsatoEnabled == "true")
                {
                    // LibraryPath is used as a format string filled with the library name and the
                    // entry file, and GetFullPath then resolves the result against the current
                    // directory.
                    string VelsatoLibraryPath = System.IO.Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.powerbiSyncLib, "index.js"));
                    NodeService velsatoNodeCall = new NodeService("GetScheduleStatus", _nodeServices, VelsatoLibraryPath);
                    dynamic W365CallResult = await velsatoNodeCall.DoExecute();
                    // When this branch is skipped, RunningSchedules stays an empty object and only
                    // the Reports count applies.
                    RunningSchedules = JsonConvert.DeserializeObject<JObject>(W365CallResult);
                }

                //Getting Running Schedules in Reports.
                string ReportsLibraryPath = System.IO.Path.GetFullPath(string.Format(_nodeConfig.LibraryPath, Constant.plannerSyncLib, "nodeSync.js"));
                NodeService reportsNodeCall = new NodeService("GetScheduleStatus", _nodeServices, ReportsLibraryPath);
                dynamic ReportsCallResult = await reportsNodeCall.DoExecute();
                JObject ReportScheduleStatus = JsonConvert.DeserializeObject<JObject>(ReportsCallResult);

                // Merge folds the Reports properties into the same object, so a top-level key
                // present in both replies is counted once.
                RunningSchedules.Merge(ReportScheduleStatus);
            }
            catch (Exception ex)
            {
                // A failed status call starts nothing on this tick.
                log.Fatal(ex);
                return;
            }
            log.Info("Running Schedules Count - " + RunningSchedules.Count);
            log.Info("Queued Schedules Count - " + NodeService.NodeQueuedCall.Count);

            if (RunningSchedules.Count < _SchedulesAllowed && NodeService.NodeQueuedCall.Count > 0) {
                // Example: with a limit of 5, 3 running and 4 queued, this gives 2 starts; with
                // only 1 queued, the cap below lowers it to 1.
                int noOfIteration = _SchedulesAllowed - RunningSchedules.Count;

                if (noOfIteration > NodeService.NodeQueuedCall.Count)
                {
                    noOfIteration = NodeService.NodeQueuedCall.Count;
                }

                for(int i = 0; i < noOfIteration; i++)
                {
                    // Taken off under the lock, so an overlapping tick cannot start the same job;
                    // a job whose start throws goes back at the end of the queue.
                    NodeFunctionCallInfo nodeFunctionCallInfo;
                    lock (NodeService.NodeQueuedCall)
                    {
                        if (NodeService.NodeQueuedCall.Count == 0)
                        {
                            break;
                        }
                        nodeFunctionCallInfo = NodeService.NodeQueuedCall.Dequeue();
                    }
                    // A null entry is dropped but still uses up one of this tick's slots.
                    if (nodeFunctionCallInfo != null)
                    {
                        try
                        {
                            NodeService nodeCall = new NodeService(nodeFunctionCallInfo.Command, _nodeServices, nodeFunctionCallInfo.libraryPath, nodeFunctionCallInfo.input);
                            // The full call info is passed in as well as the command, path and
                            // input already given to the constructor.
                            await nodeCall.InitiateNodeFunction(nodeFunctionCallInfo);
                            log.Info("Schedule Triggered " + nodeFunctionCallInfo.input);
                        }
                        catch (Exception ex) {
                            log.Fatal(ex);
                            lock (NodeService.NodeQueuedCall)
                            {
                                NodeService.NodeQueuedCall.Enqueue(nodeFunctionCallInfo);
                            }
                        }
                    }
                }
            } else
            {
                // Reached both when the limit is already met and when the queue is empty.
                log.Info("No other schedule triggered");
            }

        }
    }
}
