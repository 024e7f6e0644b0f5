using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Common.Modals
{
    /// <summary>
    /// Models of the schedule, history and account actions of the script libraries.
    /// </summary>
    public class PowerBiSyncModel
    {
        /// <summary>
        /// Settings of one schedule; fields not named here are carried through.
        /// </summary>
        public class BackupSettingsWrapper
        {
            public string ScheduleId { get; set; }
            public string ScheduleName { get; set; }
            public string ScheduleTime { get; set; }
            public string LastRunStatus { get; set; }
            public string JobType { get; set; }
            public string SourceAccountId { get; set; }
            public string TargetAccountId { get; set; }
            public string Status { get; set; }
            [JsonExtensionData]
            public IDictionary<string, JToken> Fields { get; set; }
        }

        public class ScheduleData
        {
            public BackupSettingsWrapper settings { get; set; }
            public string ActionName { get; set; }
            public string libName { get; set; }
            public string indexFileName { get; set; }
        }

        public class ScheduleInfo
        {
            public string ScheduleId { get; set; }
            public string value { get; set; }
            public ScheduleWrapper Schedule { get; set; }
        }

        /// <summary>
        /// A schedule info row with its schedule.
        /// </summary>
        public class ScheduleDetails : ScheduleInfo
        {
        }

        public class AppTokens : TokenInfo
        {
            public string OneDriveApiToken { get; set; }
        }

        /// <summary>
        /// One history entry posted by a library; fields not named here are carried through.
        /// </summary>
        public class HistoryData
        {
            public string ScheduleId { get; set; }
            public string CreatedDateTime { get; set; }
            [JsonExtensionData]
            public IDictionary<string, JToken> Fields { get; set; }
        }
    }
}
