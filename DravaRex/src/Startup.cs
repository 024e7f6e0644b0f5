/*
 * Sets up the web host for several application profiles, chosen by the CommonProps:AppName
 * setting. ConfigureServices reads configuration and builds settings objects, then pushes paths
 * and keys into static members of shared helpers and initializes the database layer. It then
 * registers singletons, the Node.js service, five JWT bearer schemes, the scheduler and CORS.
 * Configure then builds the request pipeline. The static Configuration is set in the constructor
 * before either method runs, and the TokenAuthOptions field is filled in ConfigureServices before
 * ConfigureCustomJwtBearer reads it. Both methods log any exception as fatal and rethrow it, so a
 * bad setting stops startup.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Xml;
using DravaRex.Controllers;
using Common;
using Common.CSharpTimer;
using Common.Security.Authentication.Token;
using Common.Modals;
using Jering.Javascript.NodeJS;
using log4net;
using log4net.Repository;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using log4net.Config;
using Common.Scheduler;
using Common.Service;
using Common.Storage;
using Common.Utils;
using PowerBiCoreSvc.Controllers.IntegrationHandler;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using System.Net;
using System.Threading.Tasks;

namespace DravaRex
{
    public class Startup
    {
        /// <summary>
        /// Static logger shared by every Startup instance; it is also registered as the ILog
        /// singleton further down, so injected ILog instances write through it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(Startup));
        /// <summary>
        /// Null until ConfigureServices assigns it; ConfigureCustomJwtBearer reads its key,
        /// audience and issuer, so it must be set before that scheme's options are built.
        /// </summary>
        private TokenAuthOptions TokenAuthOptions;
        public Startup(IConfiguration configuration)
        {
            // Assigning the static property means the most recently constructed Startup decides
            // what Startup.Configuration returns everywhere in the process.
            Configuration = configuration;
        }

        /// <summary>
        /// Public and static, so any code can read settings through Startup.Configuration without
        /// injection.
        /// </summary>
        public static IConfiguration Configuration { get; set; }

        // This method gets called by the runtime. Use this method to add services to the container.
        public void ConfigureServices(IServiceCollection services)
        {
            // Any exception in this block is logged as fatal and rethrown, so the host fails to
            // start instead of running half configured.
            try
            {
                var log4netconfigXML = new XmlDocument();

                // The relative file name resolves against the current working directory; a missing
                // or malformed file throws here and stops startup through the catch below.
                log4netconfigXML.Load("log4net.config");

                // Configure log4net 
                ILoggerRepository repo = LogManager.CreateRepository(System.Reflection.Assembly.GetEntryAssembly(), typeof(log4net.Repository.Hierarchy.Hierarchy));

                // Uses only the root log4net element of the loaded document as the configuration
                // for the new repository.
                XmlConfigurator.Configure(repo, log4netconfigXML["log4net"]);
                // With the threshold at Error, Info messages such as "Application - started" and
                // the later "Sqlite db created" are filtered out by the repository this applies
                // to.
                LogManager.GetRepository().Threshold = log4net.Core.Level.Error;
                log.Info("Application - started");

                // The empty default leaves Authority, ClientId and TenantId null when ClientId is
                // absent, and the JWT schemes below then use those nulls.
                AzureAdOptions azureAdOptions = new AzureAdOptions();
                // Authority is treated as a format string, so an Authority template ending in
                // "/{0}/v2.0" gets the TenantId value in place of {0}; a missing Authority key
                // makes String.Format throw.
                if (Configuration["AzureAd:ClientId"] != null)
                {
                    azureAdOptions = new AzureAdOptions()
                    {
                        Authority = String.Format(Configuration["AzureAd:Authority"], Configuration["AzureAd:TenantId"]),
                        ClientId = Configuration["AzureAd:ClientId"],
                        TenantId = Configuration["AzureAd:TenantId"]
                    };
                }


                // Endpoint routing is turned off because Configure uses UseMvc with a route
                // template, which needs the older routing.
                services.AddMvc(option => option.EnableEndpointRouting = false);

                // Settings used by every profile. DBPath joins the absolute form of DatabasePath
                // with DatabaseName, so "data" and "app.db" under working directory W give
                // W/data/app.db; a missing DatabasePath makes GetFullPath throw.
                var commonProps = new CommonProps()
                {
                    NodeConfig = new NodeConfig()
                    {
                        LibraryPath = Configuration["CommonProps:NodeConfig:LibraryPath"],
                        DefaultLibKey = Configuration["CommonProps:NodeConfig:DefaultLibKey"],
                        DefaultIndexFileName = Configuration["CommonProps:NodeConfig:DefaultIndexFileName"],
                        AppClaimsJsonPath = Configuration["CommonProps:NodeConfig:AppClaimsJsonPath"],
                        DatabasePath = Configuration["CommonProps:NodeConfig:DatabasePath"],
                        ConfigFilePath = Configuration["CommonProps:NodeConfig:ConfigFilePath"],
                        RsaConfigPath = Configuration["CommonProps:NodeConfig:RsaConfigPath"],
                        GlobalAdminRole = Configuration["CommonProps:NodeConfig:GlobalAdminRole"]
                    },
                    DBSettings = new CommonDBSettings()
                    {
                        DatabaseName = Configuration["CommonProps:DBSettings:DatabaseName"],
                        UserTableName = Configuration["CommonProps:DBSettings:UserTableName"],
                        DBPath = Path.Combine(System.IO.Path.GetFullPath(Configuration["CommonProps:NodeConfig:DatabasePath"]), Configuration["CommonProps:DBSettings:DatabaseName"]),
                        ScheduleTableName = Configuration["CommonProps:DBSettings:ScheduleTableName"]
                    },
                };
                // Stays null for every profile except JalviMexAutomate; DBManagerV2.init then
                // receives null for its DbSettings through the ?. below.
                JalviMexAutomateSettings automationSetting = null;
                if (Configuration["CommonProps:AppName"] == "JalviMexAutomate")
                {
                    // officeAppclientId reads the same AdalConfigForOfficeApp:clientId key as
                    // adalConfigForVelsato.clientId, so the two values are always equal.
                    automationSetting = new JalviMexAutomateSettings()
                    {
                        DbSettings = new JalviMexAutomateDBSettings()
                        {
                            ScheduleInfoTableName = Configuration["JalviMexAutomate:DBSettings:ScheduleInfoTableName"],
                            VelsatoAccountTableName = Configuration["JalviMexAutomate:DBSettings:VelsatoAccountTableName"],
                            OneDriveAccountTableName = Configuration["JalviMexAutomate:DBSettings:OneDriveAccountTableName"],
                            HistoryTableName = Configuration["JalviMexAutomate:DBSettings:HistoryTableName"],
                            PlannerAccountTableName = Configuration["JalviMexAutomate:DBSettings:PlannerAccountTableName"],
                            PowerBiAccountTableName = Configuration["JalviMexAutomate:DBSettings:PowerBiAccountTableName"],
                            ToDoAccountTableName = Configuration["JalviMexAutomate:DBSettings:ToDoAccountTableName"],
                            YammerAccountTableName = Configuration["JalviMexAutomate:DBSettings:YammerAccountTableName"],
                        },
                        adalConfig = new AdalConfig()
                        {
                            clientId = Configuration["JalviMexAutomate:AdalConfig:clientId"],
                            officeAppclientId = Configuration["JalviMexAutomate:AdalConfigForOfficeApp:clientId"],
                            resource = Configuration["JalviMexAutomate:AdalConfig:resource"],
                            outlookResource = Configuration["JalviMexAutomate:AdalConfig:outlookResource"],
                            yammerResource = Configuration["JalviMexAutomate:AdalConfig:yammerResource"],
                            authority = Configuration["JalviMexAutomate:AdalConfig:Authority"],
                            scopeForOneDrive = Configuration["JalviMexAutomate:AdalConfig:scopeForOneDrive"],
                            scopeForToDoAdmin = Configuration["JalviMexAutomate:AdalConfig:scopeForToDoAdmin"],
                            scopeForTodoUser = Configuration["JalviMexAutomate:AdalConfig:scopeForTodoUser"],
                            scopeForPlanner = Configuration["JalviMexAutomate:AdalConfig:scopeForPlanner"],
                            scopeForPowerBi = Configuration["JalviMexAutomate:AdalConfig:scopeForPowerBi"],
                            scopeForYammer = Configuration["JalviMexAutomate:AdalConfig:scopeForYammer"],
                        },
                        adalConfigForVelsato = new AdalConfigForVelsato()
                        {
                            clientId = Configuration["JalviMexAutomate:AdalConfigForOfficeApp:clientId"],
                            resource = Configuration["JalviMexAutomate:AdalConfigForOfficeApp:resource"],
                            authority = Configuration["JalviMexAutomate:AdalConfigForOfficeApp:Authority"],
                            scope = Configuration["JalviMexAutomate:AdalConfigForOfficeApp:scope"],
                        },
                    };
                    // Registered only in this profile, so constructors that need
                    // JalviMexAutomateSettings can be resolved only when AppName is
                    // JalviMexAutomate.
                    services.AddSingleton<JalviMexAutomateSettings>(automationSetting);
                    // If the configured authority is missing, the static Authority keeps whatever
                    // value it already had.
                    DeviceCodeTokenManager.Authority = automationSetting.adalConfigForVelsato.authority ?? DeviceCodeTokenManager.Authority;
                }
                // This profile only sets static DLL and report file paths; it registers nothing in
                // the container.
                if (Configuration["CommonProps:AppName"] == "GingerExAuditor")
                {
                   ActionExecutor.AdAuditDllPath = Configuration["GingerExAuditor:AdAuditDllPath"];
                   ActionExecutor.FsAuditDllPath = Configuration["GingerExAuditor:FsAuditDllPath"];
                   ActionExecutor.LogonAuditDllPath = Configuration["GingerExAuditor:LogonAuditDllPath"];
                    CommandsController.AdAuditPBixFilePath = Configuration["GingerExAuditor:AdAuditPBixFilePath"];
                    CommandsController.FsAuditPBixFilePath = Configuration["GingerExAuditor:FsAuditPBixFilePath"];
                    CommandsController.LogonAuditPBixFilePath = Configuration["GingerExAuditor:LogonAuditPBixFilePath"];
                }
                // JalviMexMigrationManager matches this condition as well as the SharePoint one
                // below, so that profile gets both settings objects.
                MailBoxMigrationSettings mailBoxMigrationSettings = null;
                if (Configuration["CommonProps:AppName"] == "MailBoxMigration" || Configuration["CommonProps:AppName"] == "JalviMexMigrationManager")
                {
                    mailBoxMigrationSettings = new MailBoxMigrationSettings()
                    {

                        MailMigrationDllPath = Configuration["MailBoxMigration:MailMigrationDllPath"],
                        GroupMailMigrationDBPath = Configuration["MailBoxMigration:GroupMailMigrationDBPath"],
                        GroupMailMigrationDBName = Configuration["MailBoxMigration:GroupMailMigrationDBName"],
                        GroupMailMigrationTableName = Configuration["MailBoxMigration:GroupMailMigrationTableName"],
                        ServiceHost = Configuration["MailBoxMigration:ServiceHost"]
                    };
                    // The same DLL path is also copied into a static on ActionExecutor, so it is
                    // available outside dependency injection.
                    ActionExecutor.MailMigrationDllPath = Configuration["MailBoxMigration:MailMigrationDllPath"];
                    services.AddSingleton<MailBoxMigrationSettings>(mailBoxMigrationSettings);
                }
                // Null unless AppName is SharepointMigration or JalviMexMigrationManager; it is
                // passed as is to DBManagerV2.init.
                SharepointMigrationSettings spSettings = null;
                if (Configuration["CommonProps:AppName"] == "SharepointMigration" || Configuration["CommonProps:AppName"] == "JalviMexMigrationManager")
                {
                    spSettings = new SharepointMigrationSettings()
                    {

                        SpMigrationDllPath = Configuration["SharepointMigration:SpMigrationDllPath"],
                        SpMigrationJobDBPath = Configuration["SharepointMigration:SpMigrationJobDBPath"],
                        SpMigrationDBName = Configuration["SharepointMigration:SpMigrationDBName"],
                        SpMigrationCommonDBName = Configuration["SharepointMigration:SpMigrationCommonDBName"],
                        SpMigrationCommonDBPath = Configuration["SharepointMigration:SpMigrationCommonDBPath"],
                        SpMigrationGeneralTableName = Configuration["SharepointMigration:SpMigrationGeneralTableName"],
                        SpMigrationJobTableName = Configuration["SharepointMigration:SpMigrationJobTableName"],
                        SpFileManifestTableName = Configuration["SharepointMigration:SpFileManifestTableName"],
                        SpListMigrationTableName = Configuration["SharepointMigration:SpListMigrationTableName"],
                        SpWebpartMigrationTableName = Configuration["SharepointMigration:SpWebpartMigrationTableName"],
                        SpDocumentMigrationTableName = Configuration["SharepointMigration:SpDocumentMigrationTableName"],
                        SharePointSettings = Configuration["SharepointMigration:SharePointSettings"],
                        SPLibrarySettings = Configuration["SharepointMigration:SPLibrarySettings"],
                        SPListSettings = Configuration["SharepointMigration:SPListSettings"],
                        SPUsersMapping = Configuration["SharepointMigration:SPUsersMapping"],
                        SiteActionResults = Configuration["SharepointMigration:SiteActionResults"],
                        ListActionResults = Configuration["SharepointMigration:ListActionResults"],
                        LibraryActionResults = Configuration["SharepointMigration:LibraryActionResults"],
                        GroupUsersResult = Configuration["SharepointMigration:GroupUsersResult"],
                        SitePermissionResult = Configuration["SharepointMigration:SitePermissionResult"],
                        SiteSecurityGroupResult = Configuration["SharepointMigration:SiteSecurityGroupResult"],
                        ContentTypeResult = Configuration["SharepointMigration:ContentTypeResult"],
                        ListPermissionResult = Configuration["SharepointMigration:ListPermissionResult"],
                        DocumentPermissionResult = Configuration["SharepointMigration:DocumentPermissionResult"],
                        ListItemResult = Configuration["SharepointMigration:ListItemResult"],
                        LibraryFilesResult = Configuration["SharepointMigration:LibraryFilesResult"],
                        SitePagesResult = Configuration["SharepointMigration:SitePagesResult"],
                        ApplicationUsersMapping = Configuration["SharepointMigration:ApplicationUsersMapping"],
                        NotRequiredUsersMapping = Configuration["SharepointMigration:NotRequiredUsersMapping"],
                        NotMappedUsers = Configuration["SharepointMigration:NotMappedUsers"]
                    };
                    ActionExecutor.SpMigrationDllPath = Configuration["SharepointMigration:SpMigrationDllPath"];
                    // The encryption key is a process-wide static, set only in these two profiles.
                    EncryptDecrypt.Key = Configuration["SharepointMigration:EncryptionKey"];
                    services.AddSingleton<SharepointMigrationSettings>(spSettings);
                }
                if (Configuration["CommonProps:AppName"] == "ProjectOnline")
                {
                    ActionExecutor.POMigrationDllPath = Configuration["ProjectOnline:POMigrationDllPath"];
                }
                // Hands the common settings and every profile-specific settings object, null for
                // profiles not selected, to the database layer; this has to run before
                // InitDbSetting below.
                DBManagerV2.init(commonProps.DBSettings, commonProps.NodeConfig, automationSetting?.DbSettings, mailBoxMigrationSettings, spSettings);
                if (Configuration["CommonProps:AppName"] == "JalviMexMigrationManager")
                {
                    // NodeService.AppName is set only for this profile and otherwise keeps its
                    // existing value.
                    NodeService.AppName = Configuration["CommonProps:AppName"];
                }
                // JalviMexMigrationManager and Matrix skip database setup; the scheduler block
                // further down uses the same exclusion.
                if (Configuration["CommonProps:AppName"] != "JalviMexMigrationManager" && Configuration["CommonProps:AppName"] != "Matrix")
                {
                    DBManagerV2.InitDbSetting();
                    log.Info("Sqlite db created");
                }
                services.AddNodeJS();
                // A negative TimeoutMS tells the Node.js service never to time out an invocation,
                // so long-running scripts are not cut off.
                services.Configure<OutOfProcessNodeJSServiceOptions>(options =>
                {
                    options.TimeoutMS = -1;
                });
                // A temporary provider is built to get a live INodeJSService now, because the
                // proxy call and CSharpTimer below need it during configuration.
                ServiceProvider serviceProvider = services.BuildServiceProvider();
                INodeJSService iNodeJSService = serviceProvider.GetRequiredService<INodeJSService>();
                // Registering the instance after AddNodeJS makes it the one resolved for
                // INodeJSService, since the last registration wins, so the app shares the same
                // Node process that was used here.
                services.AddSingleton<INodeJSService>(iNodeJSService);
                // Applies only when a proxy address is configured and AppName is
                // JalviMexMigrationManager.
                if (Configuration["ProxyAddress"] != null && Configuration["CommonProps:AppName"] == "JalviMexMigrationManager")
                {
                    WebProxy proxy = new WebProxy(Configuration["ProxyAddress"]);
                    // Requests to local addresses skip the proxy.
                    proxy.BypassProxyOnLocal = true;
                    // Changes the default proxy for WebRequest-based calls across the whole
                    // process.
                    WebRequest.DefaultWebProxy = proxy;
                    JobManager.proxyAddress = Configuration["ProxyAddress"];
                    // LibraryPath is a format string with two slots, so a value of "{0}/{1}"
                    // yields "library/nodeSync.js", which is then made absolute.
                    string scriptPath = Path.GetFullPath(String.Format(commonProps.NodeConfig.LibraryPath, "library", "nodeSync.js"));
                    // Passes the same proxy address to the Node side by calling setProxyAddress
                    // exported from nodeSync.js.
                    iNodeJSService.InvokeFromFileAsync<string>(scriptPath, "setProxyAddress", args: new object[] { Configuration["ProxyAddress"] });
                }
                RoleManager.claimFilePath = commonProps.NodeConfig.AppClaimsJsonPath;
                // This must be set before RSAKeyUtils.GetRSAKey is called when TokenAuthOptions is
                // built below.
                RSAKeyUtils.RsaConfigPath = commonProps.NodeConfig.RsaConfigPath;
                services.AddSingleton<CommonDBSettings>(commonProps.DBSettings);
                services.AddSingleton<NodeConfig>(commonProps.NodeConfig);
                services.AddSingleton<ILog>(log);
                // SharepointSync: its settings section, Azure Storage account, Cosmos DB and mail service.
                CloudStorage.ConnectionString = Configuration["SharepointSync:StorageConnectionString"] ?? CloudStorage.ConnectionString;
                MailService.Host = Configuration["SharepointSync:MailServiceSettings:Host"];
                // Get<T> returns null for an absent section, and registering a null instance
                // throws, so each of these sections must exist or startup fails.
                services.AddSingleton(Configuration.GetSection("SharepointSync").Get<SharepointSyncInfo>());
                services.AddSingleton(Configuration.GetSection("SharepointSync:ConfigPath").Get<ConfigPath>());
                services.AddSingleton(Configuration.GetSection("SharepointSync:MailServiceSettings").Get<MailServiceSettings>());
                services.AddSingleton(Configuration.GetSection("SharepointSync:W365AccessTokenSetting").Get<W365AccessTokenSetting>());
                services.AddSingleton(Configuration.GetSection("SharepointSync:cosmosDb").Get<cosmosDb>());
                // These are built by the container on first request and shared as single instances
                // afterwards.
                services.AddSingleton<SubscriptionService>();
                services.AddSingleton<QueueService>();
                services.AddSingleton<WebhookManager>();
                services.AddSingleton<TableStorageService>();
                if (Configuration["CommonProps:AppName"] == "JalviMexAutomate")
                {
                    // Runs only for JalviMexAutomate. Int32.Parse throws if the SchdeuleAllowed
                    // setting is missing or not a whole number, which aborts startup.
                    CSharpTimer csharpTimer = new CSharpTimer(iNodeJSService, commonProps.NodeConfig, Configuration["CommonProps:AppName"],Configuration["JalviMexAutomate:VelsatoSyncEnabled"], Int32.Parse(Configuration["JalviMexAutomate:SchdeuleAllowed"]));
                    // Starts the timer during service configuration, before the request pipeline
                    // exists.
                    csharpTimer.InitiateTimer();
                }
                // Audience and issuer are fixed strings that tokens checked by
                // CustomAuthenticationScheme must carry. The signing key comes from the RSA config
                // path set above and is used with RSA-SHA256.
                TokenAuthOptions = new TokenAuthOptions()
                {
                    Audience = "ExampleAudience",
                    Issuer = "ExampleIssuer",
                    SigningCredentials = new SigningCredentials(RSAKeyUtils.GetRSAKey(), SecurityAlgorithms.RsaSha256Signature)
                };

                // The "Bearer" policy authenticates through CustomAuthenticationScheme and rejects
                // anonymous users, so endpoints naming this policy accept only tokens that
                // ConfigureCustomJwtBearer validates.
                services.AddAuthorization(auth =>
                {
                    auth.AddPolicy("Bearer", new AuthorizationPolicyBuilder("CustomAuthenticationScheme")
                        .RequireAuthenticatedUser().Build());
                });


                services.AddSingleton<TokenAuthOptions>(TokenAuthOptions);
                services.AddSingleton<IConfiguration>(Configuration);
                // No default scheme is given, so each scheme below runs only when a policy or
                // attribute names it.
                services.AddAuthentication()
                    .AddJwtBearer("AzureAuthenticationScheme", jwtOptions =>
                    {
                        // Authority and audience come from the AzureAd section read at the top;
                        // the fixed metadata address is used to fetch discovery data and signing
                        // keys.
                        jwtOptions.Authority = azureAdOptions.Authority;
                        jwtOptions.Audience = azureAdOptions.ClientId;
                        jwtOptions.MetadataAddress = "https://login.microsoftonline.com/common/v2.0/.well-known/openid-configuration";
                        // The issuer must equal one of two values built from TenantId; for
                        // TenantId "t1" these end in "/t1/v2.0" and "/t1/".
                        jwtOptions.TokenValidationParameters = new TokenValidationParameters
                        {
                            ValidateIssuer = true,
                            ValidIssuers = new[] { "https://login.microsoftonline.com/" + azureAdOptions.TenantId + "/v2.0", "https://sts.windows.net/" + azureAdOptions.TenantId + "/" },
                            ValidateIssuerSigningKey = false
                        };
                        // Each handler writes the context's type description to the console and
                        // returns a completed task, which leaves the default handling of each
                        // event unchanged.
                        jwtOptions.Events = new JwtBearerEvents()
                        {
                            OnAuthenticationFailed = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            },
                            OnChallenge = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            },
                            OnMessageReceived = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            },
                            OnTokenValidated = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            }
                        };
                    })
                    .AddJwtBearer("AuthenticationScheme", jwtOptions =>
                    {
                        jwtOptions.Authority = azureAdOptions.Authority;
                        // This scheme takes its audience from the JalviMexAutomate client id while
                        // sharing the AzureAd authority, and does not check the issuer.
                        jwtOptions.Audience = Configuration["JalviMexAutomate:AdalConfig:clientId"];
                        jwtOptions.MetadataAddress = "https://login.microsoftonline.com/common/v2.0/.well-known/openid-configuration";
                        jwtOptions.TokenValidationParameters = new TokenValidationParameters
                        {
                            ValidateIssuer = false,
                            ValidateIssuerSigningKey = false
                        };
                        // The handlers behave the same as those of the scheme above and only write
                        // to the console.
                        jwtOptions.Events = new JwtBearerEvents()
                        {
                            OnAuthenticationFailed = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            },
                            OnChallenge = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            },
                            OnMessageReceived = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            },
                            OnTokenValidated = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            }
                        };
                    })
                    .AddJwtBearer("AzureW365AuthenticationScheme", jwtOptions =>
                    {
                        jwtOptions.Authority = azureAdOptions.Authority;
                        // Audience comes from the SharepointSync client id; the metadata address
                        // can be overridden by configuration and falls back to the common
                        // endpoint.
                        jwtOptions.Audience = Configuration["SharepointSync:ClientId"];
                        jwtOptions.MetadataAddress = Configuration["SharepointSync:MetadataAddress"] ?? "https://login.microsoftonline.com/common/v2.0/.well-known/openid-configuration";
                        // If the key is missing, HTTPS metadata is required.
                        jwtOptions.RequireHttpsMetadata = Configuration.GetValue("SharepointSync:RequireHttpsMetadata", true);
                        jwtOptions.TokenValidationParameters = new TokenValidationParameters
                        {
                            ValidateIssuer = false,
                            ValidateIssuerSigningKey = false
                        };
                        // The handlers only write to the console, as in the other schemes.
                        jwtOptions.Events = new JwtBearerEvents()
                        {
                            OnAuthenticationFailed = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            },
                            OnChallenge = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            },
                            OnMessageReceived = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            },
                            OnTokenValidated = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            }
                        };
                    })
                    .AddJwtBearer("MatrixAuthenticationScheme", jwtOptions =>
                    {
                        // Unlike the other three, this scheme takes its authority from the Matrix
                        // section instead of AzureAd.
                        jwtOptions.Authority = Configuration["Matrix:W365Authentication:Authority"];
                        jwtOptions.Audience = Configuration["Matrix:W365Authentication:clientId"];
                        jwtOptions.MetadataAddress = Configuration["Matrix:W365Authentication:MetadataAddress"] ?? "https://login.microsoftonline.com/common/v2.0/.well-known/openid-configuration";
                        // If the Matrix key is missing, HTTPS metadata is required.
                        jwtOptions.RequireHttpsMetadata = Configuration.GetValue("Matrix:W365Authentication:RequireHttpsMetadata", true);
                        jwtOptions.TokenValidationParameters = new TokenValidationParameters
                        {
                            ValidateIssuer = false,
                            ValidateIssuerSigningKey = false
                        };
                        // The handlers only write to the console, as in the other schemes.
                        jwtOptions.Events = new JwtBearerEvents()
                        {
                            OnAuthenticationFailed = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            },
                            OnChallenge = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            },
                            OnMessageReceived = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            },
                            OnTokenValidated = (context) =>
                            {
                                Console.WriteLine(context.ToString());
                                return Task.FromResult(0);
                            }
                        };
                    })
                    .AddJwtBearer("CustomAuthenticationScheme", ConfigureCustomJwtBearer);
                // Skipped for the same two profiles as database setup, because the scheduler
                // depends on the database settings.
                if (Configuration["CommonProps:AppName"] != "JalviMexMigrationManager" && Configuration["CommonProps:AppName"] != "Matrix")
                {
                    services.AddSingleton<IScheduledTask, TaskScheduling>();
                    services.AddScheduler((sender, args) =>
                    {
                        // Writes the exception message and marks it observed, so it is handled
                        // there and not passed on as unobserved.
                        Console.Write(args.Exception.Message);
                        args.SetObserved();
                    }, commonProps.DBSettings, commonProps.NodeConfig, Configuration, log);
                    log.Info("Scheduler initiated");
                }
                // Controllers serialize JSON with Newtonsoft.Json, matching the JsonConvert use in
                // the exception handler.
                services.AddControllers()
                    .AddNewtonsoftJson();
                services.AddCors(options =>
                {
                    // Allows any origin, method and header; Configure applies this policy by name.
                    options.AddPolicy("CorsPolicy", builder => builder.AllowAnyOrigin().AllowAnyMethod().AllowAnyHeader());
                });
            }
            catch (Exception ex)
            {
                log.Fatal(ex);
                throw;
            }
        }
        /// <summary>
        /// Checks tokens against the key, audience and issuer in TokenAuthOptions, the same values
        /// used to build its signing credentials. With ClockSkew at zero a token with exp 12:00:00
        /// is rejected at 12:00:01, whereas the default skew would allow five more minutes.
        /// </summary>
        private void ConfigureCustomJwtBearer(JwtBearerOptions jwtOptions)
        {
            jwtOptions.TokenValidationParameters.IssuerSigningKey = TokenAuthOptions.SigningCredentials.Key;
            jwtOptions.TokenValidationParameters.ValidAudience = TokenAuthOptions.Audience;
            jwtOptions.TokenValidationParameters.ValidIssuer = TokenAuthOptions.Issuer;
            jwtOptions.TokenValidationParameters.ValidateLifetime = true;
            jwtOptions.TokenValidationParameters.ClockSkew = TimeSpan.FromMinutes(0);
        }
        // This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        public void Configure(IApplicationBuilder app, IHostingEnvironment env, ILoggerFactory loggerFactory)
        {
            // As in ConfigureServices, a failure here is logged as fatal and rethrown so the host
            // does not start.
            try
            {
                if (env.IsDevelopment())
                {
                    app.UseDeveloperExceptionPage();
                }
                // Catches unhandled exceptions and always answers with status 500.
                app.UseExceptionHandler(options =>
                {
                    options.Run(
                        async context =>
                        {
                            context.Response.StatusCode = StatusCodes.Status500InternalServerError;
                            // Stays text/html with an empty body when no exception feature is
                            // present.
                            context.Response.ContentType = "text/html";

                            var ex = context.Features.Get<Microsoft.AspNetCore.Diagnostics.IExceptionHandlerFeature>();
                            if (ex != null)
                            {
                                // When the exception is available, the body becomes JSON such as
                                // {"result":false,"message":"..."} carrying only the exception
                                // message.
                                context.Response.ContentType = "application/json";
                                await context.Response.WriteAsync(JsonConvert.SerializeObject(new { result = false, message = ex.Error.Message })).ConfigureAwait(false);
                            }
                        });
                });

                // Sends framework ILogger output to log4net, whose Error threshold was set in
                // ConfigureServices.
                loggerFactory.AddLog4Net();

                app.UseHttpsRedirection();
                // Authentication runs before CORS, static files and MVC, so the request's user is
                // set by the time MVC checks authorization.
                app.UseAuthentication();
                app.UseCors("CorsPolicy");
                app.UseStaticFiles();               
                app.UseMvc(routes =>
                {
                    // With the defaults, "/" maps to HomeController.Index, and "/Reports/List/5"
                    // maps to the List action of ReportsController with id "5".
                    routes.MapRoute(
                        name: "default",
                        template: "{controller=Home}/{action=Index}/{id?}");
                });
            }
            catch (Exception ex)
            {
                log.Fatal(ex);
                throw;
            }            
        }
    }
}
