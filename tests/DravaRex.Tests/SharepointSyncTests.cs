/*
 * Exercises the SharepointSync app end to end: tokens, run-status keys, queue messages, stored
 * subscription records, a JSON subscription store, list and task-folder webhooks, and invite mail.
 * The fixture points every identity, Graph, Outlook and mail setting at StandInServer.Url and
 * passes its settings through AzureStandIns.Settings and StandInServer.Settings. It then creates
 * the database and container before any test runs. Tokens come from StandInServer. Test data is
 * read back through the service, through AzureStandIns queues and containers, or from the JSON
 * store file. All tests share one service, so each test uses its own keys and ids.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using Newtonsoft.Json.Linq;

namespace DravaRex.Tests;

public class SharepointSyncFixture : ServiceFixture
{
    public const string ClientId = "5a1f0c3e-7d2b-4c6e-9a41-0b8d2e6f1a04", VelsatoApp = "5a1f0c3e-7d2b-4c6e-9a41-0b8d2e6f1a05";
    /// <summary>
    /// One JSON store per test run, shared by every test in the class.
    /// </summary>
    public static readonly string JsonStore = NewJsonStore();
    public readonly string Site = StandInServer.Url + "/sites/team", Outlook = StandInServer.Url + "/outlook/api/v2.0";

    /// <summary>
    /// The notification URLs keep {port}, which the base constructor replaces with the service's
    /// port, so webhook callbacks come back to this service.
    /// </summary>
    public SharepointSyncFixture() : base("SharepointSync", StandInServer.Settings(AzureStandIns.Settings(
        $"--SharepointSync:Authority={StandInServer.Url}/common", $"--SharepointSync:GraphHost={StandInServer.Url}", "--SharepointSync:RequireHttpsMetadata=false",
        $"--SharepointSync:MetadataAddress={StandInServer.Url}/common/v2.0/.well-known/openid-configuration", $"--SharepointSync:OutlookUrl={StandInServer.Url}/outlook/api/v2.0",
        $"--SharepointSync:MailServiceSettings:Host={StandInServer.Url}", $"--SharepointSync:ConfigPath:SubscriptionInfoPath={JsonStore}",
        "--SharepointSync:notificationUrlForList=http://127.0.0.1:{port}/SharepointSync/Notification",
        "--SharepointSync:notificationUrlForTodo=http://127.0.0.1:{port}/SharepointSync/NotificationFromOutlook")))
    {
        // Constructors cannot await, so the call blocks; a failure here stops the fixture before
        // any test runs.
        Send(HttpMethod.Post, "/SharepointSync/CreateDatabaseAndContainer").Result.EnsureSuccessStatusCode();
    }

    private static string NewJsonStore()
    {
        string path = Path.Combine(Directory.CreateTempSubdirectory("spsync").FullName, "SubscriptionInfo.json");
        // The store starts as an empty JSON object.
        File.WriteAllText(path, "{}");
        return path;
    }

    public string Endpoint(string action) => Client.BaseAddress + "SharepointSync/" + action;

    /// <summary>
    /// The scope is always prefixed with ClientId, so a token requested for another client id still
    /// names this app's scope.
    /// </summary>
    public Task<string> Token(string upn, string clientId = ClientId, string scope = "access_as_user") => StandInServer.UserToken(clientId, upn, $"{ClientId}/{scope}");

    /// <summary>
    /// Parses the reply as any JSON token, object or array, so callers can index or enumerate it.
    /// </summary>
    public async Task<JToken> Json(HttpMethod method, string action, object body = null, string token = null) =>
        JToken.Parse(await Text(method, "/SharepointSync/" + action, body, token));

    /// <summary>
    /// The user's app tokens, after saving the user's refresh token.
    /// </summary>
    public async Task<JToken> AppTokens(string upn)
    {
        // SaveRefreshToken must succeed before GetAppToken is asked, for the same user and with
        // the same bearer token.
        string token = await Token(upn);
        (await Send(HttpMethod.Post, "/SharepointSync/SaveRefreshToken", new { }, token)).EnsureSuccessStatusCode();
        return await Json(HttpMethod.Post, "GetAppToken", new { upn }, token);
    }
}

public class SharepointSyncTests : IClassFixture<SharepointSyncFixture>
{
    private static readonly HttpMethod Get = HttpMethod.Get, Post = HttpMethod.Post, Patch = HttpMethod.Patch, Delete = HttpMethod.Delete;
    private readonly SharepointSyncFixture service;

    public SharepointSyncTests(SharepointSyncFixture service)
    {
        this.service = service;
    }

    /// <summary>
    /// Reads the single audience of a JWT without validating it; Single throws if there is none or
    /// more than one.
    /// </summary>
    private static string Audience(JToken token) => new JwtSecurityToken((string)token).Audiences.Single();

    [Fact]
    public async Task SavedRefreshTokenGivesAppTokensForTheUser()
    {
        var tokens = await service.AppTokens("Ana@contoso.com");
        // The app tokens carry the tenant's root site and a token for it, plus an Outlook token
        // whose audience is StandInServer.Url.
        Assert.Equal("https://contoso.sharepoint.com", (string)tokens["rootSiteName"]);
        Assert.Equal("https://contoso.sharepoint.com", Audience(tokens["spRestToken"]));
        Assert.Equal(StandInServer.Url, Audience(tokens["outlookToken"]));

        var refresh = (string)(await StandInServer.Tokens(SharepointSyncFixture.ClientId, "ben@fabrikam.com"))["refresh_token"];
        // Writes the second user's record straight into the Users container with a fresh refresh
        // token, skipping SaveRefreshToken. The test endpoint must therefore find stored tokens by
        // user name, and the query's different letter case must still match.
        await AzureStandIns.Cosmos("Users").UpsertItemAsync(new { id = "u-ben", UserName = "ben@fabrikam.com", RefreshToken = refresh });
        string bens = await service.Token("ben@fabrikam.com");
        Assert.Equal("https://fabrikam.sharepoint.com", (string)(await service.Json(Get, "test?userId=Ben@fabrikam.com", token: bens))["rootSiteName"]);
    }

    [Fact]
    public async Task AppTokensAreGivenOnlyToTheSignedInUser()
    {
        await service.AppTokens("ana@contoso.com");
        string bens = await service.Token("ben@fabrikam.com");
        // Without a token, or with another user's token, both GetAppToken and test answer 401,
        // even though the first user has a saved refresh token.
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.Send(Post, "/SharepointSync/GetAppToken", new { upn = "ana@contoso.com" })).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.Send(Post, "/SharepointSync/GetAppToken", new { upn = "ana@contoso.com" }, bens)).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.Send(Get, "/SharepointSync/test?userId=ana@contoso.com")).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.Send(Get, "/SharepointSync/test?userId=ana@contoso.com", token: bens)).StatusCode);
    }

    [Fact]
    public async Task TokenOfAnotherAppIsRefusedOnBehalfOfTheUser()
    {
        // A token issued to another client is refused when the service exchanges it, and the error
        // text reaches the caller with a 500.
        var answer = await service.Send(Post, "/SharepointSync/SaveRefreshToken", new { }, await StandInServer.UserToken("another-client", "ana@contoso.com"));
        Assert.Equal(HttpStatusCode.InternalServerError, answer.StatusCode);
        Assert.Contains("invalid_grant", await answer.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task RunKeyIsCreatedCheckedUpdatedAndDeleted()
    {
        await service.Send(Post, "/SharepointSync/CreateRunStatus", new { Key = "k1", Type = "checkout", Status = "Completed" });
        Assert.Equal("Completed", (string)(await service.Json(Get, "GetRunStatusforKey?key=k1"))["status"]);
        // CheckRunStatusForlist answers true for a completed key and sets it to Running, so the
        // very next check answers false.
        Assert.Equal("true", await service.Text(Get, "/SharepointSync/CheckRunStatusForlist?key=k1"));
        Assert.Equal("false", await service.Text(Get, "/SharepointSync/CheckRunStatusForlist?key=k1"));
        Assert.Equal("Running", (string)(await service.Json(Get, "GetRunStatusforKey?key=k1"))["status"]);
        await service.Send(Patch, "/SharepointSync/UpdateRunStatus", new { Key = "k1", Status = "Completed" });
        // After the status is patched back to Completed, the user check answers true.
        Assert.Equal("true", await service.Text(Get, "/SharepointSync/CheckRunStatusForuser?key=k1"));
        await service.Send(Delete, "/SharepointSync/DeleteRunStatus?key=k1");
        // A deleted key answers 204 with no body.
        Assert.Equal(HttpStatusCode.NoContent, (await service.Send(Get, "/SharepointSync/GetRunStatusforKey?key=k1")).StatusCode);
    }

    [Fact]
    public async Task QueueTriggersPutTheirMessagesOnTheirQueues()
    {
        await service.Send(Post, "/SharepointSync/AddMessageToQueue?message=hello&Queue=jobs");
        Assert.Contains("hello", await AzureStandIns.Queue("jobs"));
        // One subscription expires within an hour and one in 30 days, so only the first is due for
        // renewal.
        string soon = DateTime.UtcNow.AddHours(1).ToString("o"), later = DateTime.UtcNow.AddDays(30).ToString("o");
        foreach (var (list, expiry) in new[] { ("q1", soon), ("q2", later) })
        {
            await service.Send(Post, "/SharepointSync/AddSpSubscription", new { ListId = list, SubscriptionId = "sub-" + list, SubscriptionExpirationDateTime = expiry,
                lastCheckOutTime = "2026-01-01T00:00:00Z", Users = new[] { new { UserId = "cara@contoso.com" } } });
        }
        await service.Send(Post, "/SharepointSync/AddToDoSubscription", new { TaskFolderId = "qf", UserName = "cara@contoso.com", SubscriptionId = "sub-qf",
            SubscriptionExpirationDateTime = soon, lastCheckInTime = "2026-01-01T00:00:00Z", ToDoNotifiedTime = "2026-01-02T00:00:00Z" });

        // Two check-outs are sent, yet exactly one message per list is expected. The user id is
        // matched regardless of case and is reported in lower case.
        await service.Send(Post, "/SharepointSync/CheckOutFromClient?UserId=Cara@contoso.com");
        await service.Send(Post, "/SharepointSync/CheckOutFromClient?UserId=Cara@contoso.com");
        var checkouts = (await AzureStandIns.Queue("checkout")).Select(JObject.Parse).Where(m => (string)m["triggeredFrom"] == "cara@contoso.com").ToList();
        Assert.Equal(new[] { "q1", "q2" }, checkouts.Select(m => (string)m["listId"]).Order());
        // Each message's syncTime is the lastCheckOutTime stored with the subscription.
        Assert.All(checkouts, m => Assert.Equal(new DateTime(2026, 1, 1), (DateTime)m["syncTime"]));

        await service.Send(Post, "/SharepointSync/CheckInFromClient?UserId=Cara@contoso.com");
        Assert.Contains("cara@contoso.com", await AzureStandIns.Queue("checkin"));
        await service.Send(Post, "/SharepointSync/RenewSubscriptionFromClient?UserId=Cara@contoso.com");
        var renewals = await AzureStandIns.Queue("renewal");
        // Renewal messages go out for the list and task-folder subscriptions that expire within
        // the hour, but not for the one due in 30 days.
        Assert.Contains("sub-q1", renewals);
        Assert.Contains("sub-qf", renewals);
        Assert.DoesNotContain("sub-q2", renewals);
    }

    [Fact]
    public async Task JsonStoreActionsWriteAndReadTheFile()
    {
        await service.Send(Patch, "/SharepointSync/AddSubscriptionInJson?Id=j1", new { SiteUrl = "https://contoso.sharepoint.com/sites/a", SpNotifiedTime = "t1", ToDoNotifiedTime = "t2" });
        Assert.Equal("t1", (string)(await service.Json(Get, "GetSubscriptionInfoFromJson?Id=j1"))["SpNotifiedTime"]);
        await service.Send(Patch, "/SharepointSync/SetNullInNotifiedTime?Id=j1&from=Sp");
        var entry = JObject.Parse(File.ReadAllText(SharepointSyncFixture.JsonStore))["j1"];
        Assert.Equal(JTokenType.Null, entry["SpNotifiedTime"].Type);
        Assert.Equal("t2", (string)entry["ToDoNotifiedTime"]);
        await service.Send(Delete, "/SharepointSync/DeleteSubscriptionFromJson?listId=j1");
        Assert.Null((await service.Json(Get, "GetAllSubscriptionInfoFromJson"))["j1"]);
    }

    [Fact]
    public async Task ToDoRecordsAreAddedReadUpdatedAndDeleted()
    {
        await service.Send(Post, "/SharepointSync/AddToDoSubscription", new { TaskFolderId = "r1", UserName = "dan@contoso.com", SubscriptionId = "rs1", ToDoNotifiedTime = "t1" });
        Assert.Equal("r1", (string)(await service.Json(Get, "GetTodoSubscriptionBySubId?subscriptionId=rs1"))["id"]);
        // Lookup by user matches regardless of case.
        Assert.Equal("rs1", (string)(await service.Json(Get, "GetToDoSubscriptionbyUserId?userId=DAN@contoso.com"))["subscriptionId"]);
        await service.Send(Patch, "/SharepointSync/SetnullToDoNotifiedTime?taskFolderId=r1");
        var record = await service.Json(Get, "GetToDoSubscription?taskFolderId=r1");
        Assert.Equal(JTokenType.Null, record["toDoNotifiedTime"].Type);
        record["lastCheckInTime"] = "t2";
        // The record is edited after it is read back and sent as a raw JSON string, which Send
        // passes on unchanged.
        await service.Send(Patch, "/SharepointSync/UpdateToDoSubscription", record.ToString());
        Assert.Contains(await service.Json(Get, "GetAllTodoSubscription"), r => (string)r["lastCheckInTime"] == "t2");
        await service.Send(Delete, "/SharepointSync/DeleteToDoSubscriptionInfo?taskFolderId=r1");
        // A deleted record answers 204.
        Assert.Equal(HttpStatusCode.NoContent, (await service.Send(Get, "/SharepointSync/GetToDoSubscription?taskFolderId=r1")).StatusCode);
    }

    [Fact]
    public async Task SpRecordsAreFoundByMappingTenantOwnerUserAndInvitation()
    {
        await service.Send(Post, "/SharepointSync/AddSpSubscription", new { ListId = "r2", SubscriptionId = "rs2", Mapping = "board-r", TenantId = "tenant-r", SubscriptionOwner = "dan@contoso.com",
            SpNotifiedTime = "t1", Users = new[] { new { UserId = "dan@contoso.com" } }, InvitationSent = new[] { new { From = "dan@contoso.com", To = "eve@contoso.com" } } });
        // Each of the six lookups (by mapping, tenant, owner, user, subscribed user and invitee)
        // must return only this record. Some user queries use another letter case.
        foreach (var query in new[] { "GetAllSpConfig?mappingKey=board-r", "GetAllSpConfigByTenantId?tenantId=tenant-r", "GetAllSpConfigBySubOwner?subscriptionOwner=DAN@contoso.com",
                     "GetAllSpConfigByUser?user=dan@contoso.com", "GetAllSpSubscriptionforUser?UserId=Dan@contoso.com", "GetInvitedListsForUser?user=eve@contoso.com" })
        {
            Assert.Equal("r2", (string)Assert.Single(await service.Json(Get, query))["listId"]);
        }
        // Invited lists are found by the invitation's recipient, not by its sender.
        Assert.Empty(await service.Json(Get, "GetInvitedListsForUser?user=dan@contoso.com"));
        await service.Send(Patch, "/SharepointSync/SetnullSpNotifiedTime?listId=r2");
        Assert.Equal(JTokenType.Null, (await service.Json(Get, "GetSpSubscriptionBySubId?subscriptionId=rs2"))["spNotifiedTime"].Type);
        await service.Send(Delete, "/SharepointSync/DeleteSpSubscriptionInfo?listId=r2");
        Assert.DoesNotContain(await service.Json(Get, "GetAllSpSubscription"), r => (string)r["listId"] == "r2");

        await service.Send(Post, "/SharepointSync/AddHistoryLog", new { Users = new[] { "dan@contoso.com" }, ListOrFolderId = "r2", Status = "Completed" });
        // History logs are found by any listed user, again regardless of case.
        Assert.Equal("r2", (string)Assert.Single(await service.Json(Get, "GetHistoryLogForUser?userId=DAN@contoso.com"))["listOrFolderId"]);
    }

    [Fact]
    public async Task ListWebhookIsCreatedReadRenewedUpdatedAndDeleted()
    {
        string token = await service.Token("ana@contoso.com"), query = $"listId=w1&siteUrl={service.Site}";
        // The callback is this service's own Notification endpoint, which echoes the validation
        // token, so creation succeeds.
        var created = await service.Json(Post, "CreateWebhookSubscription", new { siteUrl = service.Site, listId = "w1", webHookEndPoint = service.Endpoint("Notification") }, token);
        string id = (string)created["id"];
        Assert.Equal(service.Endpoint("Notification"), (string)(await service.Json(Get, $"GetWebhookSubscription?subscriptionId={id}&{query}", token: token))["notificationUrl"]);

        // The stored record starts with an expiry in the past, and renewal must push it beyond 80
        // days from now.
        await service.Send(Post, "/SharepointSync/AddSpSubscription", new { ListId = "w1", SubscriptionId = id, SubscriptionExpirationDateTime = "2020-01-01T00:00:00Z" });
        var renewed = await service.Json(Patch, "RenewWebhookSubscription", new { siteUrl = service.Site, listId = "w1", subscriptionId = id }, token);
        Assert.True(DateTime.Parse((string)renewed["subscriptionExpirationDateTime"]) > DateTime.UtcNow.AddDays(80));
        // The update answers plain text, and the new clientState is then read back from the
        // webhook.
        Assert.Equal("true", await service.Text(Patch, "/SharepointSync/UpdateWebhookSubscription", new { siteUrl = service.Site, listId = "w1", subscriptionId = id, ClientState = "board-7" }, token));
        Assert.Equal("board-7", (string)(await service.Json(Get, $"GetWebhookSubscription?subscriptionId={id}&{query}", token: token))["clientState"]);

        // A validationtoken query parameter is echoed back as the body.
        Assert.Equal("abc", await service.Text(Post, "/SharepointSync/Notification?validationtoken=abc"));
        // A notification naming the subscription and the list sets spNotifiedTime on the stored
        // record.
        await service.Send(Post, "/SharepointSync/Notification", new { value = new[] { new { subscriptionId = id, resource = "w1" } } });
        Assert.NotNull((string)(await service.Json(Get, "GetSpSubscription?listId=w1"))["spNotifiedTime"]);

        Assert.Equal("true", await service.Text(Delete, $"/SharepointSync/DeleteWebhookSubscription?SiteUrl={service.Site}&ListId=w1&SubscriptionId={id}", token: token));
        // Deleting a second time answers false, since the webhook is already gone.
        Assert.Equal("false", await service.Text(Delete, $"/SharepointSync/DeleteWebhookSubscription?SiteUrl={service.Site}&ListId=w1&SubscriptionId={id}", token: token));
    }

    [Fact]
    public async Task ListWebhookWhoseEndpointDoesNotAnswerValidationIsRefused()
    {
        // GetClientId does not echo the validation token, so the webhook cannot be validated and
        // creation fails with a 500.
        var answer = await service.Send(Post, "/SharepointSync/CreateWebhookSubscription",
            new { siteUrl = service.Site, listId = "w2", webHookEndPoint = service.Endpoint("GetClientId") }, await service.Token("ana@contoso.com"));
        Assert.Equal(HttpStatusCode.InternalServerError, answer.StatusCode);
        Assert.Contains("Failed to validate", await answer.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task TaskFolderWebhookIsCreatedRenewedDeletedAndMadeAnewWhenGone()
    {
        // The Outlook token from AppTokens is used both to create a folder directly at the Outlook
        // URL and as the bearer token for the service.
        string token = (string)(await service.AppTokens("ana@contoso.com"))["outlookToken"];
        string folder = (string)JObject.Parse(await service.Text(Post, service.Outlook + "/me/taskfolders", new { Name = "Manual" }, token))["Id"];
        var created = await service.Json(Post, "CreateToDoWebhookSubscription", new { taskFolderId = folder, webHookEndPoint = service.Endpoint("NotificationFromOutlook") }, token);
        string id = (string)created["id"];
        await service.Send(Post, "/SharepointSync/AddToDoSubscription", new { TaskFolderId = folder, UserName = "ana@contoso.com", SubscriptionId = id });
        var renewed = await service.Json(Patch, "RenewToDoWebhookSubscription", new { subscriptionId = id }, token);
        Assert.Equal(id, (string)renewed["subscriptionId"]);
        Assert.NotNull((string)renewed["subscriptionExpirationDateTime"]);

        // Builds a task notification for the folder whose last change comes the given number of
        // seconds after its creation.
        object Changed(int seconds) => new { value = new[] { new { ResourceData = new { CreatedDateTime = "2026-01-01T10:00:00Z", LastModifiedDateTime = $"2026-01-01T10:00:{seconds:00}Z", ParentFolderId = folder } } } };
        await service.Send(Post, "/SharepointSync/NotificationFromOutlook", Changed(0));
        Assert.Equal(JTokenType.Null, (await service.Json(Get, "GetToDoSubscription?taskFolderId=" + folder))["toDoNotifiedTime"].Type);
        await service.Send(Post, "/SharepointSync/NotificationFromOutlook", Changed(30));
        Assert.NotNull((string)(await service.Json(Get, "GetToDoSubscription?taskFolderId=" + folder))["toDoNotifiedTime"]);

        Assert.Equal("true", await service.Text(Delete, "/SharepointSync/DeleteToDoWebhookSubscription?SubscriptionId=" + id, token: token));
        // Renewing a deleted subscription creates a new one with another id and removes the old
        // record, so the folder lookup answers 204.
        var anew = await service.Json(Patch, "RenewToDoWebhookSubscription", new { subscriptionId = id }, token);
        Assert.NotEqual(id, (string)anew["subscriptionId"]);
        Assert.Equal(HttpStatusCode.NoContent, (await service.Send(Get, "/SharepointSync/GetToDoSubscription?taskFolderId=" + folder)).StatusCode);
        var folders = JObject.Parse(await service.Text(Get, service.Outlook + "/me/taskfolders", token: token))["value"];
        // The new subscription belongs to the user's task folder named SharePoint Sync.
        Assert.Equal((string)anew["taskFolderId"], (string)folders.Single(f => (string)f["Name"] == "SharePoint Sync")["Id"]);
    }

    [Fact]
    public async Task VelsatoConfiguresBothWebhooksForTheUser()
    {
        // A token for the VelsatoApp client that carries the AccessAsUser scope.
        string token = await service.Token("ben@fabrikam.com", SharepointSyncFixture.VelsatoApp, "AccessAsUser");
        foreach (var list in new[] { "v1", "v2" })
        {
            // Both lists must configure with 200, and the second list adds to what the first one
            // set up.
            var answer = await service.Send(Post, "/SharepointSync/ConfigureWebhookForVelsato", new { siteUrl = service.Site, listId = list, mapping = "map-" + list }, token);
            Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
        }
        Assert.Equal("ben@fabrikam.com", (string)(await service.Json(Get, "GetSpSubscription?listId=v1"))["users"][0]["userId"]);
        var todo = await service.Json(Get, "GetToDoSubscriptionbyUserId?userId=ben@fabrikam.com");
        string outlook = (string)(await service.Json(Post, "GetAppToken", new { upn = "ben@fabrikam.com" }, await service.Token("ben@fabrikam.com")))["outlookToken"];
        var folder = JObject.Parse(await service.Text(Get, service.Outlook + "/me/taskfolders", token: outlook))["value"].Single(f => (string)f["Id"] == (string)todo["taskFolderId"]);
        // The folder's first single-value extended property holds JSON keyed by list id, giving
        // each list's mapping.
        var settings = JObject.Parse((string)folder["SingleValueExtendedProperties"][0]["Value"]);
        Assert.Equal(new[] { "map-v1", "map-v2" }, new[] { (string)settings["v1"]["mapping"], (string)settings["v2"]["mapping"] });
    }

    [Fact]
    public async Task VelsatoConfigurationNeedsTheAppsScope()
    {
        string token = await service.Token("ben@fabrikam.com", SharepointSyncFixture.VelsatoApp, "Other");
        // Another scope, or no token at all, is refused with 401.
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.Send(Post, "/SharepointSync/ConfigureWebhookForVelsato", new { siteUrl = service.Site }, token)).StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.Send(Post, "/SharepointSync/ConfigureWebhookForVelsato", new { siteUrl = service.Site })).StatusCode);
    }

    [Fact]
    public async Task InviteMailReachesTheMailServiceAndClientIdIsGiven()
    {
        Assert.Equal("true", await service.Text(Post, "/SharepointSync/SendInviteMail", new { ToAddresses = new[] { new { To = "fay@contoso.com" } }, BccAddresses = new[] { "audit@contoso.com" }, content = "<b>Join</b>" }));
        // The sent mail listed by StandInServer, filtered by recipient, must hold exactly this
        // message with its content and its sender.
        var mail = Assert.Single(JObject.Parse(await service.Text(Get, StandInServer.Url + "/mail/sent?to=fay@contoso.com"))["value"]);
        Assert.Equal("<b>Join</b>", (string)mail["content"]);
        Assert.Equal("sync@dravarex.local", (string)mail["from"]);
        // An invalid recipient address makes the call answer false.
        Assert.Equal("false", await service.Text(Post, "/SharepointSync/SendInviteMail", new { ToAddresses = new[] { new { To = "not-an-address" } }, content = "x" }));
        // GetClientId answers the configured ClientId.
        Assert.Equal(SharepointSyncFixture.ClientId, (string)(await service.Json(Get, "GetClientId"))["id"]);
    }
}
