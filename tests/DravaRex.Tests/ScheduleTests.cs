/*
 * Drives the scheduler endpoints of a running service over HTTP: schedules are added, patched, run
 * by key, read back and removed, and the tests learn that a run happened by waiting on the stored
 * lastRunStatus. ScheduleTests shares one default service across its tests. QueuedJobTests and
 * FailedStatusCallTests each start their own service through fixtures that pass extra settings to
 * the service. Add and Get wrap the two calls whose JSON replies the tests read by field name.
 */
using Newtonsoft.Json.Linq;

namespace DravaRex.Tests;

public class ScheduleTests : IClassFixture<ServiceFixture>
{
    private readonly ServiceFixture service;

    public ScheduleTests(ServiceFixture service)
    {
        this.service = service;
    }

    /// <summary>
    /// Posts the schedule with the bearer token and parses the reply; callers take scheduleId from
    /// it to address the schedule in later calls.
    /// </summary>
    private async Task<JObject> Add(string token, object schedule)
    {
        return JObject.Parse(await service.Text(HttpMethod.Post, "/Scheduler/AddSchedule", schedule, token));
    }

    private async Task<JObject> Get(string token, string id)
    {
        return JObject.Parse(await service.Text(HttpMethod.Get, "/Scheduler/GetSchedule?ScheduleId=" + id, token: token));
    }

    [Fact]
    public async Task StoredScheduleRunsOnItsUpdatedCronAndStoresItsStatus()
    {
        string token = await service.KeyToken();
        // The first cron expression fires only once a year, so any run seen later must come from
        // the updated expression.
        string id = (string)(await Add(token, new { Schedule = "0 3 1 1 *", ActionName = "sum", Input = "{\"numbers\":[5,6]}", Key = "every-minute", Type = "NodeScript" }))["scheduleId"];
        // Waiting six seconds before the patch means the test covers a schedule that is already
        // stored, not only the creation path.
        await Task.Delay(6000);
        // Only Schedule is patched, switching the job to every minute.
        await service.Send(HttpMethod.Patch, "/Scheduler/UpdateSchedule?ScheduleId=" + id, new { Schedule = "* * * * *" }, token);
        // Polls for up to about 100 seconds and stops as soon as lastRunStatus is set; the
        // expected status is the sum of 5 and 6.
        for (int i = 0; i < 100 && (string)(await Get(token, id))["lastRunStatus"] == null; i++)
        {
            await Task.Delay(1000);
        }
        Assert.Equal("{\"sum\":11}", (string)(await Get(token, id))["lastRunStatus"]);
    }

    [Fact]
    public async Task SchedulesAreUpdatedRunAtOnceAndRemoved()
    {
        string token = await service.KeyToken();
        string id = (string)(await Add(token, new { Schedule = "0 0 1 1 *", ActionName = "LogonAudit_GetLogonSummary", Input = "{\"from\":\"2026-12-02T00:00:00Z\"}", Key = "logons", Type = "powerShell" }))["scheduleId"];
        // Only Input is patched, so the cron read back below must still be the one given at
        // creation.
        await service.Send(HttpMethod.Patch, "/Scheduler/UpdateSchedule?ScheduleId=" + id, new { Input = "{\"from\":\"2026-12-10T00:00:00Z\"}" }, token);
        // RunSchedule is called by key and without a token, and here the run has already finished
        // when it answers, as the status read next shows.
        Assert.Equal("Scheduler run successfully", await service.Text(HttpMethod.Post, "/Scheduler/RunSchedule?key=logons"));
        var schedule = await Get(token, id);
        Assert.Equal("{\"cleo\":{\"success\":0,\"failure\":1}}", (string)schedule["lastRunStatus"]);
        Assert.Equal("0 0 1 1 *", (string)schedule["schedule"]);
        Assert.Contains(id, await service.Text(HttpMethod.Get, "/Scheduler/GetAllScheduels", token: token));

        await service.Send(HttpMethod.Delete, "/Scheduler/RemoveSchedule?ScheduleId=" + id, token: token);
        Assert.DoesNotContain(id, await service.Text(HttpMethod.Get, "/Scheduler/GetAllScheduels", token: token));
    }
}

public class QueueFixture : ServiceFixture
{
    /// <summary>
    /// Allows one scheduled job at a time, which QueuedJobTests relies on.
    /// </summary>
    public QueueFixture() : base("JalviMexAutomate", "--JalviMexAutomate:SchdeuleAllowed=1") { }
}

public class QueuedJobTests : IClassFixture<QueueFixture>
{
    private readonly QueueFixture service;

    public QueuedJobTests(QueueFixture service)
    {
        this.service = service;
    }

    [Fact]
    public async Task QueuedCallsStartOnTheTimerWhileFewerThanAllowedRun()
    {
        string token = await service.KeyToken();
        foreach (var job in new[] { "job1", "job2" })
        {
            // Each job asks the script to run for 120 seconds, so the first job is still running
            // when the status is read.
            var input = "{\"scheduleId\":\"" + job + "\",\"seconds\":120}";
            await service.Send(HttpMethod.Post, "/Scheduler/AddSchedule", new { Schedule = "0 0 1 1 *", ActionName = "syncPlanner", LibraryKey = "PlannerSync", IndexFileName = "nodeSync.js", Input = input, Key = job, Type = "NodeScript" }, token);
            await service.Send(HttpMethod.Post, "/Scheduler/RunSchedule?key=" + job);
        }
        // With this fixture's setting, RunSchedule only marks both schedules Queued, and starting
        // them is left to the service's timer.
        Assert.All(JArray.Parse(await service.Text(HttpMethod.Get, "/Scheduler/GetAllScheduels", token: token)), s => Assert.Equal("Queued", (string)s["lastRunStatus"]));

        var status = new { actionName = "GetScheduleStatus", input = "", libKey = "PlannerSync", indexFileName = "nodeSync.js" };
        JObject running = new JObject();
        for (int i = 0; i < 100 && running.Count == 0; i++)
        {
            await Task.Delay(1000);
            // The reply may be a JSON string holding the object. Parsing it, taking ToString
            // (which gives a string token's bare text) and parsing again yields the object in
            // either case. The loop waits until some job is reported running.
            running = JObject.Parse(JToken.Parse(await service.Text(HttpMethod.Post, "/Commands/ExecuteAnonymous", status)).ToString());
        }
        // With one job allowed, only the first queued job may be running while the second one
        // waits.
        Assert.Equal(new[] { "job1" }, running.Properties().Select(p => p.Name));
    }
}

public class MissingLibraryFixture : ServiceFixture
{
    /// <summary>
    /// The library path points into an empty temporary folder, so the script that the timer's
    /// status call needs cannot be found.
    /// </summary>
    public MissingLibraryFixture() : base("JalviMexAutomate", "--CommonProps:NodeConfig:LibraryPath=" + Directory.CreateTempSubdirectory().FullName + "/{0}/{1}") { }
}

public class FailedStatusCallTests : IClassFixture<MissingLibraryFixture>
{
    private readonly MissingLibraryFixture service;

    public FailedStatusCallTests(MissingLibraryFixture service)
    {
        this.service = service;
    }

    [Fact]
    public async Task ServiceKeepsRunningWhenTheTimersStatusCallFails()
    {
        // Five seconds gives the timer time to make its failing call before the service is checked
        // for an answer.
        await Task.Delay(5000);
        Assert.Equal(System.Net.HttpStatusCode.OK, (await service.Send(HttpMethod.Get, "/Grid")).StatusCode);
    }
}
