using System;
using System.Collections.Generic;

namespace SharepointMigration.common
{
    /// <summary>
    /// This is the model class to hold source and target list item details and the status of migration
    /// </summary>
    public class listItemInfo
    {
        /// <summary>
        /// A unique Job ID to keep track of how many times this process has been ran
        /// </summary>
        public string JobId { get; set; }

        /// <summary>
        /// The source site id 
        /// </summary>
        public Guid SourceSiteId { get; set; }

        /// <summary>
        /// The source site name
        /// </summary>
        public string SourceSiteName { get; set; }

        /// <summary>
        /// The target site id 
        /// </summary>
        public Guid TargetSiteId { get; set; }

        /// <summary>
        /// The target site name
        /// </summary>
        public string TargetSiteName { get; set; }

        /// <summary>
        /// The source list name
        /// </summary>
        public string SourceListName { get; set; }

        /// <summary>
        /// The target list name
        /// </summary>
        public string TargetListName { get; set; }

        /// <summary>
        /// The source list id 
        /// </summary>
        public Guid SourceListId { get; set; }

        /// <summary>
        /// The target list id 
        /// </summary>
        public Guid TargetListId { get; set; }

        /// <summary>
        /// The title of the item in source or target list for which the row is added
        /// </summary>
        public string ItemTitle { get; set; }

        /// <summary>
        /// The source item id
        /// </summary>
        public int SourceItemId { get; set; }

        /// <summary>
        /// The target item id
        /// </summary>
        public int TargetItemId { get; set; }

        /// <summary>
        /// The number of attachments linked to this list item 
        /// </summary>
        public int NumofAttachments { get; set; }

        /// <summary>
        /// The attachment file names linked to this list item
        /// </summary>
        public List<String> AttachmentFileNames { get; set; }
       

        public DateTime ModifiedTime { get; set; }

        public String Action { get; set; }

        public List<ItemPermissions> Permissions { get; set; }

        public bool IsLookUpField { get; set; }
        public string Status { get; set; }

        public string StatusCode { get; set; }
    }
}
