// Stand-in for Microsoft.SharePoint.Client (CSOM), Microsoft.Online.SharePoint.TenantAdministration and
// PnP.Framework.Provisioning.Model: only the types and members that SharepointMigration.dll uses. The PnP PowerShell
// stand-in module (stubs/PnP.PowerShell) fills these objects from its local tenant file.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.SharePoint.Client
{
    public class ClientContext
    {
        public ClientContext(string webFullUrl) { Url = webFullUrl; }
        public string Url { get; }
    }
    public class WebInformation { public string ServerRelativeUrl { get; set; } }
    /// <summary>
    /// Unlike CSOM, where Id, Url, WebTemplate, Language and ParentWeb are read-only and Language
    /// is a uint, every property of this stub has a setter and Language is an int.
    /// </summary>
    public class Web
    {
        public Guid Id { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public string WebTemplate { get; set; }
        public string Description { get; set; }
        public int Language { get; set; }
        public bool HasUniqueRoleAssignments { get; set; }
        public WebInformation ParentWeb { get; set; }
    }
    public class Site { }
    public class Folder { }
    public class FieldCollection { }
    public class FieldStringValues { }
    public class RoleAssignmentCollection { }
    public class ListItem
    {
        public int Id { get; set; }
        public Dictionary<string, object> FieldValues { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Attachments added here are sent by the next Invoke-PnPQuery.</summary>
        public List<object> AttachmentFiles { get; } = new List<object>();
    }
    public class AttachmentCreationInformation
    {
        public string FileName { get; set; }
        public Stream ContentStream { get; set; }
    }
}

namespace Microsoft.SharePoint.Client.Taxonomy
{
    public class TaxonomySession { }
}

namespace Microsoft.Online.SharePoint.TenantAdministration
{
    public class HubSiteProperties
    {
        public Guid ID { get; set; }
        public Guid SiteId { get; set; }
        public string SiteUrl { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string LogoUrl { get; set; }
        public bool HideNameInNavigation { get; set; }
        public bool RequiresJoinApproval { get; set; }
        public bool EnablePermissionsSync { get; set; }
    }
}

namespace PnP.Framework.Provisioning.Model
{
    /// <summary>Parts of a site that Get-PnPSiteTemplate exports.</summary>
    public enum Handlers { RegionalSettings, Lists, Files, Pages, ComposedLook }
}
