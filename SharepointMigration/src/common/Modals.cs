/*
 * Plain property bags with no methods or validation: settings, site and tenant details, token
 * fields, queue message contents, manifest counts and per-item migration results. They share no
 * state, so any of them can be created and filled in any order. Unset references stay null and
 * value types default to zero, false or Guid.Empty, except ManifestFileInfo.RowCount, which starts
 * at 2.
 */
using Common.Modals;
using System;

namespace SharepointMigration.common
{
    /// <summary>
    /// Every setting is a plain int, bool or string with no range checks, so a ThreadCount or wait
    /// time of zero or below is stored as given.
    /// </summary>
    public class Config
    {
        public int ThreadCount { get; set; }
        public bool IsAzureMigrationEnabled { get; set; }
        public string AzureBlobConnectionString { get; set; }
        public string AzureQueueName { get; set; }
        public string AzureSourceContainer { get; set; }
        public string AzureManifestContainer { get; set; }
        public int FileSize { get; set; }
        public int ThreadSleepTimeInSeconds { get; set; }
        public int ThreadTimeCheckInSeconds { get; set; }
        public int ThreadApiCount { get; set; }
        public int ThrottlingWaitTime { get; set; }
    }

    public class SiteDetail
    {
        public string SiteUrl { get; set; }

        public string SiteTitle { get; set; }

        public string tokenKey { get; set; }


    }

    /// <summary>
    /// value is typed object, so readers must cast it to whatever type the producer stored.
    /// </summary>
    public class ResultValue
    {
        public object value { get; set; }
        public string status { get; set; }

    }

    public class UserRoleDetail
    {
        public string Title { get; set; }
        public string LoginName { get; set; }
        public string Email { get; set; }
        public object Groups { get; set; }
        public object Permissions { get; set; }

    }

    public class TenantInfo
    {
        public string siteUrl { get; set; }
        public string siteType { get; set; }
        public string siteAdminUrl { get; set; }
        public string tokenKey { get; set; }

        public NodeConfig NodeConfig { get; set; }

        public SharepointMigrationSettings SharepointMigrationSettings { get; set; }

    }
    /// <summary>
    /// Snake-case names mirror the fields of an OAuth 2.0 token response; the expiry fields are
    /// typed object, so callers must convert them before doing arithmetic.
    /// </summary>
    public class TokenResult
    {
        public string token_type { get; set; }
        public string scope { get; set; }
        public object expires_in { get; set; }
        public object ext_expires_in { get; set; }
        public string access_token { get; set; }
        public string refresh_token { get; set; }
        public string id_token { get; set; }
        public string client_info { get; set; }
    }

    /// <summary>
    /// JobId is a Guid here but a string in SiteActionResult, so matching the two needs a
    /// conversion.
    /// </summary>
    public class QueueMessageInfo
    {
        public object FilesCreated { set; get; }
        public object TotalErrors { set; get; }
        public object Message { set; get; }
        public object Event { set; get; }
        public Guid JobId { set; get; }

    }
    public class ManifestFileInfo
    {
        /// <summary>
        /// Every new instance reads 2 until a caller overwrites it.
        /// </summary>
        public int RowCount { get; set; } = 2;
        public int FileCount { get; set; }
        public string SourceTargetSiteId { get; set; }
        public string Key { get; set; }

      

    }

    /// <summary>
    /// Unset id fields equal Guid.Empty and LastModifiedTime defaults to DateTime.MinValue, which
    /// lets callers detect fields that were never filled.
    /// </summary>
    public class SiteActionResult
    {
        public string JobId { get; set; }
        public string SourceSiteName { get; set; }

        public string SourceSiteUrl { get; set; }
        public Guid SourceSiteId { get; set; }


        public string TargetSiteName { get; set; }

        public string TargetSiteUrl { get; set; }

        public Guid TargetSiteId { get; set; }

        public string SourceItemName { get; set; }

        public string TargetItemName { get; set; }

        public Guid SourceItemId { get; set; }

        public Guid TargetItemId { get; set; }

        public DateTime LastModifiedTime { get; set; }

        public bool IsTemplateUpdated { get; set; }

        public int TotalDataRows { get; set; }
        public int MigratedDataRowsCount { get; set; }

        public string Action { get; set; }

        public string Status { get; set; }
        public string StatusCode { get;  set; }
    }
}
