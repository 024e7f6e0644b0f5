/*
 * Exposes HTTP endpoints that resolve a Node library entry file from configuration and request
 * fields, then pass an action name and input string to ActionExecutor. Execute needs an
 * authenticated caller and checks the role claim or the authorization service first. The anonymous
 * variants skip that check and, for mail and SharePoint actions, rewrite the input JSON to carry
 * server-side settings and stored credentials. Each entry point that takes libKey or indexFileName
 * formats them into nodeConfig.LibraryPath, normalizes the result with Path.GetFullPath, and
 * returns 400 unless IsInsideLibraryFolder accepts it. Other endpoints stream report files,
 * register full-access users, and read or set the log4net threshold.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Common;
using Common.Modals;
using Common.Security;
using Common.Security.Authorization;
using Jering.Javascript.NodeJS;
using DravaRex;
using log4net;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;

namespace DravaRex.Controllers
{
    /// <summary>
    /// Every action inherits this scheme unless it is marked AllowAnonymous, so only Execute,
    /// ExecuteLibFunctionForTest, SetLogLevel and GetLogLevel require an authenticated caller.
    /// </summary>
    [Authorize(AuthenticationSchemes = "CustomAuthenticationScheme")]
    public class CommandsController : ControllerBase
    {
        private readonly IAuthorizationService _authorizationService;        
        private INodeJSService _nodeService;
        private readonly NodeConfig nodeConfig;
        private readonly CommonDBSettings SqlSettings;
        /// <summary>
        /// These three are static, so every controller instance shares them, and they are not
        /// assigned in this class. getPbiReportFile reads whichever one matches the report type,
        /// and a null path makes ReadAllBytes throw.
        /// </summary>
        public static string AdAuditPBixFilePath;
        public static string FsAuditPBixFilePath;
        public static string LogonAuditPBixFilePath;
        /// <summary>
        /// These come from optional constructor arguments, so either may be null.
        /// ExecuteLibFunctionForTest checks the mailbox settings for null before reading
        /// ServiceHost, while ExecuteAnonymous copies both into the input as they are.
        /// </summary>
        public MailBoxMigrationSettings _mailBoxMigrationSettings;
        public SharepointMigrationSettings _sharepointMigrationSettings;
        private readonly ILog _log;
        public CommandsController(IAuthorizationService authorizationService,
            INodeJSService nodeServices, NodeConfig nodeConfig,
            CommonDBSettings SqlSettings,ILog _log, MailBoxMigrationSettings mailBoxMigrationSettings = null,SharepointMigrationSettings sharepointMigrationSettings = null)
        {
            _authorizationService = authorizationService;
            _nodeService = nodeServices;
            this.nodeConfig = nodeConfig;
            this.SqlSettings = SqlSettings;
            _mailBoxMigrationSettings = mailBoxMigrationSettings;
            _sharepointMigrationSettings = sharepointMigrationSettings;
            this._log = _log;
        }

        /// <summary>
        /// Runs an action for an authenticated caller. A role claim equal to GlobalAdminRole
        /// (compared case-insensitively) skips the per-action check; any other role is decided by
        /// the authorization service from the user, action and input.
        /// </summary>
        [HttpPost]
        public async Task<object> Execute([FromBody] Command data)
        {
            string action = data.actionName;
            string input = data.input;
            // FindFirst returns null when the principal has no Role claim, so .Value throws and
            // the request fails before any authorization decision.
            string role = User.FindFirst(ClaimTypes.Role).Value;
            bool status = false;
            if (role.Equals(nodeConfig.GlobalAdminRole, StringComparison.OrdinalIgnoreCase))
            {
                status = true;
            }
            else
            {
                 status = await _authorizationService.AuthorizeActionAsync(User, action, input);                                     
            }

            if (status == false)
            {
                // The UnauthorizedResult is returned as the action's value, and MVC executes it as
                // an IActionResult, producing a 401.
                return new UnauthorizedResult();
            }

            string libKey = nodeConfig.DefaultLibKey;
            string indexFileName = nodeConfig.DefaultIndexFileName;
            // A libKey or indexFileName supplied by the client overrides the configured default,
            // and any non-null JSON value is accepted through ToString.
            if(data.libKey!=null)
            {
                libKey = data.libKey.ToString();
            }
            if (data.indexFileName != null)
            {
                indexFileName = data.indexFileName.ToString();
            }
            // LibraryPath is a format string with slots {0} and {1}; for example, libKey "A" and
            // index "index.js" fill them. GetFullPath then resolves any ".." segments, so the
            // containment check sees the final target.
            string nodeFilePath = System.IO.Path.GetFullPath(string.Format(nodeConfig.LibraryPath, libKey, indexFileName));
            if (!nodeConfig.IsInsideLibraryFolder(nodeFilePath))
            {
                return BadRequest();
            }
            // The executor's result is serialized here, so this endpoint returns a JSON string
            // rather than the raw object returned by ExecuteLibFunctionForTest.
            return JsonConvert.SerializeObject(await ActionExecutor.ExecuteCommand(action, input, nodeFilePath, _nodeService));
        }

        /// <summary>
        /// Uses the same path resolution as Execute but makes no authorization check. For the mail
        /// and SharePoint action families, the input JSON is deserialized into a typed model,
        /// filled with server-side settings, and serialized back before execution.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<object> ExecuteAnonymous([FromBody] dynamic data)
        {
            try
            {
                _log.Info((string)data.actionName);
                // If actionName is absent, action is null and the Contains tests below throw; if
                // input is absent, the input.ToString() calls in those branches throw.
                string action = data.actionName;
                string input = data.input;
                string libKey = nodeConfig.DefaultLibKey;
                string indexFileName = nodeConfig.DefaultIndexFileName;
                if (data.libKey != null)
                {
                    libKey = data.libKey.ToString();
                }
                if (data.indexFileName != null)
                {
                    indexFileName = data.indexFileName.ToString();
                }
                string nodeFilePath = Path.GetFullPath(string.Format(nodeConfig.LibraryPath, libKey, indexFileName));
                if (!nodeConfig.IsInsideLibraryFolder(nodeFilePath))
                {
                    return BadRequest();
                }
                // This is a substring test, so any action name containing "Mail" gets the mail
                // settings. The block is separate from the SharePoint chain below, so a name
                // matching both is rewritten twice: first as MailExportImportInfo, then as the
                // SharePoint model.
                if (action.Contains("Mail"))
                {
                    MailExportImportInfo commonInfo = JsonConvert.DeserializeObject<MailExportImportInfo>(input.ToString());
                    commonInfo.SQLSettings = SqlSettings;
                    commonInfo.nodeConfig = nodeConfig;
                    commonInfo.MailBoxMigrationSettings = _mailBoxMigrationSettings;
                    input = JsonConvert.SerializeObject(commonInfo);
                }
                // The chain runs from specific to general, and the final "Sp_" branch would also
                // match these names, so it must stay last. Contains is case-sensitive, so
                // "Sp_MigrateSharePoint" does not match the "Sp_migrate" test.
                if (action.Contains("Sp_MigrateSharePoint"))
                {
                    // A relative path is resolved against the process's current directory by
                    // GetFullPath, not against the application's base folder.
                    string FilePath = Path.GetFullPath("./JalviMex_Migration_Manager_DB.db");
                    SharePointInfo commonInfo = JsonConvert.DeserializeObject<SharePointInfo>(input.ToString());
                    commonInfo.SQLSettings = SqlSettings;
                    commonInfo.NodeConfig = nodeConfig;
                    commonInfo.SharepointMigrationSettings = _sharepointMigrationSettings;
                    // When a stored record exists for SourceKey, its username and decrypted
                    // password replace the client's values. When no record is found, whatever the
                    // client sent in those fields stays in place.
                    var sharepointUInfo = DBManagerV2.GetSharepointUserDetail(commonInfo.SourceKey,FilePath);
                    if(sharepointUInfo != null)
                    {
                        commonInfo.SourceUsername = sharepointUInfo.UserName;
                        commonInfo.SourcePassword = EncryptDecrypt.Decryption(sharepointUInfo.Password);
                    }
                    // A job instance keyed by the request's JobId is registered with JobManager
                    // before the Node action is started.
                    SPJobInstance sPJob = new SPJobInstance()
                    {
                        Command = "createInstance",
                        instanceKey = commonInfo.JobId
                    };
                    JobManager.ManageSPJobInstance(JsonConvert.SerializeObject(sPJob));
                    input = JsonConvert.SerializeObject(commonInfo);
                }
                else if (action.Contains("Sp_migrate"))
                {
                    string FilePath = Path.GetFullPath("./JalviMex_Migration_Manager_DB.db");
                    MigrateInfo commonInfo = JsonConvert.DeserializeObject<MigrateInfo>(input.ToString());
                    commonInfo.SQLSettings = SqlSettings;
                    commonInfo.NodeConfig = nodeConfig;
                    commonInfo.SharepointMigrationSettings = _sharepointMigrationSettings;
                    var sharepointUInfo = DBManagerV2.GetSharepointUserDetail(commonInfo.SourceKey, FilePath);
                    if (sharepointUInfo != null)
                    {
                        commonInfo.SourceUsername = sharepointUInfo.UserName;
                        commonInfo.SourcePassword = EncryptDecrypt.Decryption(sharepointUInfo.Password);
                    }
                    input = JsonConvert.SerializeObject(commonInfo);
                }
                else if(action.Equals("Sp_SharepointUserValidation"))
                {
                    var SPUserInfo = JsonConvert.DeserializeObject<SPUserDetailInfo>(input.ToString());
                    SPUserInfo.Password = Common.EncryptDecrypt.Decryption(SPUserInfo.Password);
                    input = JsonConvert.SerializeObject(SPUserInfo);
                }
                else if (action.Contains("Sp_") && !(action.Equals("Sp_GetMigrationStatus") || action.Equals("Sp_StopMigration") || action.Equals("Sp_GetConnectionStatus") || action.Equals("Sp_DeleteSPInstance") || action.Equals("Sp_InstallModule")))
                {
                    CommonSiteInfo commonInfo = JsonConvert.DeserializeObject<CommonSiteInfo>(input.ToString());
                    commonInfo.NodeConfig = nodeConfig;
                    commonInfo.SharepointMigrationSettings = _sharepointMigrationSettings;
                    input = JsonConvert.SerializeObject(commonInfo);
                }
                return JsonConvert.SerializeObject(await ActionExecutor.ExecuteCommand(action, input, nodeFilePath, _nodeService));
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Only the exact, case-sensitive values "FsAudit_" and "LogonAudit_" select their reports.
        /// Any other value, including null or a missing query, returns the AD audit report.
        /// </summary>
        [HttpGet]
        [AllowAnonymous]
        public async Task<object> getPbiReportFile([FromQuery] string reportType)
        {
            try
            {
                string reportName = string.Empty;
                string filePath = string.Empty;
                if (reportType == "FsAudit_")
                {
                    reportName = Constant.FileServerAuditorReports;
                    filePath = FsAuditPBixFilePath;
                }
                else if(reportType == "LogonAudit_")
                {
                    reportName = Constant.LogonAuditorReports;
                    filePath = LogonAuditPBixFilePath;
                }
                else
                {
                    reportName = Constant.AdAuditorReports;
                    filePath = AdAuditPBixFilePath;
                }
                // The whole report file is loaded into memory before the response is built.
                byte[] data = System.IO.File.ReadAllBytes(filePath);
                return File(data, "application/pbxi",reportName + ".pbix");
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Checks the posted AD credentials through the Node library, then stores a full-access
        /// user. When the user table is empty, the first user is added with no caller check.
        /// Otherwise the user must not already exist and the caller must hold GlobalAdminRole.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<object> AddGlobalAdmin([FromBody] AdUser json)
        {
            // ExecuteCommand's Task is serialized without being awaited, so the JSON holds the
            // Task's properties and the payload is read back from its Result member. Reading
            // Result during serialization blocks until the command finishes.
            var adUserResult = JsonConvert.SerializeObject(ActionExecutor.ExecuteCommand("AdAudit_GetAuthenticateAdUser", JsonConvert.SerializeObject(json), null,null));
            dynamic adUser = JsonConvert.DeserializeObject<dynamic>(adUserResult);
            string domainName = adUser.Result.domainName.ToString();
            string userId = adUser.Result.userGuid.ToString();
            string userName = adUser.Result.userName.ToString();
            // bool.Parse accepts only "True" or "False" (case-insensitive). Any field missing from
            // Result makes its ToString call above throw first.
            bool isAuthenticated = bool.Parse(adUser.Result.isAuthenticated.ToString());
            string message = adUser.Result.message.ToString();

            if (isAuthenticated)
            {
                string role = string.Empty;
                List<Common.Modals.User> users = DBManagerV2.GetAllDataFromUserTableDB(SqlSettings.UserTableName);
                if (users != null && users.Count > 0)
                {
                    // Duplicates are matched by UserId only, and this check runs before the role
                    // check, so an existing user gets this reply whatever the caller's role.
                    Common.Modals.User existingUser = users.Find(x => x.UserId == userId);
                    if (existingUser != null)
                    {
                        return "User already exists";
                    }
                    // The null-conditional is needed because the endpoint allows anonymous calls
                    // and the principal may have no Role claim; that case counts as not an admin.
                    if (!string.Equals(User.FindFirst(ClaimTypes.Role)?.Value, nodeConfig.GlobalAdminRole, StringComparison.OrdinalIgnoreCase))
                    {
                        return new UnauthorizedResult();
                    }
                    // Element 0 of the full-access role list becomes the stored role, paired with
                    // a single wildcard "*" permission.
                    role = RoleManager.GetFullAccessRole()[0];
                    List<Permission> prm = new List<Permission>();
                    prm.Add(new Permission("*", "", "")
                    {
                        ClaimType = "Permission"
                    });
                    Common.Modals.User user = new Common.Modals.User()
                    {
                        Id = userId,
                        Name = userName,
                        TenantId = domainName,
                        UserId = userId,
                        UserPermissions = prm,
                        UserRole = role
                    };

                    // A new DBManager is built from the SQL settings and node config for each
                    // insert.
                    DBManager dbManager = new DBManager(SqlSettings, nodeConfig);
                    user = dbManager.AddUser(user);

                    return "User successfully added";
                }
                else
                {
                    // This is the bootstrap case. With a null or empty user list, the
                    // authenticated AD user is stored as full-access, and the authentication
                    // message is returned instead of a success text.
                    role = RoleManager.GetFullAccessRole()[0];
                    List<Permission> prm = new List<Permission>();
                    prm.Add(new Permission("*", "", "")
                    {
                        ClaimType = "Permission"
                    });
                    Common.Modals.User user = new Common.Modals.User()
                    {
                        Id = userId,
                        Name = userName,
                        TenantId = domainName,
                        UserId = userId,
                        UserPermissions = prm,
                        UserRole = role
                    };

                    DBManager dbManager = new DBManager(SqlSettings, nodeConfig);
                    user = dbManager.AddUser(user);
                    return message;
                }
            }
            else
            {
                return message;
            }
        }

        /// <summary>
        /// Unlike Execute, the result is returned without serialization, and the mailbox
        /// ServiceHost is forwarded when those settings exist. Because this method calls ToString
        /// on them, a missing actionName or input throws before any path is resolved.
        /// </summary>
        [HttpPost]
        public async Task<object> ExecuteLibFunctionForTest([FromBody] dynamic data)
        {
            try
            {
                _log.Info(data.actionName.ToString());
                string action = data.actionName.ToString();
                string input = data.input.ToString();
                string libKey = nodeConfig.DefaultLibKey;
                string indexFileName = nodeConfig.DefaultIndexFileName;
                if (data.libKey != null)
                {
                    libKey = data.libKey.ToString();
                }
                if (data.indexFileName != null)
                {
                    indexFileName = data.indexFileName.ToString();
                }
                string nodeFilePath = Path.GetFullPath(string.Format(nodeConfig.LibraryPath, libKey, indexFileName));
                if (!nodeConfig.IsInsideLibraryFolder(nodeFilePath))
                {
                    return BadRequest();
                }
                if (_mailBoxMigrationSettings != null)
                {
                    return await ActionExecutor.ExecuteCommand(action, input, nodeFilePath, _nodeService, _mailBoxMigrationSettings.ServiceHost);                    
                }                
                return await ActionExecutor.ExecuteCommand(action, input, nodeFilePath, _nodeService);
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Only the exact strings "Error" and "Info" change the repository-wide threshold; any
        /// other value leaves it unchanged but is still logged. The message is written at both
        /// levels so it appears under either threshold.
        /// </summary>
        [HttpPost]
        public void SetLogLevel([FromQuery] string level)
        {
            if(level == "Error")
            {
                log4net.LogManager.GetRepository().Threshold = log4net.Core.Level.Error;
            }
            else if(level == "Info")
            {
                log4net.LogManager.GetRepository().Threshold = log4net.Core.Level.Info;
            }
            _log.Info("set log level " + level);
            _log.Error("set log level " + level);
        }

        /// <summary>
        /// Reads the threshold of the default repository, the same one SetLogLevel changes.
        /// </summary>
        [HttpGet]
        public string GetLogLevel()
        {
            return log4net.LogManager.GetRepository().Threshold.Name;
        }

        /// <summary>
        /// Uses the same resolution and call as ExecuteLibFunctionForTest but needs no
        /// authentication, writes no log entry and does not pass ServiceHost.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        public async Task<object> ExecuteLibFunctionFromService([FromBody] dynamic data)
        {
            try
            {
                string action = data.actionName.ToString();
                string input = data.input.ToString();
                string libKey = nodeConfig.DefaultLibKey;
                string indexFileName = nodeConfig.DefaultIndexFileName;
                if (data.libKey != null)
                {
                    libKey = data.libKey.ToString();
                }
                if (data.indexFileName != null)
                {
                    indexFileName = data.indexFileName.ToString();
                }
                string nodeFilePath = Path.GetFullPath(string.Format(nodeConfig.LibraryPath, libKey, indexFileName));
                if (!nodeConfig.IsInsideLibraryFolder(nodeFilePath))
                {
                    return BadRequest();
                }
                return await ActionExecutor.ExecuteCommand(action, input, nodeFilePath, _nodeService);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpGet]
        [AllowAnonymous]
        public async Task<object> ExportNetworkData([FromQuery] string includeExternalNetwork)
        {
            try
            {
                // The library key and index file are fixed here rather than taken from the
                // request, and the query value is passed as the raw input string.
                string filePath = Path.GetFullPath(string.Format(nodeConfig.LibraryPath, "YammerMigration", "index.js"));
                dynamic res = await ActionExecutor.ExecuteCommand("exportNetworkData", includeExternalNetwork, filePath, _nodeService);
                // The Node result is deserialized as FileData, and its data member becomes the
                // body of the zip download.
                var fileData = JsonConvert.DeserializeObject<FileData>(res);
                return File(fileData.data, "application/zip", "export.zip");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        [HttpGet]
        [AllowAnonymous]
        public FileResult DownloadAuditReport([FromQuery] string fileName,string auditor,string reportName)
        {
            HttpContext.Response.ContentType = "application/zip";
            // Path.GetFileName drops any directory parts from auditor and fileName. For example,
            // "../x/report.zip" becomes "report.zip", keeping the target under
            // ./Products/{auditor}/ExportReport.
            string AuditorReportPath = string.Format(@"./Products/{0}/ExportReport/{1}", Path.GetFileName(auditor), Path.GetFileName(fileName));
            // The bytes are read into the result before the file is deleted, so the response can
            // still be sent, but a second request for the same name fails. A missing file throws
            // in ReadAllBytes, so the Exists test only guards the delete.
            FileResult result = File(System.IO.File.ReadAllBytes(AuditorReportPath), "application/zip", reportName + ".zip");
            if (System.IO.File.Exists(AuditorReportPath))
            {
                System.IO.File.Delete(AuditorReportPath);
            }
            return result;
        }

        // -- Dll Command

        [AllowAnonymous]
        [HttpPost]
        public async Task<object> ExecuteAnonymousDll([FromBody] dynamic data)
        {

            try
            {
                // The app name, DLL path, action and input come from the request as sent and go
                // straight to DllExecuteCommand, without the library-path resolution used by the
                // Node entry points.
                string action = data.actionName;
                string input = data.input;
                string dllPath = data.dllPath;
                string appName = data.appName;
                return await ActionExecutor.DllExecuteCommand(appName, dllPath, action, input);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
