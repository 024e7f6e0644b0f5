/*
 * Covers AD login at /api/AdAuth, user and role management with a GlobalAdmin token, library
 * actions gated by role, and the Yammer network export. xUnit builds one ServiceFixture per test
 * class, so the tests here share one service and its user store, while FirstGlobalAdminTests gets
 * its own instance. Most calls use the token from logging in as ana, who is already a GlobalAdmin.
 */
using System.IO.Compression;
using System.Net;
using Newtonsoft.Json.Linq;

namespace DravaRex.Tests;

public class UserAndLibraryTests : IClassFixture<ServiceFixture>
{
    private const string Ben = "0d9e8f7a-6b5c-4d3e-8f21-a1b2c3d4e5f6";
    /// <summary>
    /// The id the service is expected to give cleo when she is added; the test checks the add
    /// result against it.
    /// </summary>
    private const string Cleo = "9a8b7c6d-5e4f-4a3b-9c2d-1e0f9a8b7c6d";
    private readonly ServiceFixture service;

    public UserAndLibraryTests(ServiceFixture service)
    {
        this.service = service;
    }

    /// <summary>
    /// Only for successful logins: a failed login answers with plain text, which JObject.Parse
    /// would reject.
    /// </summary>
    private async Task<JObject> AdLogin(string user, string password)
    {
        return JObject.Parse(await service.Text(HttpMethod.Post, "/api/AdAuth", new { userName = user, password }));
    }

    [Fact]
    public async Task AdLoginGivesTokenAndWrongPasswordGivesMessage()
    {
        var login = await AdLogin("ana", "Ana#2026");
        Assert.True((bool)login["isAuthenticated"]);
        Assert.Equal("GlobalAdmin", (string)login["roleName"]);
        // A wrong password is answered with a plain message, so the raw text is compared here.
        Assert.Equal("The user name or password is incorrect", await service.Text(HttpMethod.Post, "/api/AdAuth", new { userName = "ana", password = "nope" }));
    }

    [Fact]
    public async Task UsersAndRolesAreManagedOnTheStore()
    {
        string admin = (string)(await AdLogin("ana", "Ana#2026"))["token"];
        // The admin token authorises the add. The answer carries the new user's userId and
        // tenantId.
        var added = JObject.Parse(await service.Text(HttpMethod.Post, "/UserManagement/AddUserAndRole", new { Name = "cleo", UserRole = "Reader" }, admin));
        Assert.Equal(Cleo, (string)added["userId"]);
        // Logging in as cleo reports the role given when she was added.
        Assert.Equal("Reader", (string)(await AdLogin("cleo", "Cleo#2026"))["roleName"]);
        Assert.Equal("contoso.local", (string)added["tenantId"]);
        // The patch sends only Name; the read below shows that UserRole stays "Reader".
        await service.Send(HttpMethod.Patch, "/UserManagement/UpdateUser?UserId=" + Cleo, new { Name = "Cleo C" }, admin);
        var read = JObject.Parse(await service.Text(HttpMethod.Get, "/UserManagement/GetUserAndRole?userId=" + Cleo, token: admin));
        Assert.Equal("Cleo C", (string)read["name"]);
        Assert.Equal("Reader", (string)read["userRole"]);
        // Exactly these two roles, in this order.
        Assert.Equal(new[] { "GlobalAdmin", "Reader" }, JArray.Parse(await service.Text(HttpMethod.Get, "/UserManagement/GetRoles", token: admin)).Values<string>());
        // Reader may run only the echo action, which the library test below relies on.
        Assert.Equal(new[] { "echo" }, JArray.Parse(await service.Text(HttpMethod.Get, "/UserManagement/GetActionsForRole?role=Reader", token: admin)).Values<string>());
        Assert.Contains(Cleo, await service.Text(HttpMethod.Get, "/UserManagement/GetAllUsersandRoles", token: admin));
        await service.Send(HttpMethod.Delete, "/UserManagement/RemoveUserAndRole?userId=" + Cleo, token: admin);
        Assert.DoesNotContain(Cleo, await service.Text(HttpMethod.Get, "/UserManagement/GetAllUsersandRoles", token: admin));
        // An add without UserRole is answered with an empty body, not with an error status.
        Assert.Equal("", await service.Text(HttpMethod.Post, "/UserManagement/AddUserAndRole", new { Name = "nobody" }, admin));
    }

    [Fact]
    public async Task LibraryActionsRunForAllowedRolesOnly()
    {
        string admin = (string)(await AdLogin("ana", "Ana#2026"))["token"];
        // ben is added as Reader with an empty permission list, so only the Reader role's actions
        // apply to him.
        await service.Send(HttpMethod.Post, "/UserManagement/AddUserAndRole", new { Name = "ben", UserRole = "Reader", UserPermissions = new object[0] }, admin);
        string reader = (string)(await AdLogin("ben", "Ben#2026"))["token"];
        // input is itself a JSON string inside the request body; summing 2, 3 and 4 gives 9.
        var sum = new { actionName = "sum", input = "{\"numbers\":[2,3,4]}" };

        // Execute answers with the action's output encoded as a JSON string. Parsing that gives a
        // string value, and ToString returns it without quotes, so the raw {"sum":9} is compared.
        Assert.Equal("{\"sum\":9}", JToken.Parse(await service.Text(HttpMethod.Post, "/Commands/Execute", sum, admin)).ToString());
        // sum is not among Reader's actions, so ben's token gets 401.
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.Send(HttpMethod.Post, "/Commands/Execute", sum, reader)).StatusCode);
        // The echoed input comes back inside a JSON string, which is why its quotes appear
        // escaped.
        Assert.Contains("\\\"a\\\":1", await service.Text(HttpMethod.Post, "/Commands/Execute", new { actionName = "echo", input = "{\"a\":1}" }, reader));
        // ExecuteAnonymous needs no token and answers in the same JSON-string form as Execute.
        Assert.Equal("{\"sum\":9}", JToken.Parse(await service.Text(HttpMethod.Post, "/Commands/ExecuteAnonymous", sum)).ToString());
        // This endpoint returns the action's output as raw text, so no parsing is needed.
        Assert.Equal("{\"sum\":9}", await service.Text(HttpMethod.Post, "/Commands/ExecuteLibFunctionFromService", sum));
        // With ben's token this endpoint runs sum, although Execute refused him the same action.
        Assert.Equal("{\"sum\":9}", await service.Text(HttpMethod.Post, "/Commands/ExecuteLibFunctionForTest", sum, reader));
    }

    [Fact]
    public async Task ScriptsOutsideTheLibraryFolderAreRefusedAndFailedActionsAreErrors()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // A script that would answer sum if it were ever loaded.
        File.WriteAllText(Path.Combine(folder, "index.js"), "module.exports = { sum: async () => JSON.stringify({ sum: 0 }) };");
        // The libKey is the temp folder's path relative to stubs/library, so it climbs out of the
        // library folder with "..".
        var outside = new { actionName = "sum", input = "{\"numbers\":[1]}", libKey = Path.GetRelativePath(Path.Combine(ServiceFixture.ProjectDir, "../stubs/library"), folder) };
        // A valid token gets each request past authentication, so a 400 can only come from the
        // path check.
        string token = await service.KeyToken();
        foreach (var endpoint in new[] { "Execute", "ExecuteAnonymous", "ExecuteLibFunctionFromService", "ExecuteLibFunctionForTest" })
        {
            Assert.Equal(HttpStatusCode.BadRequest, (await service.Send(HttpMethod.Post, "/Commands/" + endpoint, outside, token)).StatusCode);
        }
        // Input without numbers makes sum fail, and the failure is answered with 500.
        Assert.Equal(HttpStatusCode.InternalServerError, (await service.Send(HttpMethod.Post, "/Commands/ExecuteAnonymous", new { actionName = "sum", input = "{}" })).StatusCode);
    }

    [Fact]
    public async Task YammerExportIsZipOfTheChosenNetworks()
    {
        // Without external networks only contoso.json is exported; with them partners.json
        // follows. Entry order is part of the check.
        foreach (var (external, names) in new[] { ("false", new[] { "contoso.json" }), ("true", new[] { "contoso.json", "partners.json" }) })
        {
            var response = await service.Send(HttpMethod.Get, "/Commands/ExportNetworkData?includeExternalNetwork=" + external);
            // The response body is read directly as a zip archive.
            using var zip = new ZipArchive(await response.Content.ReadAsStreamAsync());
            Assert.Equal(names, zip.Entries.Select(e => e.Name));
        }
    }
}

/// <summary>
/// As its own test class it gets its own ServiceFixture instance, separate from the one
/// UserAndLibraryTests uses.
/// </summary>
public class FirstGlobalAdminTests : IClassFixture<ServiceFixture>
{
    private readonly ServiceFixture service;

    public FirstGlobalAdminTests(ServiceFixture service)
    {
        this.service = service;
    }

    [Fact]
    public async Task FirstGlobalAdminIsAddedOnce()
    {
        var ben = new { userName = "ben", password = "Ben#2026" };
        // The first call needs no token and makes ben a GlobalAdmin once his credentials check
        // out.
        Assert.Equal("User authenticated", await service.Text(HttpMethod.Post, "/Commands/AddGlobalAdmin", ben));
        // Repeating the same user is refused with a message instead of adding him twice.
        Assert.Equal("User already exists", await service.Text(HttpMethod.Post, "/Commands/AddGlobalAdmin", ben));
        // Credentials are checked even for an existing user.
        Assert.Equal("The user name or password is incorrect", await service.Text(HttpMethod.Post, "/Commands/AddGlobalAdmin", new { userName = "ben", password = "x" }));
        var login = JObject.Parse(await service.Text(HttpMethod.Post, "/api/AdAuth", ben));
        Assert.Equal("GlobalAdmin", (string)login["roleName"]);
        var cleo = new { userName = "cleo", password = "Cleo#2026" };
        // Once a GlobalAdmin exists, adding another without a token gets 401.
        Assert.Equal(HttpStatusCode.Unauthorized, (await service.Send(HttpMethod.Post, "/Commands/AddGlobalAdmin", cleo)).StatusCode);
        // With the first admin's token a second admin can be added.
        Assert.Equal("User successfully added", await service.Text(HttpMethod.Post, "/Commands/AddGlobalAdmin", cleo, (string)login["token"]));
    }
}
