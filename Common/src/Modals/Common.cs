/*
 * Plain data-carrying classes made only of public auto-properties, with no methods, so none of
 * them checks, parses or converts what it holds. Related pieces link only by nesting:
 * InviteMailInfo holds a list of InvitationInfo, and MailExportImportInfo groups source and target
 * tokens, passwords, addresses and site URLs with settings objects. List, array and object
 * properties start as null, and boolean flags start as false, until a caller sets them.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Common.Modals
{
    /// <summary>
    /// Every property is text or a list of text, so LastRunTime and Status are kept as strings and
    /// a caller must parse them before comparing times.
    /// </summary>
    public class HistoryLog
    {
        public string id { get; set; }

        /// <summary>
        /// Starts as null rather than an empty list, so code that reads it must check before
        /// iterating.
        /// </summary>
        public List<string> Users { get; set; }

        public string SubscriptionId { get; set; }

        public string ListOrFolderId { get; set; }

        public string LastRunTime { get; set; }

        public string Status { get; set; }

        public string _self { get; set; }

        public string Action { get; set; }
    }

    public class RunningKeyStatus
    {
        public string Key { get; set; }

        public string id { get; set; }

        public string Type { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Text, like HistoryLog.LastRunTime, with no format enforced here.
        /// </summary>
        public string LastUpdatedTime { get; set; }

        public string _self { get; set; }
    }

    public class InviteMailInfo
    {
        public string FromAddress { get; set; }

        /// <summary>
        /// Each recipient carries its own From, To and Status, so a status can be recorded per
        /// recipient apart from the shared FromAddress.
        /// </summary>
        public List<InvitationInfo> ToAddresses { get; set; }

        public List<string> BccAddresses { get; set; }

        public string content { get; set; }
    }

    public class InvitationInfo
    {
        public string From { get; set; }

        public string To { get; set; }

        public string Status { get; set; }
    }

    public class MailServiceSettings
    {
        public string accessKey { get; set; }

        public string secretKey { get; set; }

        public string fromAddress { get; set; }
    }

    public class W365AccessTokenSetting
    {
        public string appId { get; set; }
        public string appSecret { get; set; }
        public string W365Host { get; set; }
    }

    public class AdUser
    {
        public string userName { get; set; }

        public string password { get; set; }

        public string server { get; set; }

        public bool isAddScope { get; set; }
    }

    public class ScopeInfoDto
    {
        public string DomainName { get; set; }

        public string DomainController { get; set; }

        public List<string> Servers { get; set; }

        public bool IsAuthenticated { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// These flags default to false, so a new instance reads as not being edited, not saved and
        /// not authenticated until a caller sets them.
        /// </summary>
        public bool isEdit { get; set; }

        public string Message { get; set; }

        public bool isSaved { get; set; }

        public bool UseBasicAuthForExchange { get; set; }
        public bool UseCredential { get; set; }
    }

    public class Command
    {
        public string actionName { get; set; }

        public string input { get; set; }

        public string libKey { get; set; }

        public string indexFileName { get; set; }
    }

    public class SyncTimeInterval
    {
        /// <summary>
        /// Both bounds are strings, and nothing here checks their format or that from comes before
        /// to.
        /// </summary>
        public string from { get; set; }

        public string to { get; set; }
    }

    public class FileData
    {
        public string type { get; set; }
        /// <summary>
        /// Defaults to null, not an empty array, so readers must check for null before using
        /// Length.
        /// </summary>
        public byte[] data { get; set; }
    }

    public class DateLimit
    {
        public string fromUtc { get; set; }

        public string toUtc { get; set; }
    }

    public class ServiceOptions
    {
        public string libraryPath { get; set; }

        public string StartFunction { get; set; }

        public string StopFunction { get; set; }

        public string type { get; set; }
    }

    public class MailExportImportInfo
    {
        public TokenDetail sourceUserToken { get; set; }

        public string sourcePassword { get; set; }

        public string sourceGroupAddress { get; set; }

        public string targetGroupAddress { get; set; }

        public TokenDetail targetUserToken { get; set; }

        public string targetPassword { get; set; }

        public string sourceSiteUrl { get; set; }

        public string targetSiteUrl { get; set; }

        /// <summary>
        /// Typed as object, so any value fits, and readers must cast it to the type they expect;
        /// results works the same way.
        /// </summary>
        public object migrationResult { get; set; }

        public string action { get; set; }

        public object results { get; set; }

        public CommonDBSettings SQLSettings { get; set; }
        public MailBoxMigrationSettings MailBoxMigrationSettings { get; set; }

        public NodeConfig nodeConfig { get; set; }
    }

    public class AssociatedSite
    {
        public string sourceSiteUrl { get; set; }

        public string targetSiteUrl { get; set; }
    }
}
