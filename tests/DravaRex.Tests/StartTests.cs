/*
 * Checks the service's start-up surface through a shared ServiceFixture: login with the auth key
 * at /Auth/GetToken, the log-level commands that need that token, and the pages served without
 * one.
 */
using System.Net;
using Newtonsoft.Json.Linq;

namespace DravaRex.Tests;

public class StartTests : IClassFixture<ServiceFixture>
{
    private readonly ServiceFixture service;

    public StartTests(ServiceFixture service)
    {
        this.service = service;
    }

    [Fact]
    public async Task KeyLoginGivesTokenWithFullAccessRoleAndWrongKeyIsRefused()
    {
        // The answer is JSON carrying both the role and the token.
        var answer = JObject.Parse(await service.Text(HttpMethod.Post, "/Auth/GetToken", new { authKey = "change-this-key" }));
        Assert.Equal("GlobalAdmin", (string)answer["roleName"]);
        // Three dot-separated parts is the header.payload.signature shape of a JWT.
        Assert.Equal(3, ((string)answer["token"]).Split('.').Length);

        var wrong = await service.Send(HttpMethod.Post, "/Auth/GetToken", new { authKey = "wrong" });
        // A wrong key is answered with 500 and a message, not with 401.
        Assert.Equal(HttpStatusCode.InternalServerError, wrong.StatusCode);
        Assert.Contains("Please enter valid authKey", await wrong.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task LogLevelIsSetAndReadWithTokenOnly()
    {
        string token = await service.KeyToken();
        // Without a token the read is refused with 401.
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.Send(HttpMethod.Get, "/Commands/GetLogLevel")).StatusCode);
        await service.Send(HttpMethod.Post, "/Commands/SetLogLevel?level=Info", token: token);
        // The level is set as "Info" and read back uppercased as "INFO". Setting two different
        // levels shows the read follows the last write, not a default.
        Assert.Equal("INFO", await service.Text(HttpMethod.Get, "/Commands/GetLogLevel", token: token));
        await service.Send(HttpMethod.Post, "/Commands/SetLogLevel?level=Error", token: token);
        Assert.Equal("ERROR", await service.Text(HttpMethod.Get, "/Commands/GetLogLevel", token: token));
    }

    [Theory]
    [InlineData("/Grid", "<title>Grid</title>")]
    [InlineData("/GingerExAuditor", "<title>GingerExAuditor</title>")]
    public async Task PagesAreServed(string url, string title)
    {
        // Pages are fetched without a token.
        Assert.Contains(title, await service.Text(HttpMethod.Get, url));
    }
}
