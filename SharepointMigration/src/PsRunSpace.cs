/*
 * Wraps PowerShell, mainly PnP.PowerShell cmdlets, in C# methods that read and change SharePoint
 * Online sites, lists, files, hub sites, wiki and web-part pages, themes and app catalogs, and
 * that create new sites. Commands reach PowerShell by two routes. ExecuteCommand and
 * ExecuteCommandParameters build one cmdlet with typed parameter objects and run it in a runspace
 * that is created and disposed for that single call. ExecuteScript and install run text scripts in
 * the one long-lived runspace that the constructor opens and Dispose releases, and any value
 * placed into that script text goes through QuoteForScript first. Most wrappers return either the
 * raw result collection or the BaseObject of its first element, with null when nothing came back.
 */
using Microsoft.SharePoint.Client;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Security;
using System.Threading.Tasks;
using Microsoft.Online.SharePoint.TenantAdministration;
using PnP.Framework.Provisioning.Model;
using System.IO;
using System.Linq;
using SharepointMigration.common;
using log4net;
using Newtonsoft.Json;

namespace SharepointMigration
{
    /// <summary>
    /// Every public method issues one command or a fixed sequence of commands and keeps no results
    /// between calls, so each call goes to PowerShell, and through it to the service, again.
    /// </summary>
    public class PsRunSpace
    {
        /// <summary>
        /// A log4net logger named after this type and shared by all instances. Failures are logged
        /// at Error in some methods and at Info in others, and most of them are rethrown after
        /// logging.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(PsRunSpace));
        /// <summary>
        /// Long-lived runspace opened by the constructor. Only install and ExecuteScript run
        /// pipelines in it, so script-based calls share its session state, such as variables and
        /// imported modules, from one call to the next. ExecuteCommand and ExecuteCommandParameters
        /// never use it. Dispose releases it.
        /// </summary>
        private Runspace Runspace;
        /// <summary>
        /// invoke after authentication process to perform other  ps operations.
        /// </summary>
        public PsRunSpace()
        {
            // The runspace is created and opened in the same step, so a constructed instance
            // always holds an open runspace. If either step fails, the exception is printed to the
            // console and rethrown, so the caller never receives a half-built object.
            try
            {
                Runspace = RunspaceFactory.CreateRunspace();
                Runspace.Open();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// This function is to register pnpPowershell
        /// </summary>
        public void registerPnP(string userName, SecureString password)
        {
            try
            {
                // The credential only decides whether the call happens.
                // Register-PnPManagementShellAccess itself runs with no parameters. When
                // getCredential returns null, the pattern match fails and the registration is
                // skipped without any exception reaching the caller.
                if (getCredential(userName, password) is PSCredential credential)
                {
                    ExecuteCommand("Register-PnPManagementShellAccess");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// These methods must run before registerPnP
        /// </summary>
        public void install()
        {
            try
            {
                // Runs four steps in a fixed order on the shared runspace. It sets the execution
                // policy, installs the NuGet package provider that PowerShellGet uses to download
                // packages, imports PowerShellGet, and then installs PnP.PowerShell. Each step
                // relies on the ones before it, so the order must be kept.
                Pipeline pipeline = Runspace.CreatePipeline();
                pipeline.Commands.AddScript("Set-ExecutionPolicy RemoteSigned");
                // Each pipeline is invoked synchronously and disposed before the next one is
                // created, so the steps never overlap in the runspace.
                pipeline.Invoke(); pipeline.Dispose();

                Pipeline pipeline1 = Runspace.CreatePipeline();
                // -Force answers the provider installation's confirmation prompt up front, because
                // this hosted runspace has no user who could answer it interactively.
                pipeline1.Commands.AddScript("Install-PackageProvider -Name NuGet -MinimumVersion 2.8.5.201 -Force");
                pipeline1.Invoke(); pipeline1.Dispose();

                Pipeline pipeline2 = Runspace.CreatePipeline();
                pipeline2.Commands.AddScript("Import-Module PowerShellGet");
                pipeline2.Invoke(); pipeline2.Dispose();

                Pipeline pipeline3 = Runspace.CreatePipeline();
                // This is the module that provides every PnP cmdlet used elsewhere in this class,
                // including Connect-PnPOnline, Get-PnPListItem and New-PnPSite.
                pipeline3.Commands.AddScript("Install-Module -Name PnP.PowerShell");
                pipeline3.Invoke(); pipeline3.Dispose();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get credentials to connect SharePoint through Powershell script.
        /// </summary>
        public static object getCredential(string userName, SecureString password)
        {
            // The return type is object rather than PSCredential so that a failed construction can
            // come back as null after the error is printed. registerPnP and connectPnpOnline tell
            // the two outcomes apart with a type pattern.
            try
            {
                return new PSCredential(userName, password);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return null;
            }
        }

        /// <summary>
        /// Get detailed tenant site information.
        /// </summary>
        public object getTenantSite()
        {
            try
            {
                // A CommandParameter built from a name alone sets the switch named Detailed. The
                // raw result collection is returned unchanged, so callers unwrap the tenant site
                // objects themselves.
                return ExecuteCommand("Get-PnPTenantSite", new CommandParameter("Detailed"));
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Get TimeZone List
        /// </summary>
        public object getTimeZone()
        {
            try
            {
                // Returns the raw collection of time-zone entries exactly as the cmdlet emits
                // them.
                return ExecuteCommand("Get-PnPTimeZoneId");
            }
            catch(Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// To connect respective site
        /// </summary>
        public void connectPnpOnline(string siteUrl, string userName, SecureString password)
        {
          try
            {
                // As in registerPnP, a null credential causes the connection attempt to be
                // skipped, and no exception reaches the caller.
                if (getCredential(userName, password) is PSCredential credential)
                {
                    // The PSCredential object is passed as the value of Credentials, so the
                    // password stays inside its SecureString and is never written into script
                    // text.
                    ExecuteCommand("Connect-PnPOnline", new CommandParameter("Url", siteUrl), new CommandParameter("Credentials", credential));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This will generate provisioning template.
        /// </summary>
        /// <param name="outpath">output path to project template</param>
        public async Task getSiteTemplate(string outpath,List<Handlers> handleVal)
        {
            // The method is declared async but awaits nothing. The export therefore runs
            // synchronously on the caller's thread, and the returned task is already complete when
            // the method returns.
            try
            {
                // handleVal is passed as the Handlers value so that only the listed handlers take
                // part in writing the template to outpath.
                ExecuteCommand("Get-PnPSiteTemplate", new CommandParameter("Out" , outpath),new CommandParameter("Handlers",handleVal));
            }
            catch(Exception ex)
            {
                // The exception is printed to the console and then rethrown, so it appears on the
                // console before the caller handles it.
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// To add documents or list items as part of provision templates
        /// </summary>
        public void addRowstoProvisioningTemplate(string path, string listTitle)
        {
            // Adds rows from the list named listTitle to the template file already at path, such
            // as a file written earlier by getSiteTemplate.
            ExecuteCommand("Add-PnPDataRowsToProvisioningTemplate", new CommandParameter("Path", path), new CommandParameter("List", listTitle));
        }

        /// <summary>
        /// to apply provisioning template
        /// </summary>
        public void applyProvisioningTemplate(string path)
        {
            // Applies the template file at path through Invoke-PnPSiteTemplate.
            ExecuteCommand("Invoke-PnPSiteTemplate", new CommandParameter("Path", path));
        }

        /// <summary>
        /// To get list Item details
        /// </summary>
        public object getListItem(string listName ,int ItemId)
        {
            // Returns the raw result collection. getPnPListItem sends the same command with the
            // same parameters but unwraps the first element.
            return ExecuteCommand("Get-PnPListItem",new CommandParameter("List" ,listName), new CommandParameter("Id" ,ItemId));
        }

        /// <summary>
        /// To get List item attachments
        /// </summary>
        public object getListItemAttachment(ListItem listItem)
        {
            // Loads the AttachmentFiles property of the given CSOM list item and returns the raw
            // collection. getPnPProperty sends the identical command but has the result typed as
            // Collection<PSObject>.
            return ExecuteCommand("Get-PnPProperty" ,new CommandParameter("ClientObject", listItem), new CommandParameter("Property", "AttachmentFiles"));
        }

        /// <summary>
        /// Downloading list item attachment using serverRelative Url and file name.
        /// </summary>
        public object downloadListItemAttachment(string serverRelativeUrl, string fileName, string folderPath)
        {
           // The AsFile switch makes Get-PnPFile save the file into folderPath under the name
           // fileName. The raw result collection is returned.
           return ExecuteCommand ("Get-PnPFile", new CommandParameter("Url", serverRelativeUrl), new CommandParameter("FileName", fileName), new CommandParameter("Path", folderPath), new CommandParameter("AsFile"));
        }

        /// <summary>
        /// This function return PSObject
        /// </summary>
        public Collection<PSObject> getPnPProperty(ListItem listItem)
        {
            return ExecuteCommand("Get-PnPProperty", new CommandParameter("ClientObject", listItem), new CommandParameter("Property", "AttachmentFiles"));
        }

        /// <summary>
        /// To add attachment to list 
        /// </summary>
        public void addAttachmenttoList(string ListName,int ItemID,string fileName ,string folderPath,string originalFileName)
        {

            // The local file is read from folderPath combined with fileName, but the attachment is
            // stored under originalFileName, so the two names can differ. For example, folderPath
            // "C:\tmp", fileName "a1.bin" and originalFileName "report.pdf" read C:\tmp\a1.bin and
            // attach it as report.pdf.
            var filePath = Path.Combine(folderPath, fileName);
            // The BaseObject is used as dynamic, so AttachmentFiles is resolved at run time. When
            // no item matches, getPnPListItem throws instead of returning null.
            dynamic listitem = getPnPListItem(ListName, ItemID);
            // The using declaration keeps the stream open until the method returns, which is after
            // Invoke-PnPQuery has run. This matters because the attachment content is read from
            // the stream when the queued request is sent. FileMode.Open throws if the file does
            // not exist.
            using var fileStream = new FileStream(filePath, FileMode.Open);
            AttachmentCreationInformation attachment = new AttachmentCreationInformation();
            attachment.FileName = originalFileName;
            attachment.ContentStream = fileStream;
            listitem.AttachmentFiles.Add(attachment);
            // Adding the attachment only queues the operation on the client context.
            // Invoke-PnPQuery sends the pending request, and without this call the attachment is
            // never uploaded.
            ExecuteCommand("Invoke-PnPQuery");
        }

        /// <summary>
        /// To get PnPListItem
        /// </summary>
        public object getPnPListItem(string ListName,int ItemId)
        {

            // Element 0 is taken without checking the count, so an item id with no match throws
            // ArgumentOutOfRangeException rather than returning null.
            return ExecuteCommand("Get-PnPListItem", new CommandParameter("List" ,ListName) , new CommandParameter("Id",ItemId))[0].BaseObject;
        }

        /// <summary>
        /// Get hub site associated follow sites
        /// </summary>
        public object getAssociatedSites(string siteUrl)
        {
            try
            {
                // Each child site is turned into text with ToString. The list is returned as
                // object, so callers must cast it back to List<string>. With no child sites the
                // list is empty, not null.
                Collection<PSObject> result = ExecuteCommand("Get-PnPHubSiteChild", new CommandParameter("Identity", siteUrl));
                List<string> childSites = new List<string>();
                if (result.Count > 0)
                {
                    foreach (var item in result)
                    {
                        childSites.Add(item.BaseObject.ToString());
                    }
                }
                return childSites;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// To Get Hub SIte Details
        /// </summary>
        public object getHubSites()
        {
            try
            {
                // Each result's BaseObject must be a HubSiteProperties, or the cast throws
                // InvalidCastException. Only the site id, URL and title are copied into each
                // hubSiteInformation. With no hub sites the returned list is empty.
                Collection<PSObject> result = ExecuteCommand("Get-PnPHubSite");
                List<common.hubSiteInformation> hubSites = new List<common.hubSiteInformation>();
                if (result.Count > 0)
                {
                    foreach (var item in result)
                    {
                        HubSiteProperties hubsite = (HubSiteProperties)item.BaseObject;
                        common.hubSiteInformation hubinfo = new common.hubSiteInformation();
                        hubinfo.siteId = hubsite.SiteId;
                        hubinfo.siteUrl = hubsite.SiteUrl;
                        hubinfo.title = hubsite.Title;
                        hubSites.Add(hubinfo);
                    }
                }
                return hubSites;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// to get sub site details
        /// </summary>
        public List<common.subSiteDetails> getSubSites()
        {
            try
            {
                // Includes asks PnP to load these extra Web properties. WebTemplate, Description
                // and ParentWeb are read below, and reading a CSOM property that was never loaded
                // throws.
                List<string> includes = new List<string>();
                includes.Add("Description");
                includes.Add("WebTemplate");
                includes.Add("Language");
                includes.Add("ParentWeb");
                // With Recurse set to true, the command returns webs at every depth below the
                // connected site, not only its direct children.
                Collection<PSObject> subSites = ExecuteCommand("Get-PnPSubWeb", new CommandParameter("Recurse", true), new CommandParameter("Includes", includes));
                List<common.subSiteDetails> subWebs = new List<common.subSiteDetails>();
                foreach (var web in subSites)
                {
                    Microsoft.SharePoint.Client.Web subsite= (Microsoft.SharePoint.Client.Web)web.BaseObject;
                    // Webs with an empty title are skipped, and so are webs titled "The Landing"
                    // in any letter case.
                    if (subsite.Title.Length > 0 && !subsite.Title.Equals("The Landing", StringComparison.OrdinalIgnoreCase))
                    {
                        subSiteDetails subWeb = new subSiteDetails();
                        subWeb.siteTitle = subsite.Title;
                        subWeb.siteUrl = subsite.Url;
                        subWeb.siteTemplate= subsite.WebTemplate;
                        var sitePath = subsite.Url.Split("/");
                        subWeb.siteAddress = sitePath[sitePath.Length - 1];
                        subWeb.siteType = "SubSite";
                        subWeb.description = subsite.Description;
                        subWeb.isSubSite = true;
                        var parentPath = subsite.ParentWeb.ServerRelativeUrl.Equals("/") ? "" : subsite.ParentWeb.ServerRelativeUrl;
                        subWeb.parentWebUrl = sitePath[0] + "//" + sitePath[2] + parentPath;
                        // Both siteId and webId are set to the web's own Id.
                        subWeb.siteId = subsite.Id;
                        subWeb.webId = subsite.Id;
                        subWebs.Add(subWeb);
                    }
                }
                return subWebs;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// To Execut Powershell script 
        /// </summary>
        public Collection<PSObject> ExecuteCommand(string cmdletString, params CommandParameter[] parameters)
        {
            // Each call creates and opens a fresh runspace, and the using declaration disposes it
            // when the method exits. Variables and imported modules from one call therefore never
            // carry over to the next, and the long-lived Runspace field is not used. cmdletString
            // is treated as a command name, not as script text, so parameter values are bound as
            // objects and never parsed as PowerShell.
            try
            { 
                using Runspace runSpace = RunspaceFactory.CreateRunspace();
                runSpace.Open();
                Pipeline pipeline = runSpace.CreatePipeline();
                Command command = new Command(cmdletString);
                // A params array is normally non-null, but a caller can pass null explicitly, as
                // in ExecuteCommand("Get-PnPList", null). The guard then lets the command run with
                // no parameters.
                if (parameters != null)
                {
                    foreach (var param in parameters)
                    {
                        command.Parameters.Add(param);
                    }
                }
                pipeline.Commands.Add(command);                    
                // Invoke returns a fully built collection before the runspace is disposed, so the
                // caller receives all results at once.
                return pipeline.Invoke();
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// To execute other PS operations 
        /// </summary>
        public Collection<PSObject> ExecuteCommandParameters(string cmdletString, List<CommandParameter> parameters)
        {
            // Works the same way as ExecuteCommand but takes a List, so callers can add optional
            // parameters conditionally, as AddListAlert and SetHubSiteDetail do. A null list runs
            // the command with no parameters.
            try
            {
                using Runspace runSpace = RunspaceFactory.CreateRunspace();
                runSpace.Open();
                Pipeline pipeline = runSpace.CreatePipeline();
                Command command = new Command(cmdletString);
                if (parameters != null)
                {
                    foreach (var param in parameters)
                    {
                        command.Parameters.Add(param);
                    }
                }
                pipeline.Commands.Add(command);
                return pipeline.Invoke();
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Execute the specified PS script 
        /// </summary>
        public Collection<PSObject> ExecuteScript(string script)
        {
            try
            {
                // Runs in the long-lived runspace opened by the constructor. PowerShell parses the
                // script as text, so any value embedded in it must first be wrapped by
                // QuoteForScript to stay a single literal.
                Pipeline pipeline = Runspace.CreatePipeline();
                pipeline.Commands.AddScript(script);
                return pipeline.Invoke();
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Wraps a value as a single-quoted PowerShell string literal.
        /// </summary>
        private static string QuoteForScript(string value)
        {
            // EscapeSingleQuotedStringContent doubles every single-quote character, and the result
            // is wrapped in single quotes. For example, O'Brien becomes 'O''Brien'. Characters
            // such as $ or ; inside a single-quoted literal are not interpreted by PowerShell.
            return "'" + System.Management.Automation.Language.CodeGeneration.EscapeSingleQuotedStringContent(value) + "'";
        }

        /// <summary>
        /// Check tenant has required Powershell modules
        /// </summary>
        public object getAvailableModules(string script)
        {
            try
            {
                // PowerShell.Create uses its own default runspace, separate from both the Runspace
                // field and the per-call runspaces. It runs the caller's script text exactly as
                // given, and any failure is logged at Error before being rethrown.
                PowerShell power = PowerShell.Create();
                return power.AddScript(script).Invoke();
                
                
            }
            catch(Exception ex)
            {
                log.Error("Failed to get Module", ex);
                throw ex;
            }
        }

        public object GetCustomActionEnabled(string siteUrl)
        {
            try
            {
                // The site URL is quoted before being inserted into the script, and select keeps
                // only url and DenyAddAndCustomizePages. The first result's value is returned as a
                // string, or null when no site matched or the value itself is null.
                var script = "Get-PnPTenantSite -Detailed -Url " + QuoteForScript(siteUrl) + " | select url,DenyAddAndCustomizePages ";
                Collection<PSObject> powerShellScript = ExecuteScript(script);
                if (powerShellScript != null && powerShellScript.Count > 0)
                {
                    return powerShellScript[0].Properties["DenyAddAndCustomizePages"].Value?.ToString();
                }
                return null;
            }
            catch (Exception e)
            {
                log.Error("GetCustomActionEnabled", e);
                throw;
            }
        }

        public object GetWikiContent(string ServerRelativePageUrl)
        {
            try
            {
                // Returns the first result's BaseObject. It returns null when the command produced
                // nothing or when the first element is null.
                List<CommandParameter> parameters = new List<CommandParameter>();
                parameters.Add(new CommandParameter("ServerRelativePageUrl", ServerRelativePageUrl));
                Collection<PSObject> powerShellScript = ExecuteCommandParameters("Get-PnPWikiPageContent", parameters);
                if (powerShellScript != null && powerShellScript.Count > 0 && powerShellScript[0] != null)
                {
                    return powerShellScript[0].BaseObject;
                }
                return null;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Content is dynamic, so whatever the caller passes is handed to the Content parameter as
        /// it is, and Add-PnPWikiPage creates the page at ServerRelativePageUrl.
        /// </summary>
        public void AddWikiContent(string ServerRelativePageUrl, dynamic Content)
        {
            try
            {
                List<CommandParameter> parameters = new List<CommandParameter>();
                parameters.Add(new CommandParameter("ServerRelativePageUrl", ServerRelativePageUrl));
                parameters.Add(new CommandParameter("Content", Content));
                ExecuteCommandParameters("Add-PnPWikiPage", parameters);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Unlike AddWikiContent, which uses Add-PnPWikiPage, this method sends
        /// Set-PnPWikiPageContent for the page at ServerRelativePageUrl. Failures are logged under
        /// the method's name.
        /// </summary>
        public void SetWikiContent(string ServerRelativePageUrl, string Content)
        {
            try
            {
                List<CommandParameter> parameters = new List<CommandParameter>();
                parameters.Add(new CommandParameter("ServerRelativePageUrl", ServerRelativePageUrl));
                parameters.Add(new CommandParameter("Content", Content));
                ExecuteCommandParameters("Set-PnPWikiPageContent", parameters);
            }
            catch (Exception ex)
            {
                log.Error("SetWikiContent", ex);
                throw;
            }

        }
        /// <summary>
        /// Row, Column and Xml are dynamic and passed through unchanged, so any type conversion
        /// happens during PowerShell parameter binding. Row and Column place the web part on a wiki
        /// page.
        /// </summary>
        public void AddWebPartToWiki(string ServerRelativePageUrl, dynamic Row, dynamic Column, dynamic Xml)
        {
            try
            {
                List<CommandParameter> parameters = new List<CommandParameter>();
                parameters.Add(new CommandParameter("ServerRelativePageUrl", ServerRelativePageUrl));
                parameters.Add(new CommandParameter("Row", Row));
                parameters.Add(new CommandParameter("Column", Column));
                parameters.Add(new CommandParameter("Xml", Xml));

                ExecuteCommandParameters("Add-PnPWebPartToWikiPage", parameters);
            }
            catch (Exception e)
            {
                log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// ZoneId and ZoneIndex place the web part on a classic web-part page, where
        /// AddWebPartToWiki uses Row and Column instead.
        /// </summary>
        public void AddWebPartToWebPart(string ServerRelativePageUrl, string ZoneId, dynamic ZoneIndex, dynamic Xml)
        {
            try
            {
                List<CommandParameter> parameters = new List<CommandParameter>();
                parameters.Add(new CommandParameter("ServerRelativePageUrl", ServerRelativePageUrl));
                parameters.Add(new CommandParameter("ZoneId", ZoneId));
                parameters.Add(new CommandParameter("ZoneIndex", ZoneIndex));
                parameters.Add(new CommandParameter("Xml", Xml));
                ExecuteCommandParameters("Add-PnPWebPartToWebPartPage", parameters);
            }
            catch (Exception e)
            {
                log.Error(e);
                throw;
            }
        }
        /// <summary>
        /// Returns the first result's BaseObject, or null when the command returned nothing.
        /// Identity is dynamic and passed through to the cmdlet unchanged.
        /// </summary>
        public dynamic GetWebPartXml(string ServerRelativePageUrl, dynamic Identity)
        {
            try
            {
                List<CommandParameter> parameters = new List<CommandParameter>();
                parameters.Add(new CommandParameter("ServerRelativePageUrl", ServerRelativePageUrl));
                parameters.Add(new CommandParameter("Identity", Identity));
                Collection<PSObject> powerShellScript = ExecuteCommandParameters("Get-PnPWebPartXml", parameters);
                if (powerShellScript != null && powerShellScript.Count > 0)
                {
                    return powerShellScript[0].BaseObject;
                }
                return null;
            }
            catch (Exception e)
            {
                log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Returns the whole PSObject collection rather than its BaseObjects. It returns null
        /// instead of an empty collection when no web parts came back.
        /// </summary>
        public dynamic GetWebPart(string ServerRelativePageUrl)
        {
            try
            {
                List<CommandParameter> parameters = new List<CommandParameter>();
                parameters.Add(new CommandParameter("ServerRelativePageUrl", ServerRelativePageUrl));
                Collection<PSObject> webParts = ExecuteCommandParameters("Get-PnPWebPart", parameters);
                if (webParts != null && webParts.Count > 0)
                {
                    return webParts;
                }
                return null;
            }
            catch (Exception e)
            {
                log.Error(e);
                throw e;
            }
        }
        /// <summary>
        /// Only the long-lived runspace needs releasing here, because the runspaces created per
        /// call are disposed by ExecuteCommand itself. Callers invoke this directly when they are
        /// finished with the instance.
        /// </summary>
        public void Dispose()
        {
            if (Runspace != null)
            {
                Runspace.Dispose();
            }
        }

        /// <summary>
        /// Like every ExecuteCommand call, this runs in a fresh runspace. It returns the first
        /// result's BaseObject, or null when the result is empty.
        /// </summary>
        public dynamic GetPnPConnection()
        {
            Collection<PSObject> value = ExecuteCommand("Get-PnPConnection");
            if (value.Count > 0)
            {
                return value[0].BaseObject;
            }
            return null;
        }

        /// <summary>
        /// Uses the same pattern as GetPnPConnection. It returns the first result's BaseObject, or
        /// null when the command returned nothing.
        /// </summary>
        public dynamic GetPnPContext()
        {
            Collection<PSObject> value = ExecuteCommand("Get-PnPContext");
            if (value.Count > 0)
            {
                return value[0].BaseObject;
            }
            return null;
        }

        /// <summary>
        /// Get PnP User information with role assigned details.
        /// </summary>
        public List<UserRoleDetail> GetPnPUserWithRole()
        {
            try
            {
                // Runs through ExecuteScript, so it uses the long-lived runspace rather than a
                // fresh one.
                Collection<PSObject> powerShellScript = ExecuteScript("Get-PnPUser  -WithRightsAssignedDetailed");
                List<UserRoleDetail> userWithRoles = new List<UserRoleDetail>();
                if (powerShellScript.Count > 0)
                {
                    foreach (var result in powerShellScript)
                    {
                        // Each BaseObject is serialized to JSON and read back as UserRoleDetail,
                        // which maps an object of an unknown type by matching property names.
                        // Properties with no matching name are dropped. Only five fields are then
                        // copied into a new instance, so any other UserRoleDetail members keep
                        // their default values.
                        UserRoleDetail userRole = JsonConvert.DeserializeObject<UserRoleDetail>(JsonConvert.SerializeObject(result.BaseObject));
                        UserRoleDetail roleDetail = new UserRoleDetail();
                        roleDetail.Title = userRole.Title;
                        roleDetail.Email = userRole.Email;
                        roleDetail.LoginName = userRole.LoginName;
                        roleDetail.Groups = userRole.Groups;
                        roleDetail.Permissions = userRole.Permissions;
                        userWithRoles.Add(roleDetail);
                    }
                }
                return userWithRoles;
            }
            catch(Exception ex)
            {
                log.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the first result's BaseObject, or null when the command produced nothing.
        /// </summary>
        public dynamic GetPnPAccessToken()
        {
            Collection<PSObject> value = ExecuteCommand("Get-PnPAccessToken");
            if (value.Count > 0)
            {
                return value[0].BaseObject;
            }
            return null;
        }
        /// <summary>
        /// Returns the first result's BaseObject, or null when the command produced nothing.
        /// </summary>
        public dynamic GetPnPTheme()
        {
            Collection<PSObject> value = ExecuteCommand("Get-PnPTheme");
            if (value.Count > 0)
            {
                return value[0].BaseObject;
            }
            return null;
        }

        /// <summary>
        /// This function will call PS script to change theme in sharepoint sites
        /// </summary>
        public void SetPnPTheme(string Theme, string BackgroungImage, string font)
        {
            // Theme, BackgroungImage and font become the URLs for the color palette, the
            // background image and the font scheme. All three parameters are sent on every call.
            ExecuteCommand("Set-PnPTheme", new CommandParameter("ColorPaletteUrl", Theme), new CommandParameter("BackgroundImageUrl", BackgroungImage), new CommandParameter("FontSchemeUrl", font));
        }
        
        /// <summary>
        /// This function will create directory
        /// </summary>
        public void CreateDirectory(string path)
        {
            // Creates the directory through PowerShell's New-Item in a fresh runspace rather than
            // through System.IO.
            ExecuteCommand("New-Item", new CommandParameter("ItemType", "Directory"), new CommandParameter("Path", path));
        }

        /// <summary>
        /// This function will import csv file 
        /// </summary>
        public dynamic ImportCsvFile(string path)
        {
            // The path is quoted so that spaces or quotes in it do not split the argument. For
            // example, C:\My Files\a.csv becomes Import-Csv 'C:\My Files\a.csv'. Import-Csv yields
            // one PSObject per data row, with one property per header column.
            var script = String.Format("Import-Csv {0}", QuoteForScript(path));
            return ExecuteScript(script);
        }

        /// <summary>
        /// This funcition is to Add documnet files to SharePoint site.
        /// </summary>
        public void ImportDocumentFile(string path, string folder, string fileName, dynamic value)
        {
            // Uploads the local file at path into the SharePoint folder under the name fileName,
            // with value passed as the field values for the new file.
            string command = "Add-PnPFile";
            CommandParameter[] parameters = {
                new CommandParameter("Path", path),
                new CommandParameter("Folder", folder),
                new CommandParameter("NewFileName", fileName),
                new CommandParameter("Values", value)
            };
            ExecuteCommand(command, parameters);
        }

        /// <summary>
        /// This funcition is to create site.
        /// </summary>
        public dynamic CreateSite(common.MigrateInfo MigrateInfo , common.NewsiteInfo siteInfo, string type, Web sourceWeb , string targetUser)
        {
            try
            {
                    // The result starts as an empty collection, so a type that matches no branch
                    // ends with a null return instead of an error.
                    Collection<PSObject> result = new Collection<PSObject>();
                    // Team sites choose among eight New-PnPSite parameter sets based on three
                    // facts. A non-empty description adds Description, Privacy equal to "Public"
                    // adds IsPublic, and "RegionalSettings" among the handlers adds the source
                    // web's language. For example, a public site with no description and no
                    // RegionalSettings sends Title, Type, Alias, SiteAlias and IsPublic.
                    if (type == common.Constant.TeamSite)
                    {
                        if(string.IsNullOrEmpty(siteInfo.SiteDescription))
                        {
                            // Privacy is compared with ==, which is ordinal and case-sensitive, so
                            // "public" in lower case falls into the non-public branches.
                            if (siteInfo.Privacy == "Public" && MigrateInfo.Handlers.Contains("RegionalSettings"))
                        {
                            // sourceWeb.Language must already be loaded on the CSOM Web, or
                            // reading it throws.
                            result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Type", type), new CommandParameter("Alias", siteInfo.GroupMail), new CommandParameter("SiteAlias", siteInfo.SiteAlias), new CommandParameter("IsPublic", true), new CommandParameter("-Lcid", sourceWeb.Language));
                                }
                            else if (siteInfo.Privacy == "Public")
                            {
                                result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Type", type), new CommandParameter("Alias", siteInfo.GroupMail), new CommandParameter("SiteAlias", siteInfo.SiteAlias), new CommandParameter("IsPublic", true));
                                }
                                else if (MigrateInfo.Handlers.Contains("RegionalSettings"))
                                {
                                    result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Type", type), new CommandParameter("Alias", siteInfo.GroupMail), new CommandParameter("SiteAlias", siteInfo.SiteAlias), new CommandParameter("-Lcid", sourceWeb.Language));
                            }
                            else
                            {
                                result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Type", type), new CommandParameter("Alias", siteInfo.GroupMail), new CommandParameter("SiteAlias", siteInfo.SiteAlias));
                            }
                        }
                        else
                        {
                            if (siteInfo.Privacy == "Public" && MigrateInfo.Handlers.Contains("RegionalSettings"))
                            {
                                result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Type", type), new CommandParameter("Alias", siteInfo.GroupMail), new CommandParameter("SiteAlias", siteInfo.SiteAlias), new CommandParameter("Description", siteInfo.SiteDescription), new CommandParameter("IsPublic", true), new CommandParameter("-Lcid", sourceWeb.Language));
                            }
                            else if (siteInfo.Privacy == "Public")
                            {
                                result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Type", type), new CommandParameter("Alias", siteInfo.GroupMail), new CommandParameter("SiteAlias", siteInfo.SiteAlias), new CommandParameter("Description", siteInfo.SiteDescription), new CommandParameter("IsPublic", true));
                            }
                            else if (MigrateInfo.Handlers.Contains("RegionalSettings"))
                            {
                                result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Type", type), new CommandParameter("Alias", siteInfo.GroupMail), new CommandParameter("SiteAlias", siteInfo.SiteAlias), new CommandParameter("Description", siteInfo.SiteDescription), new CommandParameter("-Lcid", sourceWeb.Language));
                            }
                            else
                            {
                                result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Type", type), new CommandParameter("Alias", siteInfo.GroupMail), new CommandParameter("SiteAlias", siteInfo.SiteAlias), new CommandParameter("Description", siteInfo.SiteDescription));
                            }
                        }
                        
                    }
                    else if (type == common.Constant.CommunicationSite)
                    {
                        // Communication sites send Url instead of Alias and SiteAlias. They choose
                        // among four parameter sets based on whether a description exists and
                        // whether RegionalSettings is among the handlers.
                        if (string.IsNullOrEmpty(siteInfo.SiteDescription) && MigrateInfo.Handlers.Contains("RegionalSettings"))
                        {
                            result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteUrl), new CommandParameter("Type", type), new CommandParameter("-Lcid", sourceWeb.Language));
                        }
                        else if (string.IsNullOrEmpty(siteInfo.SiteDescription))
                        {
                            result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteUrl), new CommandParameter("Type", type));
                        }
                        else if (MigrateInfo.Handlers.Contains("RegionalSettings"))
                        {
                            result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteUrl), new CommandParameter("Type", type),new CommandParameter("Description", siteInfo.SiteDescription), new CommandParameter("-Lcid", sourceWeb.Language));
                        }
                        else
                        {
                            result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteUrl), new CommandParameter("Type", type),new CommandParameter("Description", siteInfo.SiteDescription));
                        }
                    }
                    else if (type == common.Constant.BlankSite)
                    {
                        // A blank site is created as a communication site, with type passed as the
                        // SiteDesign value. It otherwise follows the same four-way choice as the
                        // communication-site branch.
                        if (string.IsNullOrEmpty(siteInfo.SiteDescription) && MigrateInfo.Handlers.Contains("RegionalSettings"))
                        {
                            result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle),new CommandParameter("Url", siteInfo.SiteUrl), new CommandParameter("Type", common.Constant.CommunicationSite), new CommandParameter("SiteDesign", type), new CommandParameter("-Lcid", sourceWeb.Language));
                        }
                        else if (string.IsNullOrEmpty(siteInfo.SiteDescription))
                        {
                            result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteUrl), new CommandParameter("Type", common.Constant.CommunicationSite), new CommandParameter("SiteDesign", type));
                        }
                        else if (MigrateInfo.Handlers.Contains("RegionalSettings"))
                        {
                            result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteUrl), new CommandParameter("Type", common.Constant.CommunicationSite), new CommandParameter("SiteDesign", type),new CommandParameter("Description", siteInfo.SiteDescription), new CommandParameter("-Lcid", sourceWeb.Language));
                        }
                        else
                        {
                            result = ExecuteCommand("New-PnPSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteUrl), new CommandParameter("Type", common.Constant.CommunicationSite), new CommandParameter("SiteDesign", type),new CommandParameter("Description", siteInfo.SiteDescription));
                        }
                    }
                    else if (type == common.Constant.ClassicSite && siteInfo.SiteTemplate.Equals("PWA#0", StringComparison.OrdinalIgnoreCase))
                    {
                        // This branch is reached only when type is ClassicSite and the template
                        // equals "PWA#0" in any letter case. It creates a web under the connected
                        // site with New-PnPWeb, uses SiteAlias as the relative Url, and always
                        // passes the source web's language as Locale.
                        if (string.IsNullOrEmpty(siteInfo.SiteDescription))
                        {
                            result = ExecuteCommand("New-PnPWeb", new CommandParameter("Title", siteInfo.SiteTitle),new CommandParameter("Url",siteInfo.SiteAlias),new CommandParameter("Template", siteInfo.SiteTemplate), new CommandParameter("Locale", sourceWeb.Language));
                        }
                        else
                        {
                            result = ExecuteCommand("New-PnPWeb", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteAlias), new CommandParameter("Template", siteInfo.SiteTemplate), new CommandParameter("Description", siteInfo.SiteDescription), new CommandParameter("Locale", sourceWeb.Language));
                        }
                    }
                    else if (type == common.Constant.ClassicSite && siteInfo.SiteTemplate.Equals("STS#0", StringComparison.OrdinalIgnoreCase) || type == common.Constant.TeamSiteWOGroup)
                    {
                    // Because && binds more tightly than ||, this branch runs either for a
                    // ClassicSite whose template is "STS#0" or for any TeamSiteWOGroup regardless
                    // of template. It creates a tenant site with targetUser as owner, along with
                    // the time zone and template from siteInfo.
                    if (MigrateInfo.Handlers.Contains("RegionalSettings"))
                    {
                        result = ExecuteCommand("New-PnPTenantSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteUrl), new CommandParameter("Owner", targetUser), new CommandParameter("TimeZone", siteInfo.TimeZone), new CommandParameter("Template", siteInfo.SiteTemplate), new CommandParameter("-Lcid", sourceWeb.Language));
                    }
                    else
                    {
                        result = ExecuteCommand("New-PnPTenantSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteUrl), new CommandParameter("Owner", targetUser), new CommandParameter("TimeZone", siteInfo.TimeZone), new CommandParameter("Template", siteInfo.SiteTemplate));
                    }
                    
                }
                else if (type == common.Constant.ClassicSite)
                    {
                        // Any other ClassicSite becomes a tenant site without a Template
                        // parameter. For ClassicSite, siteInfo.SiteTemplate must be non-null,
                        // because both earlier checks call Equals on it.
                        if (MigrateInfo.Handlers.Contains("RegionalSettings"))
                        {
                            result = ExecuteCommand("New-PnPTenantSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteUrl), new CommandParameter("Owner", targetUser), new CommandParameter("TimeZone", siteInfo.TimeZone), new CommandParameter("-Lcid", sourceWeb.Language));
                        }
                        else
                        {
                            result = ExecuteCommand("New-PnPTenantSite", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteUrl), new CommandParameter("Owner", targetUser), new CommandParameter("TimeZone", siteInfo.TimeZone));
                        }
                    }
                    else if (type == common.Constant.SubSite)
                    {
                        // Subsites are created with New-PnPWeb. When the source web has unique
                        // role assignments, BreakInheritance makes the new web stop inheriting
                        // permissions as well, which requires HasUniqueRoleAssignments to be
                        // loaded on sourceWeb.
                        if (string.IsNullOrEmpty(siteInfo.SiteDescription))
                        {
                            if (sourceWeb.HasUniqueRoleAssignments)
                            {
                                result = ExecuteCommand("New-PnPWeb", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteAlias), new CommandParameter("Template", siteInfo.SiteTemplate), new CommandParameter("Locale", sourceWeb.Language), new CommandParameter("BreakInheritance", true));
                            }
                            else
                            {
                                result = ExecuteCommand("New-PnPWeb", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteAlias), new CommandParameter("Template", siteInfo.SiteTemplate), new CommandParameter("Locale", sourceWeb.Language));
                            }
                        }
                        else
                        {
                            if (sourceWeb.HasUniqueRoleAssignments)
                            {
                                result = ExecuteCommand("New-PnPWeb", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteAlias), new CommandParameter("Template", siteInfo.SiteTemplate), new CommandParameter("Description", siteInfo.SiteDescription), new CommandParameter("Locale", sourceWeb.Language), new CommandParameter("BreakInheritance", true));
                            }
                            else
                            {
                                result = ExecuteCommand("New-PnPWeb", new CommandParameter("Title", siteInfo.SiteTitle), new CommandParameter("Url", siteInfo.SiteAlias), new CommandParameter("Template", siteInfo.SiteTemplate), new CommandParameter("Description", siteInfo.SiteDescription), new CommandParameter("Locale", sourceWeb.Language));
                            }
                        }

                    }
                // Returns the first object emitted by the creation cmdlet. It returns null when
                // nothing came back, which includes the case where no branch matched.
                if (result.Count > 0)
                    {
                        return result[0].BaseObject;
                    }
                    return null;
            
            }
            catch (Exception ex)
            {
                // The error is logged under the method's name and rethrown, so callers still
                // receive the original exception.
                log.Error("CreateSite", ex);
                throw;
            }
        }
        
        public void UpdateLookupField(string list, int itemId ,string value)
        {
            try
            {
                // Sends value for the item whose id is itemId in the list named list. Failures are
                // logged under the method's name and rethrown.
                ExecuteCommand("Set-PnPListItem", new CommandParameter("List", list), new CommandParameter("Identity", itemId), new CommandParameter("Value", value));
            }
            catch (Exception ex)
            {
                log.Error("UpdateLookupField", ex);
                throw;
            }
        }
        public dynamic InvokePnPQuery()
        {
            // Runs through ExecuteScript in the long-lived runspace, whereas addAttachmenttoList
            // sends Invoke-PnPQuery through ExecuteCommand. The raw result collection is returned.
            return ExecuteScript("Invoke-PnPQuery");
        }

        /// <summary>
        /// To enableCustomAction in site.
        /// </summary>
        public void EnableCustomAction(string siteUrl)
        {
            try
            {
                // Sends Set-PnPSite for the site at siteUrl with the flag value false. The current
                // setting can be read back with GetCustomActionEnabled.
                ExecuteCommand("Set-PnPSite", new CommandParameter("Identity", siteUrl), new CommandParameter("DenyAndAddCustomizePages", false));
            }
            catch (Exception e)
            {
                log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// To Set TenantAdmin as site collection admin
        /// </summary>
        public void SetTenantAdminAsSiteAdmin(string siteUrl,string userName)
        {
            try
            {
                // Both the site URL and the user name are quoted before being placed into the
                // script text. Failures are logged at Info and rethrown.
                ExecuteScript("Set-PnPTenantSite -Url " + QuoteForScript(siteUrl) + " -Owners " + QuoteForScript(userName));
            }
            catch(Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }

        /// <summary>
        /// To add list item 
        /// </summary>
        public dynamic AddPnPListItem(string listTitle, Hashtable values)
        {
            try
            {
                // The Hashtable maps field names to values and is passed unchanged as the Values
                // parameter. The first result's BaseObject is returned.
                var powerShellScript = ExecuteCommand("Add-PnPListItem", new CommandParameter("List", listTitle), new CommandParameter("Values", values));
                if (powerShellScript.Count > 0)
                {
                    return powerShellScript[0].BaseObject;
                }
                return null;
            }
            catch(Exception ex)
            {
                // Unlike most methods here, a failure is logged and turned into a null return, so
                // callers cannot tell a failed add apart from a command that produced no output.
                log.Info(ex);
                return null;
            }

        }

        /// <summary>
        /// creating new batch
        /// </summary>
        public dynamic NewPnPBatch()
        {
            try
            {
                // The batch object is returned so callers can pass it to later commands and
                // finally to InvokePnPBatch. Both an empty result and a failure produce null.
                var PnPBatch = ExecuteCommand("New-PnPBatch");
                if (PnPBatch.Count > 0)
                {
                    return PnPBatch[0].BaseObject;
                }
                return null;
            }
            catch(Exception ex)
            {
                log.Info(ex);
                return null;
            }
        }
        
        /// <summary>
        /// To execute batch
        /// </summary>
        public void InvokePnPBatch(dynamic Batch)
        {
            try
            {
                // Batch is passed unchanged as the Batch parameter. Failures are logged at Info
                // and rethrown.
                ExecuteCommand("Invoke-PnPBatch", new CommandParameter("Batch", Batch));
            }
            catch(Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }

        public void RegisterPnPAppCatalogSite(string AppCatalogUrl, string Owner, int TimeZoneId)
        {
            try
            {
                // TimeZoneId is passed as an int. Failures are logged at Info and rethrown.
                ExecuteCommand("Register-PnPAppCatalogSite", new CommandParameter("Url", AppCatalogUrl), new CommandParameter("Owner", Owner), new CommandParameter("TimeZoneId", TimeZoneId));
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }
        public void AddPnPSiteCollectionAppCatalog(string SiteUrl)
        {
            try
            {
                // Sends Add-PnPSiteCollectionAppCatalog with SiteUrl as the Site parameter.
                // Failures are logged at Info and rethrown.
                ExecuteCommand("Add-PnPSiteCollectionAppCatalog", new CommandParameter("Site", SiteUrl));
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }

        public dynamic GetTenantAppCatalogUrl()
        {
            try
            {
                // Returns the raw result collection rather than unwrapping the URL from it.
                return ExecuteCommand("Get-PnPTenantAppCatalogUrl");
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }

        public void RegisterHubSite(string SiteUrl)
        {
            try
            {
                // Sends Register-PnPHubSite with SiteUrl as the Site parameter. Failures are
                // logged at Info and rethrown.
                ExecuteCommand("Register-PnPHubSite", new CommandParameter("Site", SiteUrl));
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }

        public void UnRegisterHubSite(string SiteUrl)
        {
            try
            {
                // Sends Unregister-PnPHubSite, the counterpart of RegisterHubSite, with SiteUrl as
                // the Site parameter.
                ExecuteCommand("Unregister-PnPHubSite", new CommandParameter("Site", SiteUrl));
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }

        public void AddHubAssociateSite(string SiteUrl, string HubSiteUrl)
        {
            try
            {
                // SiteUrl is associated with the hub site at HubSiteUrl.
                ExecuteCommand("Add-PnPHubSiteAssociation", new CommandParameter("Site", SiteUrl), new CommandParameter("HubSite", HubSiteUrl));
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }

        public void RemoveHubAssociateSite(string SiteUrl)
        {
            try
            {
                // Sends Remove-PnPHubSiteAssociation with SiteUrl as the Site parameter. Failures
                // are logged at Info and rethrown.
                ExecuteCommand("Remove-PnPHubSiteAssociation", new CommandParameter("Site", SiteUrl));
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }

        public void AddListAlert(string Title, string List, dynamic Frequency, dynamic ChangeType, dynamic Deliverymethod, dynamic User, string Filter, dynamic Time)
        {
            try
            {
                // Title, List, Frequency, ChangeType and Deliverymethod are always sent. User,
                // Filter and Time are added only when they are non-null, so the cmdlet receives
                // only the parameters the caller supplied.
                List<CommandParameter> parameters = new List<CommandParameter>();
                parameters.Add(new CommandParameter("Title", Title));
                parameters.Add(new CommandParameter("List", List));
                parameters.Add(new CommandParameter("Frequency", Frequency));
                parameters.Add(new CommandParameter("ChangeType", ChangeType));
                parameters.Add(new CommandParameter("Deliverymethod", Deliverymethod));
                if (User != null)
                {
                    parameters.Add(new CommandParameter("User", User));
                }
                if (Filter != null)
                {
                    parameters.Add(new CommandParameter("Filter", Filter));
                }
                if (Time != null)
                {
                    parameters.Add(new CommandParameter("Time", Time));
                }
                ExecuteCommandParameters("Add-PnPAlert", parameters);
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }
        
        public dynamic GetPnPFile(string url)
        {
            try
            {
                // Directory.CreateDirectory does nothing when the folder already exists, so
                // repeated downloads reuse the same folder.
                Directory.CreateDirectory(common.Constant.DocumentDownloadPath);
                // The local file name is the last segment of url. For example, "/sites/a/Shared
                // Documents/r.docx" gives "r.docx". All three values are quoted before being
                // inserted into the script.
                var script = "Get-PnPFile -Url " + QuoteForScript(url) + " -Path " + QuoteForScript(common.Constant.DocumentDownloadPath) + " -FileName " + QuoteForScript(Path.GetFileName(url)) + " -AsFile";
                return ExecuteScript(script);
            }
            catch(Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }

        public dynamic GetPnPList()
        {
            try
            {
                // Runs in the long-lived runspace and returns the raw result collection.
                var script = "Get-PnPList";
                return ExecuteScript(script);
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }

        public void AddPnPFile(string FilePath, string FolderPath)
        {
            try
            {
                // Both paths are quoted before being inserted into the script text. Failures are
                // logged at Info and rethrown.
                var script = "Add-PnPFile -Path " + QuoteForScript(FilePath) + " -Folder " + QuoteForScript(FolderPath);
                ExecuteScript(script);
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }
        public dynamic GetPnPPowershell()
        {
            try
            {
                // Returns the raw collection from the query for the installed PnP.PowerShell
                // module.
                var getValue = ExecuteCommand("Get-InstalledModule",new CommandParameter("Name" , "PnP.PowerShell"));
                ExecuteCommand("Get-InstalledModule", new CommandParameter("Name", "PnP.PowerShell") ,new CommandParameter("RequiredVersion", "1.7.0"));
                return getValue;
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }

        public PSObject GetHubSiteDetail(string ID)
        {
            try
            {
                // select trims each hub site to the listed properties and produces a custom
                // object. That is why the PSObject itself is returned rather than its BaseObject,
                // and why callers read values through Properties.
                var script = "Get-PnPHubSite -Identity " + QuoteForScript(ID) + " | select HideNameInNavigation, Title,LogoUrl,RequiresJoinApproval,ID,Description,EnablePermissionsSync";

                Collection<PSObject> getHubSite = ExecuteScript(script);
                if(getHubSite != null && getHubSite.Count > 0)
                {
                    return getHubSite[0];
                }
                return null;
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }
        
        public void SetHubSiteDetail(string Id, string Title, string HideNameInNavigation, string RequiresJoinApproval, string Description, string EnablePermissionsSync, string LogoUrl = null)
        {
            try
            {
                List<CommandParameter> parameters = new List<CommandParameter>();
                parameters.Add(new CommandParameter("Identity", Id));
                // Each flag arrives as text. "true" and "False" parse in any letter case, but null
                // throws ArgumentNullException and any other text throws FormatException, both
                // before any command runs.
                parameters.Add(new CommandParameter("HideNameInNavigation", Boolean.Parse(HideNameInNavigation)));
                parameters.Add(new CommandParameter("RequiresJoinApproval", Boolean.Parse(RequiresJoinApproval)));
                parameters.Add(new CommandParameter("EnablePermissionsSync", Boolean.Parse(EnablePermissionsSync)));
                // Title, Description and LogoUrl are sent only when non-null, and LogoUrl defaults
                // to null.
                if (Title != null)
                {
                    parameters.Add(new CommandParameter("Title", Title));
                }
                if (Description != null)
                {
                    parameters.Add(new CommandParameter("Description", Description));
                }
                if(LogoUrl != null)
                {
                    parameters.Add(new CommandParameter("LogoUrl", LogoUrl));
                }
                ExecuteCommandParameters("Set-PnPHubSite", parameters);
            }
            catch (Exception ex)
            {
                log.Info(ex);
                throw;
            }
        }

        public async Task<dynamic> checkSiteAvailable(string siteAlias, string siteUrl, string type)
        {
            try
            {
                Collection<PSObject> powerShellScript = new Collection<PSObject>();
                // Team, communication and blank sites are checked by alias. Every other type is
                // checked by looking up its full URL.
                if (type == common.Constant.TeamSite || type == common.Constant.CommunicationSite || type == common.Constant.BlankSite)
                {
                    powerShellScript = ExecuteCommand("Get-PnPIsSiteAliasAvailable", new CommandParameter("Identity", siteAlias));
                    // The cast to dynamic lets Value be read from the IsAvailable property without
                    // knowing its type. An empty result, or a null first element, yields false.
                    return powerShellScript.Count > 0 && powerShellScript[0] != null ? ((dynamic)powerShellScript[0].Properties["IsAvailable"]).Value : false;

                }
                else
                {
                    powerShellScript = ExecuteCommand("Get-PnPTenantSite", new CommandParameter("Identity", siteUrl));
                    // Any result means a site already exists at that URL, so the method returns
                    // false. An empty result returns true.
                    return powerShellScript.Count > 0 && powerShellScript[0] != null ? false : true;
                }
            }
            catch (Exception ex)
            {
                log.Error("checkSiteAvailable", ex);
                throw;
            }
        }
    }
}
