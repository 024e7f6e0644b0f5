/*
 * Runs the SharepointMigration app with its PowerShell module path pointed at the stubs folder and
 * its tenant read from a private copy of tenant.json, then calls migration actions through the
 * anonymous command endpoint. Before the tests run, the fixture seeds one row of stored source
 * credentials. The tests check the actions' JSON answers, and where an action must change nothing,
 * they check the tenant file itself. Sp unwraps answers on success paths, while SpText keeps the
 * raw text for actions that are expected to fail.
 */
using System.Data.SQLite;
using Common;
using Newtonsoft.Json.Linq;

namespace DravaRex.Tests;

public class SharePointFixture : ServiceFixture
{
    public const string Tenant = "https://contoso.sharepoint.example";
    /// <summary>
    /// Copied once per test run, so tests that write to the tenant leave the file under the project
    /// unchanged.
    /// </summary>
    public static readonly string TenantFile = CopyTenant();

    public SharePointFixture() : base("SharepointMigration", "env:PSModulePath=" + Path.Combine(ProjectDir, "..", "stubs"), "env:PNP_TENANT_FILE=" + TenantFile)
    {
        // Passwords are encrypted with this key both for the stored row and in the tests'
        // validation requests.
        EncryptDecrypt.Key = "change-this-encryption-key";
        using var db = new SQLiteConnection("Data Source=" + Path.Combine(ProjectDir, "JalviMex_Migration_Manager_DB.db"));
        db.Open();
        // Deleting the src1 row before inserting keeps exactly one row for that key across runs;
        // migrations name it through SourceKey.
        using var command = new SQLiteCommand("CREATE TABLE IF NOT EXISTS GeneralSettings (key_Setting TEXT, UserName TEXT, Password TEXT); DELETE FROM GeneralSettings WHERE key_Setting = 'src1';"
            + "INSERT INTO GeneralSettings VALUES ('src1', 'admin@contoso.example', @password)", db);
        command.Parameters.AddWithValue("@password", EncryptDecrypt.Encryption("Admin#2024"));
        command.ExecuteNonQuery();
    }

    private static string CopyTenant()
    {
        string file = Path.Combine(Directory.CreateTempSubdirectory("tenant").FullName, "tenant.json");
        File.Copy(Path.Combine(ProjectDir, "..", "stubs", "PnP.PowerShell", "tenant.json"), file);
        return file;
    }

    /// <summary>The service's answer to the action, as sent (a failed action answers its error message).</summary>
    public Task<string> SpText(string action, object input) =>
        Text(HttpMethod.Post, "/Commands/ExecuteAnonymous", new { actionName = action, input = JObject.FromObject(input).ToString() });

    /// <summary>
    /// The answer is a JSON string whose content is itself JSON, so it is parsed twice. An error
    /// answer that is not JSON makes this throw, which is why failure checks use SpText.
    /// </summary>
    public async Task<JToken> Sp(string action, object input) => JToken.Parse((string)JToken.Parse(await SpText(action, input)));
}

public class SharePointMigrationTests : IClassFixture<SharePointFixture>
{
    private const string Projects = SharePointFixture.Tenant + "/sites/projects";
    private readonly SharePointFixture service;

    public SharePointMigrationTests(SharePointFixture service)
    {
        this.service = service;
    }

    /// <summary>
    /// Encrypts the password with the fixture's key before sending it along with the user name and
    /// tenant.
    /// </summary>
    private Task<JToken> Validate(string password) =>
        service.Sp("Sp_SharepointUserValidation", new { UserName = "admin@contoso.example", Password = EncryptDecrypt.Encryption(password), tenantUrl = SharePointFixture.Tenant });

    [Fact]
    public async Task UserIsValidatedWithTheStoredPasswordEncryptionAndWrongOneRefused()
    {
        var wrong = await Validate("guess");
        Assert.False((bool)wrong["isValid"]);
        Assert.Contains("invalid username or password", (string)wrong["message"]);
        Assert.True((bool)(await Validate("Admin#2024"))["isValid"]);
        // After a successful validation, the connection status reports the validated user.
        var connection = await service.Sp("Sp_GetConnectionStatus", new { });
        Assert.Equal("admin@contoso.example", (string)connection["user"]);
        Assert.True((bool)(await service.Sp("Sp_InstallModule", new { }))["installed"]);
    }

    [Fact]
    public async Task SiteActionsAnswerFromTheTenant()
    {
        await Validate("Admin#2024");
        var site = new { siteUrl = Projects, siteType = "CommunicationSite", tenantUrl = SharePointFixture.Tenant };
        Assert.Contains(Projects, (await service.Sp("Sp_GetTenantSites", site)).Select(s => (string)s["url"]));
        Assert.Equal("Projects Hub", (string)(await service.Sp("Sp_GetHubSites", site))[0]["title"]);
        Assert.Equal(new[] { SharePointFixture.Tenant }, (await service.Sp("Sp_GetAssociatedSites", site)).Values<string>());
        Assert.Equal(3, (await service.Sp("Sp_GetTimeZones", site)).Count());
        // An existing site URL is reported as not available, and an unused URL under /sites as
        // available.
        Assert.False((bool)(await service.Sp("Sp_CheckSiteAvailable", site))["isAvailable"]);
        Assert.True((bool)(await service.Sp("Sp_CheckSiteAvailable", new { siteUrl = SharePointFixture.Tenant + "/sites/free", siteType = "CommunicationSite" }))["isAvailable"]);
    }

    /// <summary>
    /// Builds a migration request that names the stored src1 credentials for the source and takes
    /// the target password as given; each extra argument is one site setting.
    /// </summary>
    private static object Migration(string job, string targetPassword, params object[] sites) => new
    {
        JobId = job, SourceKey = "src1", TargetUsername = "admin@contoso.example", TargetPassword = targetPassword, SharePointSiteSettings = sites
    };

    [Fact]
    public async Task SiteIsMigratedWithStoredSourceCredentialsAndItsStatusRead()
    {
        // Six hex characters of a new GUID make the alias unique, so the target site never exists
        // beforehand.
        string alias = "projects-" + Guid.NewGuid().ToString("N")[..6], target = SharePointFixture.Tenant + "/sites/" + alias;
        var migration = Migration("job-1", "Admin#2024", new
        {
            SourceSiteUrl = Projects, TargetSiteUrl = target, TargetSiteType = "TeamSite", Handlers = new[] { "Lists", "RegionalSettings" },
            NewSiteSetting = new { TenantUrl = SharePointFixture.Tenant, SiteTitle = "Projects copy", GroupMail = alias, SiteAlias = alias }
        });
        var run = await service.Sp("Sp_MigrateSharePoint", migration);
        Assert.Equal((target, "Completed"), ((string)run["migratedSites"][0], (string)run["Status"]));
        var status = await service.Sp("Sp_GetMigrationStatus", new { SourceSiteUrl = Projects, TargetSiteUrl = target });
        Assert.Equal(new[] { "Lists", "RegionalSettings" }, status["Handlers"].Values<string>());
        // Each list is flattened to name:total rows:migrated rows, so "Tasks:1:1" means one list
        // with its single row copied.
        Assert.Equal("Tasks:1:1", string.Join(",", status["List"].Select(l => $"{l["ListName"]}:{l["TotalDataRows"]}:{l["MigratedDataRowsCount"]}")));

        // The run has already finished, so stopping reports that nothing is running and there is
        // no instance to delete.
        var stop = await service.Sp("Sp_StopMigration", new { JobId = "job-1" });
        Assert.Equal((false, "No running migration"), ((bool)stop["IsStopMigration"], (string)stop["Status"]));
        Assert.False((bool)(await service.Sp("Sp_DeleteSPInstance", new { JobId = "job-1" }))["deleted"]);
    }

    [Fact]
    public async Task FailedLoginEndsTheActionAndLeavesTheTarget()
    {
        var answer = await service.SpText("Sp_migrateDocuments", new
        {
            SourceSiteUrl = Projects, TargetSiteUrl = Projects + "/alpha", SourceUsername = "admin@contoso.example", SourcePassword = "guess",
            TargetUsername = "admin@contoso.example", TargetPassword = "Admin#2024", Documents = new[] { "/sites/projects/Shared Documents/plan.txt" }
        });
        Assert.Contains("invalid username or password", answer);
        // Reads the tenant file directly to confirm that nothing was copied into the source site's
        // first web after the login failed.
        var alpha = JObject.Parse(File.ReadAllText(SharePointFixture.TenantFile))["Sites"].First(s => (string)s["Url"] == Projects)["Webs"][0];
        Assert.Empty(alpha["Files"]);
    }

    [Fact]
    public async Task StopMigrationEndsARunningJob()
    {
        // Thirty site settings make the run last long enough for a stop request to arrive while it
        // is still going.
        var sites = Enumerable.Range(0, 30).Select(_ => new { SourceSiteUrl = Projects, TargetSiteUrl = SharePointFixture.Tenant, Handlers = new[] { "Files" } }).ToArray();
        var run = service.Sp("Sp_MigrateSharePoint", Migration("job-3", "Admin#2024", sites));
        // Stop is retried every 100 ms until it reports a stop, and each failed try must find the
        // run still in progress.
        while (!(bool)(await service.Sp("Sp_StopMigration", new { JobId = "job-3" }))["IsStopMigration"])
        {
            Assert.False(run.IsCompleted);
            await Task.Delay(100);
        }
        var answer = await run;
        Assert.Equal("Migration stopped", (string)answer["Status"]);
        // Fewer than 30 migrated sites shows that the run ended early.
        Assert.True(answer["migratedSites"].Count() < 30);
    }

    [Fact]
    public async Task DocumentsAreCopiedToTheTargetFolder()
    {
        var documents = new
        {
            SourceSiteUrl = Projects, TargetSiteUrl = SharePointFixture.Tenant, SourceUsername = "admin@contoso.example", SourcePassword = "Admin#2024",
            TargetUsername = "admin@contoso.example", TargetPassword = "Admin#2024", Documents = new[] { "/sites/projects/Shared Documents/plan.txt" }
        };
        // The copied file keeps its library-relative path, now under the tenant root.
        Assert.Equal("/Shared Documents/plan.txt", (string)(await service.Sp("Sp_migrateDocuments", documents))["migratedFiles"][0]);
    }
}
