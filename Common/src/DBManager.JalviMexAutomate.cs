using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Common.Modals;
using Common.Scheduler;
using Jering.Javascript.NodeJS;
using log4net;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Common.Modals.PowerBiSyncModel;

namespace Common
{
    /// <summary>
    /// Schedule infos, history and linked accounts of the JalviMexAutomate libraries, in the tables
    /// named by its DBSettings.
    /// </summary>
    public partial class DBManager
    {
        /// <summary>
        /// Stores the schedule and hands it to the scheduler.
        /// </summary>
        public static Task<ScheduleWrapper> AddScheduleInDB(ScheduleWrapper schedule, SchedulerHostedService scheduler, INodeJSService nodeServices,
            IConfiguration configuration, ILog log)
        {
            AddSchedule(schedule);
            scheduler.AddScheduleTask(new TaskScheduling(nodeServices, _nodeConfig, schedule.ScheduleId, configuration, log, _sqlSettings));
            return Task.FromResult(schedule);
        }

        /// <summary>
        /// Writes the schedule back (done when this returns, as callers don't wait); unless the
        /// library reports a run, the scheduler takes its cron expression afresh.
        /// </summary>
        public static Task<ScheduleWrapper> UpdateScheduleInDB(ScheduleWrapper schedule, SchedulerHostedService scheduler, INodeJSService nodeServices,
            IConfiguration configuration, ILog log, bool fromLib)
        {
            UpdateSchedule(schedule.ScheduleId, schedule);
            if (!fromLib)
            {
                scheduler.AddScheduleTask(new TaskScheduling(nodeServices, _nodeConfig, schedule.ScheduleId, configuration, log, _sqlSettings));
            }
            return Task.FromResult(schedule);
        }

        public static ScheduleWrapper GetScheduleByKey(string key)
        {
            return GetAllSchedules().Find(s => s.Key == key);
        }

        /// <summary>
        /// Every row of the schedule info table, each with its schedule.
        /// </summary>
        public static async Task<List<ScheduleDetails>> GetAllSchedules(SchedulerHostedService scheduler, string tableName)
        {
            await Task.Yield();
            List<ScheduleWrapper> schedules = GetAllSchedules();
            return Query(_sqlSettings.DBPath, "SELECT * FROM " + tableName).Select(r => r.ToObject<ScheduleDetails>())
                .Select(d => { d.Schedule = schedules.Find(s => s.ScheduleId == d.ScheduleId); return d; }).ToList();
        }

        public static List<ScheduleDetails> GetAllScheduleInfos()
        {
            return GetAllSchedules(null, _automateDBSettings.ScheduleInfoTableName).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Inserts the values of the given properties that are columns of the table's layout.
        /// </summary>
        public static void AddDataInTable(string tableName, PropertyInfo[] properties, object data)
        {
            var names = GetColumns(tableName).Select(c => c.ColumnName).ToList();
            var values = properties.Where(p => names.Contains(p.Name) && p.GetValue(data) != null).ToList();
            Execute(_sqlSettings.DBPath, "INSERT INTO " + tableName + " (" + string.Join(",", values.Select(p => p.Name)) + ") VALUES ("
                + string.Join(",", values.Select((p, i) => "@p" + i)) + ")", values.Select(p => p.GetValue(data)).ToArray());
        }

        public static void CreateTables(string tableName, object columns = null, object indexedColumns = null)
        {
            new DBManager(null, null).CreateDatabaseAndTable(_sqlSettings.DBPath, tableName, null);
        }

        public static AccountWrapper GetTokenValue(string userId, string tableName)
        {
            CreateTables(tableName);
            return Query(_sqlSettings.DBPath, "SELECT * FROM " + tableName + " WHERE userId = @p0", userId).FirstOrDefault()?.ToObject<AccountWrapper>();
        }

        /// <summary>
        /// The linked accounts of an account table; the type of each is the table name.
        /// </summary>
        public static List<AccountInfo> GetAccounts(string tableName)
        {
            return Query(_sqlSettings.DBPath, "SELECT * FROM " + tableName).Select(r => JsonConvert.DeserializeObject<DeviceCodeResTokenWrapper>((string)r["value"]))
                .Select(t => new AccountInfo { upn = t.upn, userId = t.userId, isInvalidGrant = t.isInvalidGrant, type = tableName }).ToList();
        }

        /// <summary>
        /// History of a schedule created between two times, newest first.
        /// </summary>
        public static Task<List<HistoryData>> GetHistoryLog(string scheduleId, string from, string to, int limit, int offset)
        {
            return ReadHistory(" AND datetime(createdDateTime) BETWEEN datetime(@p3) AND datetime(@p4)", scheduleId, limit, offset, from, to);
        }

        public static Task<List<HistoryData>> GetHistoryLogWithLimit(string scheduleId, int limit, int offset)
        {
            return ReadHistory("", scheduleId, limit, offset);
        }

        /// <summary>
        /// A limit of 0 reads all.
        /// </summary>
        private static async Task<List<HistoryData>> ReadHistory(string condition, string scheduleId, int limit, int offset, params object[] args)
        {
            await Task.Yield();
            return Query(_sqlSettings.DBPath, "SELECT historyData FROM " + _automateDBSettings.HistoryTableName + " WHERE scheduleId = @p0" + condition
                + " ORDER BY datetime(createdDateTime) DESC LIMIT @p1 OFFSET @p2", new object[] { scheduleId, limit > 0 ? limit : -1, offset }.Concat(args).ToArray())
                .Select(r => JsonConvert.DeserializeObject<HistoryData>((string)r["historyData"])).ToList();
        }
    }
}
