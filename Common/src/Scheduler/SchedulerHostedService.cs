/*
 * Keeps one task per schedule id, loaded from the store at construction and changed by
 * AddScheduleTask and RemoveScheduleTask; the hosted loop wakes every five seconds to start due
 * tasks. A due task runs on the thread pool unawaited, so a slow run holds back no others, and its
 * fault surfaces only through UnobservedTaskException.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Modals;
using Jering.Javascript.NodeJS;
using log4net;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using NCrontab;

namespace Common.Scheduler
{
    /// <summary>
    /// Runs each stored schedule on its cron expression (read from the store on every tick, so
    /// an updated expression applies at once) through its scheduled task.
    /// </summary>
    public class SchedulerHostedService : HostedService
    {
        public event EventHandler<UnobservedTaskExceptionEventArgs> UnobservedTaskException;

        private readonly ConcurrentDictionary<string, IScheduledTask> _tasks = new ConcurrentDictionary<string, IScheduledTask>();
        /// <summary>
        /// Holds, per schedule id, the expression the cached next time was computed from, so a
        /// changed expression is noticed and the time recomputed.
        /// </summary>
        private readonly ConcurrentDictionary<string, (string Expression, DateTime Next)> _nextRuns = new ConcurrentDictionary<string, (string Expression, DateTime Next)>();
        private readonly Func<string, IScheduledTask> _createTask;

        public SchedulerHostedService(Func<string, IScheduledTask> createTask)
        {
            _createTask = createTask;
            foreach (var schedule in DBManagerV2.GetAllSchedules())
            {
                AddScheduleTask(createTask(schedule.ScheduleId));
            }
        }

        public void AddScheduleTask(IScheduledTask task)
        {
            _tasks[task.ScheduleId] = task;
            // Dropping the cached time makes the next tick compute it afresh, so a replaced task
            // never fires on the old task's plan.
            _nextRuns.TryRemove(task.ScheduleId, out _);
        }

        public void RemoveScheduleTask(string scheduleId)
        {
            _tasks.TryRemove(scheduleId, out _);
            _nextRuns.TryRemove(scheduleId, out _);
        }

        /// <summary>
        /// Runs at once the stored schedule with this key (and action name, when one is given).
        /// </summary>
        public async Task<object> ExecuteOnceAsyncNow(string actionName, string key, SyncTimeInterval syncTimeInterval)
        {
            // First throws when no stored schedule matches, so an unknown key ends in an exception
            // rather than null; a null actionName matches any action.
            var schedule = DBManagerV2.GetAllSchedules().First(s => s.Key == key && (actionName == null || s.ActionName == actionName));
            var task = _tasks.GetOrAdd(schedule.ScheduleId, _createTask);
            return await task.ExecuteAsync(schedule.ScheduleId, DateTime.UtcNow, syncTimeInterval, true);
        }

        protected override async Task ExecuteAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                var now = DateTime.UtcNow;
                foreach (var task in _tasks.Values.ToList())
                {
                    var schedule = DBManagerV2.GetSchedule(task.ScheduleId);
                    // A missing schedule or an expression that does not parse skips the task for
                    // this tick only; it stays held and is tried again.
                    var cron = schedule == null ? null : CrontabSchedule.TryParse(schedule.Schedule);
                    if (cron == null)
                    {
                        continue;
                    }
                    if (!_nextRuns.TryGetValue(task.ScheduleId, out var next) || next.Expression != schedule.Schedule)
                    {
                        next = _nextRuns[task.ScheduleId] = (schedule.Schedule, cron.GetNextOccurrence(now));
                    }
                    var nextRun = next.Next;
                    if (nextRun <= now)
                    {
                        // The next time moves on before the run starts, so the same due time is
                        // not started twice; the task still receives the planned time captured in
                        // nextRun, not the tick time.
                        _nextRuns[task.ScheduleId] = (schedule.Schedule, cron.GetNextOccurrence(now));
                        _ = Task.Run(() => task.ExecuteAsync(task.ScheduleId, nextRun, null)).ContinueWith(
                            t => UnobservedTaskException?.Invoke(this, new UnobservedTaskExceptionEventArgs(t.Exception)), TaskContinuationOptions.OnlyOnFaulted);
                    }
                }
                // The continuation swallows the cancellation of the delay, so stopping ends the
                // loop at the while check instead of throwing.
                await Task.Delay(TimeSpan.FromSeconds(5), cancellationToken).ContinueWith(t => { });
            }
        }
    }

    public static class SchedulerExtensions
    {
        public static IServiceCollection AddScheduler(this IServiceCollection services, EventHandler<UnobservedTaskExceptionEventArgs> unobservedTaskExceptionHandler,
            CommonDBSettings sqlSettings, NodeConfig nodeConfig, IConfiguration configuration, ILog log)
        {
            return services.AddSingleton<IHostedService, SchedulerHostedService>(serviceProvider =>
            {
                var nodeServices = serviceProvider.GetRequiredService<INodeJSService>();
                var instance = new SchedulerHostedService(id => new TaskScheduling(nodeServices, nodeConfig, id, configuration, log, sqlSettings));
                instance.UnobservedTaskException += unobservedTaskExceptionHandler;
                return instance;
            });
        }
    }
}
