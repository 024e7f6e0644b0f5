/*
 * Contract for a scheduled job that holds a schedule id and runs asynchronously with a dynamic
 * result; RunNow defaults to false.
 */
using Common.Modals;
using System;
using System.Threading.Tasks;

namespace Common.Scheduler
{
    public interface IScheduledTask
    {
        string ScheduleId { get; set; }
        Task<dynamic> ExecuteAsync(string ScheduleId, DateTime NextRunTime, SyncTimeInterval syncTimeInterval, bool RunNow = false);
    }
}
