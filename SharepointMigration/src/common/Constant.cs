/*
 * Holds the shared values for the SharePoint migration. These are folder and file paths rooted at
 * the directory of the executing assembly, template and file names, permission level names, site
 * type names with their template ids, status texts with string status codes for each failed step,
 * action names for multithreaded work, and two numbered enums. Every member is a public static,
 * non-readonly field, so other code can reassign it at runtime. The path fields are computed once
 * during type initialization.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SharepointMigration.common
{
    /// <summary>
    /// Constant class contains all the constant variables used in the migration
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// Getting File path for storing and exporting migration API log file and migration status file
        /// </summary>
        public static string Temppath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Static initializers run in textual order, so Temppath must stay declared above this
        /// line. If it moved below, Path.Combine would receive null and throw ArgumentNullException
        /// during type initialization.
        /// </summary>
        public static string SharepointPath = System.IO.Path.Combine(Temppath, "SharepointMigration");
        /// <summary>
        /// With the assembly in /app, this resolves to /app/SharepointMigration/Documents.
        /// </summary>
        public static string DocumentDownloadPath = System.IO.Path.Combine(SharepointPath, "Documents");
        /// <summary>
        /// These are bare folder and file names with no base path; they must be combined with a
        /// directory before use.
        /// </summary>
        public static string StatusFolderName = "Status";
        public static string StatusFileName = "migration.json";
        public static string TemplateFolderName = "Template";
        public static string TemplateFileName = "SiteTemplate.xml";
        public static string ListTemplateFileName = "ListTemplate.xml";
        public static string ContentTypeTemplateFileName = "ContentTypeTemplate.xml";
        public static string PageTemplateFileName = "PageTemplate.xml";
        public static string AttachmentPath = "Attachments";
        /// <summary>
        /// Holds the same text as the last segment of DocumentDownloadPath, but the two are
        /// separate fields.
        /// </summary>
        public static string documentLibrary = "Documents";
        public static string member = "member";
        public static string visitor = "visitor";
        public static string owner = "owner";
        /// <summary>
        /// Permission level names kept as display strings, including the space in "Full Control".
        /// </summary>
        public static string Edit = "Edit";
        public static string FullControl = "Full Control";
        public static string Read = "Read";
        public static string Design = "Design";
        public static string Contribute = "Contribute";
        public static string progressingStatus = "Progressing";
        public static string completedStatus = "Completed";
        /// <summary>
        /// Site type names; each of the first four has a template id field of matching name below.
        /// </summary>
        public static string TeamSite = "TeamSite";
        public static string TeamSiteWOGroup = "TeamSiteWithoutO365Group";
        public static string CommunicationSite = "CommunicationSite";
        public static string ClassicSite = "ClassicSite";
        public static string BlankSite = "Blank";
        /// <summary>
        /// Template id strings used as given. ChannelSiteTemplate and the SubSite name have no
        /// counterpart in the other group.
        /// </summary>
        public static string TeamSiteTemplate = "GROUP#0";
        public static string TeamSiteWOGroupTemplate = "STS#3";
        public static string CommunicationSiteTemplate = "SITEPAGEPUBLISHING#0";
        public static string BlankSiteTemplate = "STS#1";
        public static string ChannelSiteTemplate = "TEAMCHANNEL#0";
        public static string SubSite = "SubSite";
        /// <summary>
        /// Both arrays share vti_modifiedby, vti_author, MetaInfo and ModifiedBy and differ only in
        /// the prefix of their author and editor entries. As public arrays, their elements can be
        /// changed by any caller.
        /// </summary>
        public static string[] WorkflowDefinitionsFields = { "vti_modifiedby", "vti_author", "Definition.AuthorId", "Definition.EditorId", "Definition.EditorLogin", "Definition.AuthorLogin", "MetaInfo", "ModifiedBy" };
        public static string[] WorkflowSubscriptionsFields = { "vti_modifiedby", "vti_author", "SharePointWorkflowContext.Subscription.AuthorId", "SharePointWorkflowContext.Subscription.EditorId", "SharePointWorkflowContext.Subscription.EditorLogin", "SharePointWorkflowContext.Subscription.AuthorLogin", "MetaInfo", "ModifiedBy" };
        public static string fileJson = "file.json";
        public static string fileFolder = "file";
        public static string DownloadFolder = "Download";
        public static string DownloadStatus = "Downloaded";
        public static string UploadStatus = "Uploaded";
        /// <summary>
        /// The config file and the log folder sit directly beside the assembly, not under
        /// SharepointPath.
        /// </summary>
        public static string configPath = System.IO.Path.Combine(Temppath, "config.json");
        public static string migrationApiLogFilePath = System.IO.Path.Combine(Temppath, "LogFiles");

        //Site Actions result status
        public static string successResult = "200 Ok";
        /// <summary>
        /// Status texts; "Success" here differs from the "200 Ok" text held in successResult.
        /// </summary>
        public static string InProgressStatus = "InProgress";
        public static string MigrationStoppedStatus = "Migration stopped";
        public static string FailedStatus = "Failed";
        public static string SuccessStatus = "Success";
        /// <summary>
        /// Status codes are strings, so they must be compared as text: "01" and "1" differ, and "0"
        /// and "01" are distinct codes.
        /// </summary>
        public static string InProgressStatusCode = "25";
        public static string MigrationStoppedStatusCode = "25";
        public static string SiteCreationFailedStatusCode = "201";
        public static string TemplateUpdationFailedStatusCode = "202";
        public static string NewTemplateUpdationFailedStatusCode = "232";
        public static string SiteHeaderFailedStatusCode = "203";
        public static string SiteThemeFailedStatusCode = "204";
        public static string SiteDocumentFailedStatusCode = "205";
        public static string FileFailedStatusCode = "206";
        public static string SiteListFailedStatusCode = "207";
        public static string ListItemFailedStatusCode = "208";
        public static string HubSiteFailedStatusCode = "209";
        public static string JoinSiteFailedStatusCode = "210";
        public static string AddGroupUsersFailedStatusCode = "211";
        public static string AddUserFailedStatusCode = "212";
        public static string SecurityGroupFailedStatusCode = "213";
        public static string AddSecurityGroupFailedStatusCode = "214";
        public static string SecurityGroupPermissionFailedStatusCode = "215";
        public static string SitePermissionFailedStatusCode = "216";
        public static string SiteUserFailedStatusCode = "217";
        public static string ListPermissionFailedStatusCode = "218";
        public static string ListUserPerFailedStatusCode = "219";
        public static string ListItemPermissionFailedStatusCode = "220";
        public static string DocumentPermissionFailedStatusCode = "221";
        public static string DocumentUserPerFailedStatusCode = "222";
        public static string FilePermissionFailedStatusCode = "223";
        public static string SiteContentTypeFailedStatusCode = "224";
        /// <summary>
        /// This field and NewTemplateUpdationFailedStatusCode hold 231 and 232, set after the
        /// 201–230 block.
        /// </summary>
        public static string NewSiteContentTypeFailedStatusCode = "231"; // bcuz status code 224 already used for SiteContentTypeFailedStatusCode
        public static string ContentTypeFailedStatusCode = "225";
        public static string LookupFieldFailedStatusCode = "226";
        public static string UpdateLookupFieldFailedStatusCode = "227";
        public static string HubSiteSettingsFailedStatusCode = "228";
        public static string SitePagesFailedStatusCode = "229";
        public static string PageFailedStatusCode = "230";
        /// <summary>
        /// Completion and user-mapping codes sit outside the 2xx failure series.
        /// </summary>
        public static string CompletedStatusCode = "0";
        public static string UserNotMappedStatusCode = "01";
        /// <summary>
        /// These two lack the StatusCode suffix but continue the same numbered series after 232.
        /// </summary>
        public static string ListCreationFailed = "233";
        public static string LibraryCreationFailed = "234";
        public static string SiteNavigationFailedStatusCode = "235";
        public static string EnableTeamFailedStatusCode = "236";

        //Multithreading Action Name
        public static string ReadFolderAction = "ReadFolder";
        /// <summary>
        /// Action names compared as exact strings; the Retry variants pair with their create
        /// actions.
        /// </summary>
        public static string CreateFolderAction = "CreateFolder";
        public static string CreateFileAction = "CreateFile";
        public static string CreateListItemAction = "CreateListItem";
        public static string RetryListItemAction = "RetryListItem";
        public static string RetryListItemPermission = "RetryListItemPermission";
        public static string CreateFileWithVersionAction = "CreateFileWithVersion";
        public static string RetryFilePermission = "RetryFilePermission";
        public static string RetryFolderPermission = "RetryFolderPermission";
        /// <summary>
        /// Unlike the names above, these action names contain spaces, so they read as labels.
        /// </summary>
        public static string DocumentMigrationAction = "Document Migration";
        public static string RetryDocumentMigrationAction = "Retry Document Migration";
        public static string ListMigrationAction = "List Migration";
        public static string RetryListMigrationAction = "Retry List Migration";
        /// <summary>
        /// Each of these three strings holds exactly its own field name.
        /// </summary>
        public static string SomeoneElseChangesAnItem = "SomeoneElseChangesAnItem";
        public static string SomeoneElseChangesItemCreatedByMe = "SomeoneElseChangesItemCreatedByMe";
        public static string SomeoneElseChangesItemLastModifiedByMe = "SomeoneElseChangesItemLastModifiedByMe";

        /// <summary>
        /// Numbering starts at 1, so default(SiteSecurityGroups) is 0, which matches no named
        /// member.
        /// </summary>
        public enum SiteSecurityGroups
        {
            Owners = 1,
            Members = 2,
            Visitors = 3
        }
        /// <summary>
        /// Numbered 1 to 7 with no zero member, so an unset value is not one of these names.
        /// </summary>
        public enum ListLocationSubFieldTitle
        {
            CountryOrRegion = 1,
            State = 2,
            City = 3,
            PostalCode = 4,
            Street = 5,
            Coordinates = 6,
            Name = 7
        }
    }
}
