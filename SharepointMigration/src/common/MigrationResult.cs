/*
 * Holds the outcome of one migration job as a plain container. Eight string fields describe the
 * job, and many list fields gather per-area results, each exposed through a get/set property with
 * no logic of its own. Nothing here fills, validates or links the values; other code writes them
 * through the setters and reads them back through the getters. There is no constructor and no
 * field initializer, so every string and every list starts as null. Readers must therefore check
 * before iterating, and writers must assign a list before adding to it.
 */
using System;
using System.Collections.Generic;

namespace SharepointMigration.common
{
    /// <summary>
    /// Setters store the caller's list reference itself, not a copy, so a list handed in and later
    /// changed by the caller shows those changes through the getter, and changes made through the
    /// getter reach the caller's list too.
    /// </summary>
    public class MigrationResult
    {
        /// <summary>
        /// Job identity and status are kept as raw strings; no format or allowed set of values is
        /// checked, so any value, including null, is accepted and returned unchanged.
        /// </summary>
        private String jobName;

        private String jobStatus;

        /// <summary>
        /// Times are strings rather than DateTime, so comparing or sorting them needs parsing by
        /// the caller; ordering them as text only matches time order if every writer uses one
        /// fixed-width format.
        /// </summary>
        private String jobCreatedTime;

        /// <summary>
        /// The id is a string with no uniqueness check, so two MigrationResult objects can carry
        /// the same value without any error here.
        /// </summary>
        private String jobId;

        private String jobLastRunTime;

        /// <summary>
        /// Stored beside the job fields with no check against an expected value; code that depends
        /// on a given layout has to compare this string itself.
        /// </summary>
        private String schemaVersion;

        /// <summary>
        /// Kept apart from jobLastRunTime, so setting one never changes the other; code that
        /// records a rerun must set this field explicitly.
        /// </summary>
        private String jobLastReRunTime;

        private String jobType;

        /// <summary>
        /// The first four lists and the last five have typed elements; every list between them is
        /// List&lt;object&gt; and accepts elements of any type.
        /// </summary>
        private List<SiteActionResult> actionResults;

        /// <summary>
        /// Typed lists like this one only accept their declared element type at compile time,
        /// unlike the List&lt;object&gt; fields below.
        /// </summary>
        private List<FileMigrationResult> spSiteDocumentFilesResult;

        private List<listItemInfo> spSiteListItemsResult;

        private List<GroupUserResult> groupUserResult;

        /// <summary>
        /// A List&lt;object&gt; field gives no compile-time element type, so readers must cast each
        /// element; a direct cast to the wrong type throws InvalidCastException only at run time.
        /// </summary>
        private List<object> teamSettings;

        private List<object> groupSettings;

        private List<object> onedriveSettings;

        private List<object> privateChatSettings;

        private List<object> privateChats;

        private List<object> migratedChats;

        private List<object> yammerNetworkSettings;

        private List<object> sharePointSiteSettings;

        private List<object> usersMapping;

        private List<object> conversationResult;

        private List<object> plannerResult;

        private List<object> filesResult;

        private List<object> oneNoteResult;

        private List<object> wikiResult;

        private List<object> groupMailBoxResult;

        private List<object> privateChannelUserResult;

        private List<object> streamSettings;

        private List<object> streamVideoResult;

        private List<object> permissionResult;

        private List<object> chatsResult;

        private List<object> chatMessageResult;

        private List<object> chatUserResult;

        private List<object> oneNoteFileResult;

        private List<object> yammerGroupUserResult;

        private List<object> yammerMessageResult;

        private List<object> yammerNetworkUserResult;

        private List<object> yammerExportResult;

        private List<object> yammerMessageMetadataResult;

        private List<object> yammerTopicMessageResult;

        /// <summary>
        /// These typed lists sit apart from the untyped permissionResult list; filling one leaves
        /// the others unchanged.
        /// </summary>
        private List<SiteSecurityGroupResult> siteSecurityGroupResult;

        private List<SitePermissionResult> sitePermissionResult;

        private List<ListPermissionResult> listPermissionResult;

        private List<DocumentPermissionResult> documentPermissionResult;

        private List<ContentTypeResult> contentTypeResult;

        /// <summary>
        /// Each property is a straight pass-through to its private field: the getter returns the
        /// stored value and the setter overwrites it with no check, event or side effect.
        /// </summary>
        public string JobName
        {
            get
            {
                return this.jobName;
            }
            set
            {
                this.jobName = value;
            }
        }


        public string JobStatus
        {
            get
            {
                return this.jobStatus;
            }
            set
            {
                this.jobStatus = value;
            }
        }


        /// <summary>
        /// Returns exactly the string last assigned, so any time format or time zone is whatever
        /// the writer used.
        /// </summary>
        public string JobCreatedTime
        {
            get
            {
                return this.jobCreatedTime;
            }
            set
            {
                this.jobCreatedTime = value;
            }
        }


        public string JobId
        {
            get
            {
                return this.jobId;
            }
            set
            {
                this.jobId = value;
            }
        }

        /// <summary>
        /// Independent of JobLastReRunTime below; reading one tells nothing about whether the other
        /// was set.
        /// </summary>
        public string JobLastRunTime
        {
            get
            {
                return this.jobLastRunTime;
            }
            set
            {
                this.jobLastRunTime = value;
            }
        }


        public string SchemaVersion
        {
            get
            {
                return this.schemaVersion;
            }
            set
            {
                this.schemaVersion = value;
            }
        }

        public string JobLastReRunTime
        {
            get
            {
                return this.jobLastReRunTime;
            }
            set
            {
                this.jobLastReRunTime = value;
            }
        }


        /// <summary>
        /// Free text with no fixed set of values; code branching on the job type must compare the
        /// string itself, including against null.
        /// </summary>
        public string JobType
        {
            get
            {
                return this.jobType;
            }
            set
            {
                this.jobType = value;
            }
        }


        /// <summary>
        /// Returns the same list object last assigned, or null if none was, so a caller that adds
        /// items should first assign a new List when the getter gives null.
        /// </summary>
        public List<SiteActionResult> ActionResults
        {
            get
            {
                return this.actionResults;
            }
            set
            {
                this.actionResults = value;
            }
        }

        /// <summary>
        /// The public name begins with SPSite while the field begins with spSite; code outside the
        /// class sees only the property name.
        /// </summary>
        public List<FileMigrationResult> SPSiteDocumentFilesResult
        {
            get
            {
                return this.spSiteDocumentFilesResult;
            }
            set
            {
                this.spSiteDocumentFilesResult = value;
            }
        }
        /// <summary>
        /// Assigning null here clears the stored list, and the getter then returns null rather than
        /// an empty list.
        /// </summary>
        public List<listItemInfo> SPSiteListItemsResult
        {
            get
            {
                return this.spSiteListItemsResult;
            }
            set
            {
                this.spSiteListItemsResult = value;
            }
        }

        /// <summary>
        /// The property shares its name with its element type, which C# allows; inside the generic
        /// argument the name still resolves to the type.
        /// </summary>
        public List<GroupUserResult> GroupUserResult
        {
            get
            {
                return this.groupUserResult;
            }
            set
            {
                this.groupUserResult = value;
            }
        }

        /// <summary>
        /// The settings and result lists from here to YammerTopicMessageResult are all untyped, so
        /// whatever a writer adds comes back as object.
        /// </summary>
        public List<object> TeamSettings
        {
            get
            {
                return this.teamSettings;
            }
            set
            {
                this.teamSettings = value;
            }
        }

        public List<object> GroupSettings
        {
            get
            {
                return this.groupSettings;
            }
            set
            {
                this.groupSettings = value;
            }
        }

        public List<object> OnedriveSettings
        {
            get
            {
                return this.onedriveSettings;
            }
            set
            {
                this.onedriveSettings = value;
            }
        }

        public List<object> PrivateChatSettings
        {
            get
            {
                return this.privateChatSettings;
            }
            set
            {
                this.privateChatSettings = value;
            }
        }

        public List<object> PrivateChats
        {
            get
            {
                return this.privateChats;
            }
            set
            {
                this.privateChats = value;
            }
        }

        public List<object> MigratedChats
        {
            get
            {
                return this.migratedChats;
            }
            set
            {
                this.migratedChats = value;
            }
        }

        public List<object> YammerNetworkSettings
        {
            get
            {
                return this.yammerNetworkSettings;
            }
            set
            {
                this.yammerNetworkSettings = value;
            }
        }


        public List<object> SharePointSiteSettings
        {
            get
            {
                return this.sharePointSiteSettings;
            }
            set
            {
                this.sharePointSiteSettings = value;
            }
        }

        /// <summary>
        /// Holds mapping entries as plain objects with no key or index, so finding one entry means
        /// scanning the whole list.
        /// </summary>
        public List<object> UsersMapping
        {
            get
            {
                return this.usersMapping;
            }
            set
            {
                this.usersMapping = value;
            }
        }

        public List<object> ConversationResult
        {
            get
            {
                return this.conversationResult;
            }
            set
            {
                this.conversationResult = value;
            }
        }

        public List<object> PlannerResult
        {
            get
            {
                return this.plannerResult;
            }
            set
            {
                this.plannerResult = value;
            }
        }

        public List<object> FilesResult
        {
            get
            {
                return this.filesResult;
            }
            set
            {
                this.filesResult = value;
            }
        }

        public List<object> OneNoteResult
        {
            get
            {
                return this.oneNoteResult;
            }
            set
            {
                this.oneNoteResult = value;
            }
        }

        public List<object> WikiResult
        {
            get
            {
                return this.wikiResult;
            }
            set
            {
                this.wikiResult = value;
            }
        }

        public List<object> GroupMailBoxResult
        {
            get
            {
                return this.groupMailBoxResult;
            }
            set
            {
                this.groupMailBoxResult = value;
            }
        }

        public List<object> PrivateChannelUserResult
        {
            get
            {
                return this.privateChannelUserResult;
            }
            set
            {
                this.privateChannelUserResult = value;
            }
        }

        public List<object> StreamSettings
        {
            get
            {
                return this.streamSettings;
            }
            set
            {
                this.streamSettings = value;
            }
        }

        public List<object> StreamVideoResult
        {
            get
            {
                return this.streamVideoResult;
            }
            set
            {
                this.streamVideoResult = value;
            }
        }

        /// <summary>
        /// Untyped, unlike the SitePermissionResult, ListPermissionResult and
        /// DocumentPermissionResult lists further down; nothing in this class copies entries
        /// between them.
        /// </summary>
        public List<object> PermissionResult
        {
            get
            {
                return this.permissionResult;
            }
            set
            {
                this.permissionResult = value;
            }
        }

        public List<object> ChatsResult
        {
            get
            {
                return this.chatsResult;
            }
            set
            {
                this.chatsResult = value;
            }
        }

        public List<object> ChatMessageResult
        {
            get
            {
                return this.chatMessageResult;
            }
            set
            {
                this.chatMessageResult = value;
            }
        }

        public List<object> ChatUserResult
        {
            get
            {
                return this.chatUserResult;
            }
            set
            {
                this.chatUserResult = value;
            }
        }

        /// <summary>
        /// Kept separate from OneNoteResult, so each list has to be filled on its own.
        /// </summary>
        public List<object> OneNoteFileResult
        {
            get
            {
                return this.oneNoteFileResult;
            }
            set
            {
                this.oneNoteFileResult = value;
            }
        }

        public List<object> YammerGroupUserResult
        {
            get
            {
                return this.yammerGroupUserResult;
            }
            set
            {
                this.yammerGroupUserResult = value;
            }
        }

        public List<object> YammerMessageResult
        {
            get
            {
                return this.yammerMessageResult;
            }
            set
            {
                this.yammerMessageResult = value;
            }
        }

        public List<object> YammerNetworkUserResult
        {
            get
            {
                return this.yammerNetworkUserResult;
            }
            set
            {
                this.yammerNetworkUserResult = value;
            }
        }

        public List<object> YammerExportResult
        {
            get
            {
                return this.yammerExportResult;
            }
            set
            {
                this.yammerExportResult = value;
            }
        }

        public List<object> YammerMessageMetadataResult
        {
            get
            {
                return this.yammerMessageMetadataResult;
            }
            set
            {
                this.yammerMessageMetadataResult = value;
            }
        }

        public List<object> YammerTopicMessageResult
        {
            get
            {
                return this.yammerTopicMessageResult;
            }
            set
            {
                this.yammerTopicMessageResult = value;
            }
        }

        /// <summary>
        /// Same name as its element type, as with GroupUserResult; the typed lists from here down
        /// reject elements of other types at compile time.
        /// </summary>
        public List<SiteSecurityGroupResult> SiteSecurityGroupResult
        {
            get
            {
                return this.siteSecurityGroupResult;
            }
            set
            {
                this.siteSecurityGroupResult = value;
            }
        }

        public List<SitePermissionResult> SitePermissionResult
        {
            get
            {
                return this.sitePermissionResult;
            }
            set
            {
                this.sitePermissionResult = value;
            }
        }

        public List<ListPermissionResult> ListPermissionResult
        {
            get
            {
                return this.listPermissionResult;
            }
            set
            {
                this.listPermissionResult = value;
            }
        }

        public List<DocumentPermissionResult> DocumentPermissionResult
        {
            get
            {
                return this.documentPermissionResult;
            }
            set
            {
                this.documentPermissionResult = value;
            }
        }

        /// <summary>
        /// Last of the typed lists; like every list property, it returns null until a list is
        /// assigned.
        /// </summary>
        public List<ContentTypeResult> ContentTypeResult
        {
            get
            {
                return this.contentTypeResult;
            }
            set
            {
                this.contentTypeResult = value;
            }
        }
    }
}
