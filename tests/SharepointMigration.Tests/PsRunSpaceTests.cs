/*
 * Exercises PsRunSpace and PsExecuteCommand against a PnP.PowerShell module in the Modules folder
 * of the test output. The static constructor puts that folder first on PSModulePath once, so
 * PowerShell loads this module ahead of any installed one. xUnit builds a new instance for each
 * test, and each instance copies tenant.json to a new temp file and points PNP_TENANT_FILE at it,
 * so sites, hubs and lists a test changes do not carry over to the next test. Most tests call
 * Connect first; its URL decides whether later calls act on the tenant root, the projects site or
 * a subsite.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Net;
using Microsoft.SharePoint.Client;
using PnP.Framework.Provisioning.Model;
using SharepointMigration;
using SharepointMigration.common;
using Xunit;

namespace SharepointMigration.Tests
{
    /// <summary>J30: PsRunSpace's purposes against the PnP PowerShell stand-in, each test on a fresh copy of its tenant file.</summary>
    public class PsRunSpaceTests
    {
        /// <summary>
        /// The tenant root, a site under it, and the server-relative URL of that site's home page.
        /// </summary>
        const string Tenant = "https://contoso.sharepoint.example", Projects = Tenant + "/sites/projects", Home = "/sites/projects/SitePages/Home.aspx";
        /// <summary>
        /// The module folder sits beside the test assembly.
        /// </summary>
        static readonly string Modules = Path.Combine(AppContext.BaseDirectory, "Modules");
        readonly PsRunSpace ps = new PsRunSpace();

        static PsRunSpaceTests()
        {
            // Prepends with the platform's path separator, so this folder is searched before the
            // existing entries.
            Environment.SetEnvironmentVariable("PSModulePath", Modules + Path.PathSeparator + Environment.GetEnvironmentVariable("PSModulePath"));
        }

        public PsRunSpaceTests()
        {
            // A fresh copy per test instance, so one test's changes never reach another.
            var tenant = Path.Combine(Path.GetTempPath(), "pnp-tenant-" + Guid.NewGuid() + ".json");
            System.IO.File.Copy(Path.Combine(Modules, "PnP.PowerShell", "tenant.json"), tenant);
            Environment.SetEnvironmentVariable("PNP_TENANT_FILE", tenant);
        }

        /// <summary>
        /// NetworkCredential is used only to turn the plain password into a SecureString; its empty
        /// user name is ignored.
        /// </summary>
        void Connect(string url = Projects, string password = "Admin#2024") =>
            ps.connectPnpOnline(url, "admin@contoso.example", new NetworkCredential("", password).SecurePassword);

        /// <summary>
        /// Unwraps pipeline results to the .NET objects behind each PSObject.
        /// </summary>
        static List<object> Objects(object result) => ((IEnumerable<PSObject>)result).Select(o => o.BaseObject).ToList();

        [Fact]
        public void ConnectValidatesUserPassword()
        {
            // A wrong password surfaces as a PowerShell RuntimeException.
            Assert.ThrowsAny<RuntimeException>(() => Connect(Tenant, "wrong"));
            Connect(Tenant);
            Assert.Equal(Tenant, (string)ps.GetPnPConnection().Url);
            // The ClientContext exposed by PsRunSpace targets the same URL as the connection.
            Assert.Equal(Tenant, ((ClientContext)ps.GetPnPContext()).Url);
        }

        [Fact]
        public void TenantSitesAndCustomScriptSetting()
        {
            Connect(Tenant);
            // The tenant file lists exactly these two sites, in this order.
            var sites = ((IEnumerable<PSObject>)ps.getTenantSite()).Select(s => (string)s.Properties["Url"].Value);
            Assert.Equal(new[] { Tenant, Projects }, sites);
            Assert.Equal("Enabled", ps.GetCustomActionEnabled(Projects));
            ps.EnableCustomAction(Projects);
            Assert.Equal("Disabled", ps.GetCustomActionEnabled(Projects));
        }

        [Fact]
        public void SubSitesOfConnectedSite()
        {
            Connect();
            // The projects site has one subsite, which is marked as a subsite of its parent.
            var sub = Assert.Single(ps.getSubSites());
            Assert.Equal(("Alpha", "alpha", Projects, true), (sub.siteTitle, sub.siteAddress, sub.parentWebUrl, sub.isSubSite));
        }

        [Fact]
        public void HubSitesAndAssociations()
        {
            Connect(Tenant);
            var hub = Assert.Single((List<hubSiteInformation>)ps.getHubSites());
            Assert.Equal(("Projects Hub", Projects), (hub.title, hub.siteUrl));
            // At first the tenant root is the only site associated with the hub.
            Assert.Equal(new[] { Tenant }, (List<string>)ps.getAssociatedSites(Projects));
            ps.RemoveHubAssociateSite(Tenant);
            Assert.Empty((List<string>)ps.getAssociatedSites(Projects));
            ps.AddHubAssociateSite(Tenant, Projects);
            // Removing and re-adding the association round-trips back to one associated site.
            Assert.Single((List<string>)ps.getAssociatedSites(Projects));
            // The flags are passed as strings; the read below shows one of them coming back as a
            // bool.
            ps.SetHubSiteDetail(Projects, "Legal Hub", "true", "false", "Shared hub", "false");
            var detail = ps.GetHubSiteDetail(Projects);
            Assert.Equal(("Legal Hub", "Shared hub", true), ((string)detail.Properties["Title"].Value, (string)detail.Properties["Description"].Value, (bool)detail.Properties["HideNameInNavigation"].Value));
            ps.UnRegisterHubSite(Projects);
            // After unregistering, no hub sites remain.
            Assert.Empty((List<hubSiteInformation>)ps.getHubSites());
        }

        [Fact]
        public void TimeZones()
        {
            // No Connect is needed for the time-zone list.
            var zones = (IEnumerable<PSObject>)ps.getTimeZone();
            Assert.Equal(new[] { 2, 4, 13 }, zones.Select(z => Convert.ToInt32(z.Properties["Id"].Value)));
        }

        [Fact]
        public void SiteCreationChecksAvailability()
        {
            Connect(Tenant);
            // checkSiteAvailable returns a Task; .Result blocks until it finishes.
            Assert.True((bool)ps.checkSiteAvailable("sales", null, Constant.TeamSite).Result);
            var migrate = new MigrateInfo { Handlers = new List<string> { "RegionalSettings" } };
            var site = new NewsiteInfo { SiteTitle = "Sales", GroupMail = "sales", SiteAlias = "sales", Privacy = "Public" };
            // A team site's URL comes from its alias: "sales" gives Tenant/sites/sales.
            Assert.Equal(Tenant + "/sites/sales", ps.CreateSite(migrate, site, Constant.TeamSite, new Web { Language = 1031 }, null));
            // Once created, the same alias is no longer available.
            Assert.False((bool)ps.checkSiteAvailable("sales", null, Constant.TeamSite).Result);
            // A classic site takes its full URL from SiteUrl instead of an alias, and the owner is
            // passed as the last argument.
            var classic = new NewsiteInfo { SiteTitle = "Archive", SiteUrl = Tenant + "/sites/archive", TimeZone = 13, SiteTemplate = "STS#0" };
            ps.CreateSite(migrate, classic, Constant.ClassicSite, new Web { Language = 1033 }, "admin@contoso.example");
            Assert.False((bool)ps.checkSiteAvailable(null, classic.SiteUrl, Constant.ClassicSite).Result);
            // A subsite is created under the connected web, so the connection moves back to the
            // projects site first.
            Connect();
            var sub = new NewsiteInfo { SiteTitle = "Beta", SiteAlias = "beta", SiteTemplate = "STS#0" };
            // For a subsite CreateSite returns the new Web, which takes unique role assignments
            // from the Web passed in.
            var web = (Web)ps.CreateSite(migrate, sub, Constant.SubSite, new Web { Language = 1033, HasUniqueRoleAssignments = true }, null);
            Assert.Equal((Projects + "/beta", true), (web.Url, web.HasUniqueRoleAssignments));
        }

        [Fact]
        public void SiteTemplateCarriesListsRowsAndTheme()
        {
            Connect();
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            // getSiteTemplate is asynchronous; Wait makes sure the file is written before rows are
            // added to it.
            ps.getSiteTemplate(path, new List<Handlers> { Handlers.Lists, Handlers.ComposedLook }).Wait();
            // Puts the Tasks list's rows into the template so that applying it also creates items.
            ps.addRowstoProvisioningTemplate(path, "Tasks");
            // The template is applied to the alpha subsite, so the list and theme seen below come
            // from the template.
            Connect(Projects + "/alpha");
            ps.applyProvisioningTemplate(path);
            var list = Assert.Single((IEnumerable<PSObject>)ps.GetPnPList());
            Assert.Equal(("Tasks", 1), ((string)list.Properties["Title"].Value, (int)list.Properties["ItemCount"].Value));
            Assert.EndsWith("palette001.spcolor", (string)ps.GetPnPTheme().Theme);
        }

        [Fact]
        public void AppCatalog()
        {
            Connect(Tenant);
            ps.RegisterPnPAppCatalogSite(Tenant + "/sites/apps", "admin@contoso.example", 4);
            Assert.Equal(Tenant + "/sites/apps", Objects((object)ps.GetTenantAppCatalogUrl()).Single());
            // A second tenant app catalog is refused while one is already registered.
            Assert.ThrowsAny<RuntimeException>(() => ps.RegisterPnPAppCatalogSite(Tenant + "/sites/apps2", "admin@contoso.example", 4));
            ps.AddPnPSiteCollectionAppCatalog(Projects);
            // A site-collection catalog cannot be added for a site that does not exist.
            Assert.ThrowsAny<RuntimeException>(() => ps.AddPnPSiteCollectionAppCatalog(Tenant + "/sites/none"));
        }

        [Fact]
        public void Theme()
        {
            Connect(Tenant);
            // The tenant root starts without a theme, so the result is null.
            Assert.Null(ps.GetPnPTheme());
            ps.SetPnPTheme("/_catalogs/theme/15/palette005.spcolor", "", "/_catalogs/theme/15/fontscheme002.spfont");
            Assert.Equal("/_catalogs/theme/15/palette005.spcolor", (string)ps.GetPnPTheme().Theme);
        }

        [Fact]
        public void ListItemsAttachmentsAndFiles()
        {
            Connect();
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // The Tasks list already holds item 1.
            Assert.Equal("Plan kickoff", ((ListItem)ps.getPnPListItem("Tasks", 1)).FieldValues["Title"]);
            // The new item takes the next id, 2.
            var added = (ListItem)ps.AddPnPListItem("Tasks", new Hashtable { ["Title"] = "Report" });
            Assert.Equal((2, "Report"), (added.Id, added.FieldValues["Title"]));
            System.IO.File.WriteAllText(Path.Combine(dir, "local.txt"), "minutes");
            // Uploads local.txt from dir as an attachment of item 2 under the name minutes.txt.
            ps.addAttachmenttoList("Tasks", 2, "local.txt", dir, "minutes.txt");
            var att = Assert.Single(ps.getPnPProperty((ListItem)ps.getPnPListItem("Tasks", 2)));
            Assert.Equal("minutes.txt", att.Properties["FileName"].Value);
            // The attachment is found by its server-relative URL and saved as copy.txt in dir.
            ps.downloadListItemAttachment((string)att.Properties["ServerRelativeUrl"].Value, "copy.txt", dir);
            Assert.Equal("minutes", System.IO.File.ReadAllText(Path.Combine(dir, "copy.txt")));
            ps.AddPnPFile(Path.Combine(dir, "local.txt"), "Shared Documents");
            ps.GetPnPFile("/sites/projects/Shared Documents/local.txt");
            // GetPnPFile saves into Constant.DocumentDownloadPath, not into dir.
            Assert.Equal("minutes", System.IO.File.ReadAllText(Path.Combine(Constant.DocumentDownloadPath, "local.txt")));
        }

        [Fact]
        public void WikiPagesAndWebParts()
        {
            Connect();
            const string page = "/sites/projects/SitePages/Notes.aspx";
            ps.AddWikiContent(page, "<p>draft</p>");
            // The page must exist before SetWikiContent can replace its content.
            ps.SetWikiContent(page, "<p>final</p>");
            Assert.Equal("<p>final</p>", ps.GetWikiContent(page));
            // Puts the web part in row 1, column 1 of the wiki page.
            ps.AddWebPartToWiki(page, 1, 1, "<WebPart><Title>Links</Title></WebPart>");
            // The Home page already has News; Events is added to zone "wpz" and listed after it.
            ps.AddWebPartToWebPart(Home, "wpz", 1, "<WebPart><Title>Events</Title></WebPart>");
            Assert.Equal(new[] { "News", "Events" }, ((IEnumerable<PSObject>)ps.GetWebPart(Home)).Select(w => (string)w.Properties["Title"].Value));
            Assert.Equal("<WebPart><Title>Links</Title></WebPart>", ps.GetWebPartXml(page, "Links"));
            // Adding content to a page that already exists throws.
            Assert.ThrowsAny<RuntimeException>(() => ps.AddWikiContent(page, "again"));
        }

        [Fact]
        public void PsExecuteCommandRunsScripts()
        {
            // PsExecuteCommand keeps its own session, so the script must sign in before commands
            // can reach the tenant.
            var cmd = new PsExecuteCommand();
            cmd.ExecuteScript("Connect-PnPOnline -Url '" + Tenant + "' -Credentials ([pscredential]::new('admin@contoso.example', (ConvertTo-SecureString 'Admin#2024' -AsPlainText -Force)))");
            // Get-PnPTenantSite returns one result per tenant site, two here.
            Assert.Equal(2, cmd.ExecuteCommand("Get-PnPTenantSite").Count);
            cmd.Dispose();
        }

        [Fact]
        public void FailuresReachTheCaller()
        {
            var cmd = new PsExecuteCommand();
            // A parse error in a script reaches the caller as an exception.
            Assert.ThrowsAny<RuntimeException>(() => cmd.ExecuteScript("Get-PnPWeb ("));
            // An unknown command also throws.
            Assert.ThrowsAny<RuntimeException>(() => cmd.ExecuteCommand("Get-PnPNothing"));
            cmd.Dispose();
            // Clears the connection the module keeps in AppDomain data, so the calls below run
            // without one.
            AppDomain.CurrentDomain.SetData("PnPStub.Connection", null);
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            // The failure comes out of the Task, wrapped by Wait, so any exception type is
            // accepted.
            Assert.ThrowsAny<Exception>(() => ps.getSiteTemplate(path, new List<Handlers> { Handlers.Lists }).Wait());
            // Through .Result the failure is likewise wrapped in an AggregateException.
            Assert.ThrowsAny<Exception>(() => ps.checkSiteAvailable("sales", null, Constant.TeamSite).Result);
        }
    }
}
