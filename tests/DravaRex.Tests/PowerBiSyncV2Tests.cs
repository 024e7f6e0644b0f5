using System.Net;
using Newtonsoft.Json.Linq;

namespace DravaRex.Tests;

public class AutomateFixture : ServiceFixture
{
    /// <summary>
    /// The env:TZ entry is passed to ServiceFixture together with the other settings; AccountTests
    /// relies on this zone when checking a stored expiry.
    /// </summary>
    public AutomateFixture() : base("JalviMexAutomate", StandInServer.Settings("--JalviMexAutomate:ServiceHost=http://127.0.0.1:{port}", "--JalviMexAutomate:IsAdmin=true", "env:TZ=Asia/Kolkata")) { }

    /// <summary>
    /// isCreate=true creates the schedule and false updates the one with the same ScheduleId. Every
    /// schedule gets the Velsato - OneDrive Sync job type, the folder /Reports and the runSchedule
    /// action of PowerBiSyncLib; source and target accounts default to null.
    /// </summary>
    public Task<string> CreateSchedule(string id, string name, string cron, bool isCreate = true, string source = null, string target = null) =>
        Text(HttpMethod.Post, $"/PowerBiSyncV2/CreateOrUpdateSchedule?isCreate={isCreate}", new
        {
            settings = new { ScheduleId = id, ScheduleName = name, ScheduleTime = cron, JobType = "Velsato - OneDrive Sync", SourceAccountId = source, TargetAccountId = target, Folder = "/Reports" },
            ActionName = "runSchedule", libName = "PowerBiSyncLib", indexFileName = "index.js"
        });

    public async Task<JObject> Setting(string id) => JObject.Parse(await Text(HttpMethod.Get, "/PowerBiSyncV2/GetSetting?scheduleId=" + id));
}

public class PowerBiSyncV2Tests : IClassFixture<AutomateFixture>
{
    private readonly AutomateFixture service;

    public PowerBiSyncV2Tests(AutomateFixture service)
    {
        this.service = service;
    }

    [Fact]
    public async Task ScheduleIsCreatedUpdatedListedRunResetAndDeleted()
    {
        Assert.Equal("s1", (string)JObject.Parse(await service.CreateSchedule("s1", "Nightly", "0 2 * * *"))["scheduleId"]);
        // Creating a second schedule with the same id and name is refused with text containing Job
        // name already exist.
        Assert.Contains("Job name already exist", await service.CreateSchedule("s1", "Nightly", "0 2 * * *"));
        // The update changes only the cron string, from 2 to 3 o'clock.
        await service.CreateSchedule("s1", "Nightly", "0 3 * * *", isCreate: false);
        var setting = await service.Setting("s1");
        Assert.Equal("0 3 * * *", (string)setting["schedule"]["schedule"]);
        // value is a JSON string and holds the settings as sent, so Folder is still /Reports.
        Assert.Equal("/Reports", (string)JObject.Parse((string)setting["value"])["Folder"]);
        Assert.Contains(JArray.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetAllSettings")), s => (string)s["scheduleId"] == "s1");

        // RunNow answers Queued and writes that status both to the schedule's lastRunStatus and to
        // the Status inside value.
        Assert.Equal("Queued", await service.Text(HttpMethod.Post, "/PowerBiSyncV2/RunNow?scheduleId=s1"));
        setting = await service.Setting("s1");
        Assert.Equal("Queued", (string)setting["schedule"]["lastRunStatus"]);
        Assert.Equal("Queued", (string)JObject.Parse((string)setting["value"])["Status"]);
        Assert.Equal("Reset", (string)JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/ResetSchedule?ScheduleId=s1"))["status"]);

        // Deleting answers Success and removes the schedule from GetAllSettings.
        Assert.Equal("Success", await service.Text(HttpMethod.Delete, "/PowerBiSyncV2/DeleteSchedule?ScheduleId=s1"));
        Assert.DoesNotContain(JArray.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetAllSettings")), s => (string)s["scheduleId"] == "s1");
    }

    [Fact]
    public async Task LibraryRunShowsProgressThenReportsHistoryAndStatus()
    {
        await service.CreateSchedule("s2", "Weekly", "0 4 * * 1");
        Assert.True((bool)JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/TestApi?scheduleId=s2"))["reachable"]);
        // Runs the library action directly with the schedule id as input; the call returns while
        // the run is still going.
        await service.Text(HttpMethod.Post, "/PowerBiSyncV2/ExecuteLibFunction", new { actionName = "runSchedule", input = "s2", libKey = "PowerBiSyncLib" });

        var status = JArray.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetScheduleStatus"));
        Assert.Contains(status, s => (string)s["scheduleId"] == "s2");
        // Right after the call the progress must still show running, before the wait for
        // completion below.
        Assert.True((bool)JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetProgressMessage?scheduleId=s2"))["running"]);
        // The library marks its progress Completed only after the service has stored the run's status.
        for (int i = 0; i < 50 && (string)JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetProgressMessage?scheduleId=s2"))["progressMsg"] != "Completed"; i++)
        {
            // At most 50 polls of 200 ms, about ten seconds, before the assertion below fails.
            await Task.Delay(200);
        }
        Assert.Equal("Completed", (string)JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetProgressMessage?scheduleId=s2"))["progressMsg"]);
        Assert.Equal("Completed", (string)(await service.Setting("s2"))["schedule"]["lastRunStatus"]);
        // One run leaves exactly one history entry, with the status Completed.
        var history = JArray.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetHistoryByLimit?ScheduleId=s2&limit=5&offset=0"));
        Assert.Equal("Completed", (string)Assert.Single(history)["status"]);
    }

    [Fact]
    public async Task HistoryIsReadBackByDateRangeAndByLimit()
    {
        foreach (var day in new[] { 1, 2, 3 })
        {
            // Three entries for 1 to 3 January at 10:00 UTC, each with items equal to its day.
            var added = await service.Send(HttpMethod.Post, "/PowerBiSyncV2/AddHistory", new { ScheduleId = "h1", CreatedDateTime = $"2024-01-0{day}T10:00:00.000Z", items = day });
            Assert.Equal(HttpStatusCode.OK, added.StatusCode);
        }
        // The range from 2 January 09:00 to 3 January 11:00 excludes day 1, and entries come back
        // newest first, so the items read 3 then 2.
        var range = JArray.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetHistory?ScheduleId=h1&fromUtc=2024-01-02T09:00:00Z&toUtc=2024-01-03T11:00:00Z&limit=10&offset=0"));
        Assert.Equal(new[] { 3, 2 }, range.Select(h => (int)h["items"]));
        // Newest first gives 3, 2, 1; offset 1 skips 3 and limit 2 leaves 2 and 1.
        var page = JArray.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetHistoryByLimit?ScheduleId=h1&limit=2&offset=1"));
        Assert.Equal(new[] { 2, 1 }, page.Select(h => (int)h["items"]));
    }

    [Fact]
    public async Task LibraryFunctionRunsOnlyInsideTheLibraryFolder()
    {
        // With no libKey or file name given, the service still finds the sum action, and 2 plus 3
        // gives 5.
        var answer = JObject.Parse(await service.Text(HttpMethod.Post, "/PowerBiSyncV2/ExecuteLibFunction", new { actionName = "sum", input = "{\"numbers\":[2,3]}" }));
        Assert.Equal(5, (int)answer["sum"]);
        // A libKey of .. and a file name of ../README.md would leave the library folder; the
        // service answers 400.
        var outside = await service.Send(HttpMethod.Post, "/PowerBiSyncV2/ExecuteLibFunction", new { actionName = "x", input = "1", libKey = "..", indexFileName = "../README.md" });
        Assert.Equal(HttpStatusCode.BadRequest, outside.StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await service.Send(HttpMethod.Post, "/PowerBiSyncV2/SetLogLevel?level=Error")).StatusCode);
    }

    [Fact]
    public async Task YammerTestApiPairsSavedNetworksWithTheTenant()
    {
        // Two saved Yammer entries: id 2 with token yt2 and id 9 with no token.
        string config = new JObject { ["Main_Heading"] = "Contoso", ["config"] = JObject.Parse("{\"WUNDER_SYNC\":{\"YAMMER\":[{\"id\":2,\"token\":\"yt2\"},{\"id\":9}]}}") }.ToString();
        // The config is stored through the PlannerSync library's saveConfigToRemote action before
        // the test API reads it.
        await service.Text(HttpMethod.Post, "/PowerBiSyncV2/ExecuteLibFunction", new { actionName = "saveConfigToRemote", input = config, libKey = "PlannerSync", indexFileName = "index.js" });
        // A GET with a body: the heading Contoso selects the saved config.
        var answer = JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetyammerTokensTestApi", new { input = new { Main_Heading = "Contoso" } }));
        // A single network comes back, named partners and carrying the saved token yt2, so the
        // entry with id 9 is expected to be dropped.
        Assert.Equal("partners", (string)Assert.Single(answer["networks"])["name"]);
        Assert.Equal("yt2", (string)answer["networks"][0]["token"]);
        Assert.False(string.IsNullOrEmpty((string)answer["currentNetwork"]));
    }
}
