/*
 * Tests of product actions run through the Commands endpoints: auditor actions, report downloads,
 * actions of a module named per request, group mail migration and Project Online listing. Actions
 * get their input as a JSON string, and many answer with a JSON string that holds further JSON,
 * which the tests parse twice. Execute needs a token from KeyToken, while ExecuteAnonymous and
 * ExecuteAnonymousDll take none. Each fixture class below starts the service for one product,
 * adding settings where a test needs them.
 */
using System.IO.Compression;
using System.Net;
using Newtonsoft.Json.Linq;

namespace DravaRex.Tests;

public class AuditActionTests : IClassFixture<ServiceFixture>
{
    private readonly ServiceFixture service;

    public AuditActionTests(ServiceFixture service)
    {
        this.service = service;
    }

    /// <summary>
    /// The input object is serialised to a JSON string because actions take their input as text. An
    /// answer that is a JSON string is parsed again, so callers always get the inner value.
    /// </summary>
    private async Task<JToken> Run(string endpoint, string action, object input, string token = null)
    {
        var answer = JToken.Parse(await service.Text(HttpMethod.Post, "/Commands/" + endpoint, new { actionName = action, input = JObject.FromObject(input).ToString() }, token));
        return answer.Type == JTokenType.String ? JToken.Parse((string)answer) : answer;
    }

    [Fact]
    public async Task AuditActionsRunTheirProductCommands()
    {
        string token = await service.KeyToken();
        // Compared as compact JSON text, so key order, spacing and counts must match exactly.
        Assert.Equal("{\"ana\":{\"success\":1,\"failure\":0},\"ben\":{\"success\":1,\"failure\":1},\"cleo\":{\"success\":0,\"failure\":1}}",
            (await Run("Execute", "LogonAudit_GetLogonSummary", new { from = "2026-12-02T00:00:00Z" }, token)).ToString(Newtonsoft.Json.Formatting.None));
        // The filter e matches ben and cleo but not ana.
        Assert.Equal(new[] { "ben", "cleo" }, (await Run("ExecuteAnonymous", "AdAudit_GetUsers", new { filter = "e" }))["users"].Select(u => (string)u["userName"]));

        string folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "a.txt"), "12345");
        File.WriteAllText(Path.Combine(folder, "b.txt"), "1");
        // a.txt holds 5 bytes and b.txt 1, so the scan reports 2 files, 6 bytes and a.txt as the
        // largest.
        var scan = await Run("Execute", "FsAudit_ScanFolder", new { path = folder }, token);
        Assert.Equal(2, (int)scan["files"]);
        Assert.Equal(6, (long)scan["totalBytes"]);
        Assert.Equal("a.txt", (string)scan["largest"][0]);
        // A missing folder returns an error text containing Cannot find path instead of failing
        // the request.
        Assert.Contains("Cannot find path", (await Run("ExecuteAnonymous", "FsAudit_ScanFolder", new { path = Path.Combine(folder, "missing") })).ToString());
        // An unknown action name gives a JSON null.
        Assert.Equal(JTokenType.Null, (await Run("Execute", "AdAudit_Unknown", new { }, token)).Type);
    }

    [Fact]
    public async Task ReportsAreDownloadedAndExportsDeletedAfterDownload()
    {
        Assert.Equal("Power BI report stand-in: LogonAuditorReports\n", await service.Text(HttpMethod.Get, "/Commands/getPbiReportFile?reportType=LogonAudit_"));
        string folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "a.txt"), "abc");
        // The export writes t1.zip holding one entry for the one file in the folder.
        var export = await Run("ExecuteAnonymous", "FsAudit_ExportReport", new { path = folder, fileName = "t1.zip" });
        Assert.Equal(1, (int)export["entries"]);
        string url = "/Commands/DownloadAuditReport?fileName=t1.zip&auditor=FsAuditor&reportName=audit";
        // The download returns a zip whose audit.csv lists a.txt with its size of 3 bytes.
        using (var zip = new ZipArchive(await (await service.Send(HttpMethod.Get, url)).Content.ReadAsStreamAsync()))
        {
            Assert.Contains("\"a.txt\",\"3\"", new StreamReader(zip.GetEntry("audit.csv")!.Open()).ReadToEnd());
        }
        // This check must come after the download, which is what removes the export file.
        Assert.False(File.Exists(Path.Combine(ServiceFixture.ProjectDir, "Products/FsAuditor/ExportReport/t1.zip")));
    }

    [Fact]
    public async Task AnyDllActionRunsFromItsAppClaims()
    {
        // Shared by the cases below; with expressions copy it and change only dllPath.
        var request = new
        {
            appName = "ProjectOnline", dllPath = "../stubs/ProjectOnline/ProjectOnline.psm1", actionName = "GetProjectSummary",
            input = "{\"siteUrl\":\"https://contoso.example/sites/pwa\",\"projectName\":\"Website relaunch\"}"
        };
        var summary = JObject.Parse(await service.Text(HttpMethod.Post, "/Commands/ExecuteAnonymousDll", request));
        Assert.Equal(66.7, (double)summary["percentComplete"]);
        // An appName that climbs out of its folder gets an empty answer.
        Assert.Equal("", await service.Text(HttpMethod.Post, "/Commands/ExecuteAnonymousDll", new { appName = "../AppClaims", dllPath = "x", actionName = "echo", input = "" }));
        string module = Path.Combine(Directory.CreateTempSubdirectory().FullName, "ProjectOnline.psm1");
        File.WriteAllText(module, "function Get-ProjectSummary([string] $InputJson) { '{}' }");
        // A module with the same file name but in a temporary folder also gets an empty answer,
        // even though it defines the function.
        Assert.Equal("", await service.Text(HttpMethod.Post, "/Commands/ExecuteAnonymousDll", request with { dllPath = module }));
        // A module path that does not exist ends in 500.
        var missing = await service.Send(HttpMethod.Post, "/Commands/ExecuteAnonymousDll", request with { dllPath = "../stubs/ProjectOnline/Missing.psm1" });
        Assert.Equal(HttpStatusCode.InternalServerError, missing.StatusCode);
    }
}

public class MailFixture : ServiceFixture
{
    /// <summary>
    /// Each fixture points the mail migration store at a new temporary path, so migration starts
    /// with nothing recorded.
    /// </summary>
    public MailFixture() : base("MailBoxMigration", "--MailBoxMigration:GroupMailMigrationDBPath=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())) { }
}

public class MailActionTests : IClassFixture<MailFixture>
{
    private readonly MailFixture service;

    public MailActionTests(MailFixture service)
    {
        this.service = service;
    }

    [Fact]
    public async Task GroupMailsAreMigratedOnce()
    {
        // The same request is sent twice to show the second run skips what the first migrated.
        var request = new { actionName = "Mail_MigrateGroupMails", input = "{\"sourceGroupAddress\":\"sales@contoso.example\",\"targetGroupAddress\":\"sales@fabrikam.example\",\"action\":\"migrate\"}" };
        var first = JObject.Parse((string)JToken.Parse(await service.Text(HttpMethod.Post, "/Commands/ExecuteAnonymous", request)));
        Assert.Equal(3, (int)first["migrated"]);
        // The second run migrates none of the 3 mails and counts all 3 as skipped.
        var again = JObject.Parse((string)JToken.Parse(await service.Text(HttpMethod.Post, "/Commands/ExecuteAnonymous", request)));
        Assert.Equal(0, (int)again["migrated"]);
        Assert.Equal(3, (int)again["skipped"]);
    }
}

/// <summary>
/// Starts the service for ProjectOnline with no extra settings.
/// </summary>
public class ProjectOnlineFixture : ServiceFixture
{
    public ProjectOnlineFixture() : base("ProjectOnline") { }
}

public class ProjectOnlineActionTests : IClassFixture<ProjectOnlineFixture>
{
    private readonly ProjectOnlineFixture service;

    public ProjectOnlineActionTests(ProjectOnlineFixture service)
    {
        this.service = service;
    }

    [Fact]
    public async Task ProjectsAreListedFromTheSite()
    {
        var request = new { actionName = "PO_GetProjects", input = "{\"siteUrl\":\"https://contoso.example/sites/pwa\"}" };
        var projects = JArray.Parse((string)JToken.Parse(await service.Text(HttpMethod.Post, "/Commands/ExecuteAnonymous", request)));
        // Each project shows as name:task count, in the order the site returns them.
        Assert.Equal(new[] { "Website relaunch:2", "Office move:1" }, projects.Select(p => p["name"] + ":" + p["tasks"]));
    }
}
