using System.Data.SQLite;
using Newtonsoft.Json.Linq;

namespace DravaRex.Tests;

public class AccountTests : IClassFixture<AutomateFixture>
{
    private const string Ana = "0b7e6d1a-1111-4c2a-9d3e-a1b2c3d4e5f6", Ben = "5f4e3d2c-2222-4b1a-8c7d-6e5f4a3b2c1d";
    private readonly AutomateFixture service;

    public AccountTests(AutomateFixture service)
    {
        this.service = service;
    }

    /// <summary>
    /// The sign-in must finish before SaveRefreshTokens is posted, because that call redeems the
    /// device code the server has just marked as signed in. The answer carries the stored account's
    /// appName and objectId.
    /// </summary>
    private async Task<JObject> Link(string appName, string upn)
    {
        var deviceCode = JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetDeviceCode?appName=" + appName));
        await StandInServer.SignIn(deviceCode["code"], upn);
        return JObject.Parse(await service.Text(HttpMethod.Post, "/PowerBiSyncV2/SaveRefreshTokens?appName=" + appName, deviceCode));
    }

    /// <summary>
    /// The account list is wrapped in a result property; each entry has upn, userId and type, where
    /// type is the app name with Account appended, for example VelsatoAccount.
    /// </summary>
    private async Task<JArray> Accounts() => (JArray)JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetUserAccounts"))["result"];

    [Fact]
    public async Task AccountsAreLinkedRefreshedListedAndDeleted()
    {
        Assert.Equal(StandInServer.Url + "/common", (string)JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetClientId"))["authority"]);
        Assert.Equal("VelsatoAccount", (string)(await Link("Velsato", "ana@contoso.com"))["appName"]);
        Assert.Equal(Ben, (string)(await Link("OneDrive", "ben@fabrikam.com"))["objectId"]);
        Assert.Contains(await Accounts(), a => (string)a["upn"] == "ana@contoso.com" && (string)a["type"] == "VelsatoAccount");

        var velsato = JObject.Parse(await service.Text(HttpMethod.Get, $"/PowerBiSyncV2/GetTokensFromRefreshToken?userId={Ana}&appName=Velsato"));
        Assert.Equal("https://contoso.sharepoint.com", (string)velsato["rootSiteName"]);
        Assert.Equal("https://contoso-my.sharepoint.com/personal/ana_contoso_com", (string)velsato["oneDriveUrl"]);
        // A user id with no stored account gives the plain text Please login instead of JSON.
        Assert.Equal("Please login", await service.Text(HttpMethod.Get, $"/PowerBiSyncV2/GetTokensFromRefreshToken?userId=nobody&appName=OneDrive"));
        // Planner must be linked before its token is asked for; the earlier links cover only
        // Velsato and OneDrive.
        await Link("Planner", "ana@contoso.com");
        Assert.NotNull((string)JObject.Parse(await service.Text(HttpMethod.Get, $"/PowerBiSyncV2/GetTokensFromRefreshToken?userId={Ana}&appName=Planner"))["plannerToken"]);

        // The schedule ties the Ana account as source and the Ben account as target, and
        // GetTokenInfo resolves the tokens through those two accounts.
        await service.CreateSchedule("t1", "Copy", "0 5 * * *", source: Ana, target: Ben);
        var tokens = JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetTokenInfo?scheduleId=t1"));
        Assert.NotNull((string)tokens["oneDriveApiToken"]);
        Assert.NotNull((string)tokens["spRestToken"]);

        // Deleting the target's OneDrive account has to come after the token check above; once it
        // is gone GetTokenInfo for t1 gives an empty body.
        await service.Text(HttpMethod.Delete, $"/PowerBiSyncV2/DeleteAccount?userId={Ben}&accountType=OneDriveAccount");
        Assert.DoesNotContain(await Accounts(), a => (string)a["userId"] == Ben && (string)a["type"] == "OneDriveAccount");
        Assert.Equal("", await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetTokenInfo?scheduleId=t1"));
    }

    [Fact]
    public async Task SavedTokenIsValidUntilItsExpiryAndUnknownCodeSavesNothing()
    {
        var deviceCode = JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetDeviceCode?appName=PowerBi"));
        // Replacing device_code with a value the server never issued makes the redemption fail,
        // and the service answers with the text null refresh token.
        deviceCode["code"]["device_code"] = "unknown";
        Assert.Equal("null refresh token", await service.Text(HttpMethod.Post, "/PowerBiSyncV2/SaveRefreshTokens?appName=PowerBi", deviceCode));

        Assert.Equal("PowerBiAccount", (string)(await Link("PowerBi", "ben@fabrikam.com"))["appName"]);
        Assert.Equal("ToDoAccount", (string)(await Link("ToDo", "ben@fabrikam.com"))["appName"]);
        var powerBi = await service.Send(HttpMethod.Get, $"/PowerBiSyncV2/GetTokensFromRefreshToken?userId={Ben}&appName=PowerBi");
        Assert.Equal(System.Net.HttpStatusCode.OK, powerBi.StatusCode);
        Assert.NotEqual("Please login", await powerBi.Content.ReadAsStringAsync());
        // Reads the service's own SQLite store. ExecuteScalar returns the first row's value; only
        // this test links a PowerBi account, so that row is the one just linked, provided the
        // unknown code stored nothing.
        using var db = new SQLiteConnection("Data Source=" + Path.Combine(service.DataDir, "DravaRex.db"));
        db.Open();
        var value = JObject.Parse((string)new SQLiteCommand("SELECT value FROM PowerBiAccount", db).ExecuteScalar());
        // The service runs with TZ=Asia/Kolkata; DateTime.Parse gives the test machine's local
        // time for a value with an offset, and ToUniversalTime brings it back to UTC. The bounds
        // accept an expiry between 50 and 61 minutes after now.
        Assert.InRange(DateTime.Parse((string)value["ValidTo"]).ToUniversalTime(), DateTime.UtcNow.AddMinutes(50), DateTime.UtcNow.AddMinutes(61));
    }

    [Fact]
    public async Task LicenceChecksReportTheLicenceHostsRefusal()
    {
        await Link("Planner", "ben@fabrikam.com");
        // Linked here as well so that GetUserLicenseStatus has a VelsatoAccount to list even when
        // this test runs first.
        await Link("Velsato", "ana@contoso.com");
        var refusal = JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/CheckLicenseStatus?appName=Planner&upn=ben@fabrikam.com"));
        Assert.False((bool)refusal["isLicenseValid"]);
        Assert.Contains("refuses", (string)refusal["message"]);

        var accounts = (JArray)JObject.Parse(await service.Text(HttpMethod.Get, "/PowerBiSyncV2/GetUserLicenseStatus"))["result"];
        Assert.Contains(accounts, a => (string)a["type"] == "VelsatoAccount");
        // Each entry's licenseInfo is a JSON string of its own, parsed separately; every listed
        // account must report an invalid licence.
        Assert.All(accounts, a => Assert.False((bool)JObject.Parse((string)a["licenseInfo"])["isLicenseValid"]));
    }
}
