/*
 * Plain data carriers for a SharePoint migration. Each class holds only auto-properties, with no
 * logic, validation or constructors. Until a caller sets them, strings and lists are null, Guids
 * are Guid.Empty, ints are zero and DateTimes are DateTime.MinValue. Several classes bundle CSOM
 * objects from Microsoft.SharePoint.Client, pairing a ClientContext with a Web and a Site.
 */
using System;
using System.Collections.Generic;

namespace SharepointMigration.common 
{
    /// <summary>
    /// Collects the settings for creating a site. TimeZone is an int that stays zero when not
    /// assigned, and every other setting is a free-form string whose value is never checked.
    /// </summary>
    public class NewsiteInfo
    {
        public string TenantUrl { get; set; }
        public string SiteTitle { get; set; }
        public string SiteAlias { get; set; }
        public string GroupMail { get; set; }
        public string SiteType { get; set; }
        public string SiteTemplate { get; set; }
        public string SiteUrl { get; set; }
        public string SiteDesign { get; set; }
        public string SiteDescription { get; set; }
        public int TimeZone { get; set; }
        public string Privacy { get; set; }
    }
    /// <summary>
    /// Both an int Id and a string UserId are kept, and nothing here links or compares the two.
    /// </summary>
    public class siteUsersInfo
    {
        public string Email { get; set; }
        public int Id { get; set; }
        public string LoginName { get; set; }
        public string UserPrincipalName { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
    }
    public class migrationSqliteInfo
    {
        public string SourceSiteUrl { get; set; }
        public string TargetSiteUrl { get; set; }
        public string Status { get; set; }
        public string Key { get; set; }
    }
    /// <summary>
    /// Holds source and target CSOM objects side by side. The Web and Site properties are set
    /// independently of the ClientContext properties, so nothing here ties sourceWeb or sourceSite
    /// to sourceCtx.
    /// </summary>
    public class sourceTargetCtx
    {
        public Microsoft.SharePoint.Client.ClientContext sourceCtx { get; set; }
        public Microsoft.SharePoint.Client.ClientContext targetCtx { get; set; }
        public Microsoft.SharePoint.Client.Web sourceWeb { get; set; }
        public Microsoft.SharePoint.Client.Web targetWeb { get; set; }
        public Microsoft.SharePoint.Client.Site sourceSite { get; set; }
        public Microsoft.SharePoint.Client.Site targetSite { get; set; }
    }
    /// <summary>
    /// Single-site counterpart of sourceTargetCtx, holding one context, web and site.
    /// </summary>
    public class siteCtxInfo
    {
        public Microsoft.SharePoint.Client.ClientContext ctx { get; set; }
        public Microsoft.SharePoint.Client.Web web { get; set; }
        public Microsoft.SharePoint.Client.Site site { get; set; }
    }
    public class listMigrationInfo
    {
        public string Key { get; set; }
        public string Value { get; set; }
       
    }
    public class MigratedDataInfo
    {
        public string Key { get; set; }
        public string Details { get; set; }

    }

    public class hubSiteInformation
    {
        public string siteUrl { get; set; }
        public Guid siteId { get; set; }
        public string title { get; set; }
    }
    public class AssociatedSite
    {
        public string sourceSiteUrl { get; set; }
        public string targetSiteUrl { get; set; }
    }
    public class DownloadFileDetails
    {
        public string name { get; set; }
        public string DownloadedFileName { get; set; }
    }
    public class HubSiteInfo
    {
        public string siteUrl { get; set; }
        public Guid hubSiteId { get; set; }
        public string hubSiteUrl { get; set; }
        public string tokenKey { get; set; }
    }

    /// <summary>
    /// sites has no initializer, so it stays null until a list is assigned, and calling Add on a
    /// fresh instance throws NullReferenceException.
    /// </summary>
    public class fileJson
    {
        public List<Site> sites { get; set; }
    }
    public  class FileMigrationInfo
    {
        public string sourceSiteUrl { get; set; }
        public string targetSiteUrl { get; set; }
        /// <summary>
        /// Documents starts null, so a list must be assigned before entries are added.
        /// </summary>
        public List<String> Documents { get; set; }
    }
    public class statusFileJson
    {
        /// <summary>
        /// Files starts null, like the other list wrappers, and needs a list assigned before use.
        /// </summary>
        public List<StatusFile> Files { get; set; }
    }
    public class StatusFile
    {
        public string ServerRelativeUrl { get; set; }
        public string TargetFolderPath { get; set; }
        public string FileName { get; set; }
        public string ListTitle { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// An unset LastModifiedTime is DateTime.MinValue, which compares earlier than any real
        /// timestamp.
        /// </summary>
        public DateTime LastModifiedTime { get; set; }
        public string TargetFolderServerRelativeUrl { get; set; }
    }

    public class TargetDetails
    {
        /// <summary>
        /// Each Guid here defaults to Guid.Empty when unset, so an unfilled instance still carries
        /// valid-looking identifiers.
        /// </summary>
        public Guid DocumentLibraryId { get; set; }
        public Guid WebId { get; set; }
        public Guid RootFolderId { get; set; }
        public Guid RootFolderParentId { get; set; }
        public string SiteName { get; set; }
        public string DocumentLibraryName { get; set; }
        public Microsoft.SharePoint.Client.ClientContext Ctx { get; set; }
    }
    public class MigrationPackageFile
    {
        public string Filename { get; set; }
        public string Contents { get; set; }
    }
    public class fileInformation
    {
        public string Filename { get; set; }
        public DateTime LastModified { get; set; }
        public string fileFolderPath { get; set; }
        /// <summary>
        /// MD5Hash is stored as a plain string, and no length or format is enforced.
        /// </summary>
        public string MD5Hash { get; set; }
    }

}
