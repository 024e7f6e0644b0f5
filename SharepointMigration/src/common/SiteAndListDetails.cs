/*
 * Plain data holders with auto-properties and no logic. They describe tenant sites, subsites,
 * lists and list files, and a response type pairs a SiteDetails result with a message. tenantInfo
 * and siteInfo bundle a tenant URL and token key with NodeConfig and SharepointMigrationSettings,
 * both imported from Common.Modals.
 */
using System;
using Common.Modals;

namespace SharepointMigration.common
{
    /// <summary>
    /// Describes a file attached to a list field; the file content itself sits in the untyped
    /// nativeFile property.
    /// </summary>
    public class listThumbnail
    {
        public String type { get; set; }

        public String fileName { get; set; }

        /// <summary>
        /// Typed as Object, so any value can be stored and readers must cast it back to whatever
        /// type was put in.
        /// </summary>
        public Object nativeFile { get; set; }

        public String fieldName { get; set; }

        public String serverUrl { get; set; }

        public String serverRelativeUrl { get; set; }

        /// <summary>
        /// Left unassigned, this and the other Guid properties stay Guid.Empty, which cannot be
        /// told apart from a real empty id.
        /// </summary>
        public Guid id { get; set; }
    }

    public class tenantSiteDetails
    {
        public string siteTitle { get; set; }

        public string siteType { get; set; }

        public string siteTemplate { get; set; }

        public string siteUrl { get; set; }

        public bool isHubSite { get; set; }

        public Guid siteId { get; set; }

        public string siteAddress { get; set; }

        public string siteStatus { get; set; }
    }

    /// <summary>
    /// Repeats most tenantSiteDetails properties but swaps isHubSite for isSubSite and adds
    /// description, parentWebUrl and webId; the two classes share no base type, so code handling
    /// both must copy fields by hand.
    /// </summary>
    public class subSiteDetails
    {
        public string siteTitle { get; set; }

        public string siteType { get; set; }

        public string siteTemplate { get; set; }

        public string siteUrl { get; set; }

        public Guid siteId { get; set; }

        public string siteAddress { get; set; }

        public string description { get; set; }

        public bool isSubSite { get; set; }

        public string parentWebUrl { get; set; }

        public Guid webId { get; set; }
    }

    public class SiteDetails
    {
        public string Description { get; set; }

        public string GroupMail { get; set; }

        public System.Guid GroupId { get; set; }

        public string SiteDesign { get; set; }

        public string Visibility { get; set; }

        public bool IsCurrentUserOwner { get; set; }

        public int TimeZoneId { get; set; }

        public System.Guid SiteId { get; set; }

        public System.Guid WebId { get; set; }

        public System.Guid HubSiteId { get; set; }

        public bool IsHubSite { get; set; }

        public string SiteTitle { get; set; }

        public System.Guid SiteCollectionId { get; set; }
    }

    /// <summary>
    /// Nothing here ties Result and Message together, so either may be null or set independently of
    /// the other.
    /// </summary>
    public class SiteDetailsResponse
    {
        public SiteDetails Result { get; set; }

        public string Message { get; set; }
    }

    public class ListInfo
    {
        public string listTitle { get; set; }

        public bool isHiddenList { get; set; }

        public Guid listId { get; set; }

        public string listUrl { get; set; }
    }

    public class tenantInfo
    {
        public string tenantUrl { get; set; }

        public string tokenKey { get; set; }

        public NodeConfig NodeConfig { get; set; }

        public SharepointMigrationSettings SharepointMigrationSettings { get; set; }
    }

    /// <summary>
    /// Carries the tenantInfo properties plus siteUrl, hubSiteId and siteType for a single site.
    /// </summary>
    public class siteInfo
    {
        /// <summary>
        /// Static, so one value is shared by every siteInfo instance; the internal setter limits
        /// writes to code in this assembly, while any caller can read it.
        /// </summary>
        public static string Status { get; internal set; }

        public string tenantUrl { get; set; }

        public string siteUrl { get; set; }

        /// <summary>
        /// Held as a string, unlike the Guid ids in the other classes, so comparing it with them
        /// needs a conversion.
        /// </summary>
        public string hubSiteId { get; set; }

        public string tokenKey { get; set; }

        public string siteType { get; set; }

        public NodeConfig NodeConfig { get; set; }

        public SharepointMigrationSettings SharepointMigrationSettings { get; set; }
    }
}
