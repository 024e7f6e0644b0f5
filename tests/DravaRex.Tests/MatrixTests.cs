using System.Net;
using Newtonsoft.Json.Linq;

namespace DravaRex.Tests;

public class MatrixFixture : ServiceFixture
{
    /// <summary>
    /// The client id the token is issued for; a token for another client id is expected to be
    /// refused.
    /// </summary>
    public const string ClientId = "5a1f0c3e-7d2b-4c6e-9a41-0b8d2e6f1a03";
    public readonly string Token;

    /// <summary>
    /// The literal {port} is passed on to ServiceFixture as it stands; the library test expects
    /// serviceHost to equal the service's own base address.
    /// </summary>
    public MatrixFixture() : base("Matrix", StandInServer.Settings("--Matrix:serviceHost=http://127.0.0.1:{port}"))
    {
        // A constructor cannot await, so the token request is waited on with Result.
        Token = StandInServer.UserToken(ClientId, "ana@contoso.com").Result;
    }
}

public class MatrixTests : IClassFixture<MatrixFixture>
{
    private readonly MatrixFixture service;

    public MatrixTests(MatrixFixture service)
    {
        this.service = service;
    }

    private async Task<JObject> Tasks(string query) => JObject.Parse(await service.Text(HttpMethod.Get, "/Matrix/GetTasksFromDBForMatrix?" + query, token: service.Token));

    [Fact]
    public async Task RequestWithoutValidTokenIsRefused()
    {
        // Both a call with no token and one with a token issued to another client must give 401.
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.Send(HttpMethod.Get, "/Matrix/GetW365Tokens")).StatusCode);
        string other = await StandInServer.UserToken("another-client", "ana@contoso.com");
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.Send(HttpMethod.Get, "/Matrix/GetW365Tokens", token: other)).StatusCode);
    }

    [Fact]
    public async Task TasksAreFilteredInNestedGroupsSortedAndPaged()
    {
        // Builds one or-group of eq conditions at index g. For example Group(0, "status", "Open",
        // "Late") gives filter[filters][0][logic]=or followed by field, operator and value pairs
        // at filters[0][filters][0] for Open and filters[0][filters][1] for Late.
        string Group(int g, string field, params string[] values) => $"filter[filters][{g}][logic]=or&" + string.Join("&", values.Select((v, i) =>
            $"filter[filters][{g}][filters][{i}][field]={field}&filter[filters][{g}][filters][{i}][operator]=eq&filter[filters][{g}][filters][{i}][value]={v}"));
        // The top level ands three parts: status Open or Late, a description that does not contain
        // xyz, and owner ana or ben.
        string filter = "filter[logic]=and&" + Group(0, "status", "Open", "Late")
            + "&filter[filters][1][field]=description&filter[filters][1][operator]=doesnotcontain&filter[filters][1][value]=xyz&"
            + Group(2, "owner", "ana@contoso.com", "ben@contoso.com");
        // Sorted by priority ascending, then by dueDate descending, skipping the first match and
        // taking two.
        var page = await Tasks(filter + "&sort[0][field]=priority&sort[0][dir]=asc&sort[1][field]=dueDate&sort[1][dir]=desc&skip=1&take=2");
        // total counts every task that passes the filter, before skip and take apply.
        Assert.Equal(4, (int)page["total"]);
        Assert.Equal(new[] { "t5", "t2" }, page["data"].Select(t => (string)t["taskId"]));
    }

    [Fact]
    public async Task TaskIsUpdatedAndReadBack()
    {
        var updated = JObject.Parse(await service.Text(HttpMethod.Put, "/Matrix/UpdateTaskChanges", new { taskId = "t4", status = "Done" }, service.Token));
        Assert.True((bool)updated["updated"]);
        // Reads the task back through the same query endpoint, filtered on taskId alone.
        var read = await Tasks("filter[filters][0][field]=taskId&filter[filters][0][operator]=eq&filter[filters][0][value]=t4");
        Assert.Equal("Done", (string)Assert.Single(read["data"])["status"]);
    }

    [Fact]
    public async Task LibraryFunctionGetsServiceHostAndCallersToken()
    {
        // input is sent as a JSON string; the echo action returns it with the caller's token and
        // the service host added.
        var answer = JObject.Parse(await service.Text(HttpMethod.Post, "/Matrix/ExecuteLibFunction", new { actionName = "echo", input = "{\"a\":1}" }, service.Token));
        Assert.Equal(1, (int)answer["input"]["a"]);
        Assert.Equal(service.Token, (string)answer["input"]["token"]);
        Assert.Equal(service.Client.BaseAddress.ToString().TrimEnd('/'), (string)answer["input"]["serviceHost"]);
    }

    [Fact]
    public async Task W365TokensComeFromTheW365Host()
    {
        var tokens = JObject.Parse(await service.Text(HttpMethod.Get, "/Matrix/GetW365Tokens", token: service.Token));
        Assert.Equal("https://contoso.sharepoint.com", (string)tokens["rootSiteName"]);
        // A token of three dot-separated parts has the shape of a JSON Web Token.
        Assert.Equal(3, ((string)tokens["plannerToken"]).Split('.').Length);
    }
}
