/*
 * Defines the progress record for one site copy. StatusInfo holds the source and target site URLs,
 * a list of steps performed and a list of ListDetails records. Each ListDetails holds row counts
 * for one list plus a list of ListAttachment records. The three classes only nest one another, and
 * every member is a get/set pass-through over a field with no initializer. Lists therefore start
 * as null, ints as 0 and the DateTime as its default value until other code assigns them.
 */
using System;
using System.Collections.Generic;

namespace SharepointMigration.common
{
    /// <summary>
    /// Handlers and List are separate lists with no link between their entries; a step in Handlers
    /// is a plain string, so tying a step to a list record is up to the caller.
    /// </summary>
    public class StatusInfo
    {
        //status steps
        private List<String> handlers;

        /// <summary>
        /// URLs are kept exactly as given, with no normalisation, so two values that differ only in
        /// case or a trailing slash count as different strings.
        /// </summary>
        private String sourceSiteUrl;

        private String targetSiteUrl;

        private List<ListDetails> list;

        /// <summary>
        /// steps performed list
        /// </summary>
        public List<String> Handlers
        {
            get
            {
                return this.handlers;
            }
            set
            {
                this.handlers = value;
            }
        }

        public String SourceSiteUrl
        {
            get
            {
                return this.sourceSiteUrl;
            }
            set
            {
                this.sourceSiteUrl = value;
            }
        }

        public String TargetSiteUrl
        {
            get
            {
                return this.targetSiteUrl;
            }
            set
            {
                this.targetSiteUrl = value;
            }
        }


        /// <summary>
        /// Null until assigned, so ListDetails entries can be added only after the property is set
        /// to a new list.
        /// </summary>
        public List<ListDetails> List
        {
            get
            {
                return this.list;
            }
            set
            {
                this.list = value;
            }
        }
    }


    /// <summary>
    /// TotalDataRows and MigratedDataRowsCount are independent ints; nothing keeps the migrated
    /// count at or below the total. A caller computing progress must guard a total of 0 and avoid
    /// integer division: with 40 migrated of 50, 40 / 50 in int arithmetic is 0, so cast to double
    /// first to get 0.8.
    /// </summary>
    public class ListDetails
    {
        private string listName;

        /// <summary>
        /// An unset value stays default(DateTime), which is the smallest DateTime, so comparing it
        /// with any real timestamp makes the record look older.
        /// </summary>
        private DateTime lastModifiedTime;

        private int totalDataRows;

        private int migratedDataRowsCount;

        /// <summary>
        /// No uniqueness check: adding the same number twice leaves two entries, and
        /// List&lt;int&gt;.Contains scans the whole list.
        /// </summary>
        private List<int> datarowswithAttachments;

        /// <summary>
        /// Kept separately from datarowswithAttachments, so the two can hold different counts
        /// unless writers update both.
        /// </summary>
        private List<ListAttachment> listAttachments;

        /// <summary>
        /// Store the status info of SharepointList
        /// </summary>
        /// 

        public string ListName
        {
            get
            {
                return this.listName;
            }
            set
            {
                this.listName = value;
            }
        }


        public DateTime LastModifiedTime
        {
            get
            {
                return this.lastModifiedTime;
            }
            set
            {
                this.lastModifiedTime = value;
            }
        }


        public int TotalDataRows
        {
            get
            {
                return this.totalDataRows;
            }
            set
            {
                this.totalDataRows = value;
            }
        }



        public int MigratedDataRowsCount
        {
            get
            {
                return this.migratedDataRowsCount;
            }
            set
            {
                this.migratedDataRowsCount = value;
            }
        }


        public List<int> DatarowswithAttachments
        {
            get
            {
                return this.datarowswithAttachments;
            }
            set
            {
                this.datarowswithAttachments = value;
            }
        }

        /// <summary>
        /// Store the attachment info
        /// </summary>
        public List<ListAttachment> ListAttachments
        {
            get
            {
                return this.listAttachments;
            }
            set
            {
                this.listAttachments = value;
            }
        }
    }

    /// <summary>
    /// NumofAttachments is a stored count, not derived from AttachmentFileNames.Count, so the two
    /// disagree if only one is updated; for example, setting it to 3 while adding two names leaves
    /// 3 and 2.
    /// </summary>
    public class ListAttachment
    {
        /// <summary>
        /// List Item Id
        /// </summary>
        private int itemId;

        /// <summary>
        /// Numberfo attachments
        /// </summary>
        private int numofAttachments;

        /// <summary>
        /// The file names which have been uploaded
        /// </summary>
        private List<String> attachmentFileNames;

        /// <summary>
        /// Maintain the downloaded file name for future deletion of file
        /// </summary>
        private List<DownloadFileDetails> downloadedFileNames;

        /// <summary>
        /// A plain string list with no link to downloadedFileNames; removing a download entry does
        /// not touch this list.
        /// </summary>
        private List<String> uploadedFileNames;

        /// <summary>
        /// Reads 0 when never set, since int fields default to 0.
        /// </summary>
        public int ItemId
        {
            get
            {
                return this.itemId;
            }
            set
            {
                this.itemId = value;
            }
        }


        public int NumofAttachments
        {
            get
            {
                return this.numofAttachments;
            }
            set
            {
                this.numofAttachments = value;
            }
        }

        public List<String> AttachmentFileNames
        {
            get
            {
                return this.attachmentFileNames;
            }
            set
            {
                this.attachmentFileNames = value;
            }
        }

        public List<DownloadFileDetails> DownloadedFileNames
        {
            get
            {
                return this.downloadedFileNames;
            }
            set
            {
                this.downloadedFileNames = value;
            }
        }

        public List<String> UploadedFileNames
        {
            get
            {
                return this.uploadedFileNames;
            }
            set
            {
                this.uploadedFileNames = value;
            }
        }
    }
}
