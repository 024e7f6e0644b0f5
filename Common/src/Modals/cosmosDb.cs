/*
 * Holds connection settings for one database as thirteen string properties: an endpoint URL, a
 * primary key, a database id, and a collection id and partition key pair for each of the user, SP,
 * to-do, history and running queue records. Each property is a plain get and set with no
 * validation, so a missing setting shows up as null only when a caller uses it. The pairs are
 * independent, and nothing here ties a collection id to its partition key.
 */
namespace Common.Modals
{
    public class cosmosDb
    {
        private string endPointUrl;

        private string primaryKey;

        private string databaseId;

        private string userCollectionId;

        private string userPartitionKey;

        private string spCollectionId;

        private string spPartitionKey;

        private string toDoCollectionId;

        private string toDoPartitionKey;

        private string historyCollectionId;

        private string historyPartitionKey;

        private string runningQueueCollectionId;

        private string runningQueuePartitionKey;

        public string EndPointUrl
        {
            get
            {
                return this.endPointUrl;
            }
            set
            {
                this.endPointUrl = value;
            }
        }

        public string PrimaryKey
        {
            get
            {
                return this.primaryKey;
            }
            set
            {
                this.primaryKey = value;
            }
        }

        public string DatabaseId
        {
            get
            {
                return this.databaseId;
            }
            set
            {
                this.databaseId = value;
            }
        }

        /// <summary>
        /// The collection properties end in an upper-case ID while their fields end in Id.
        /// Name-based binding uses the upper-case property names, so configuration keys must match
        /// that spelling.
        /// </summary>
        public string UserCollectionID
        {
            get
            {
                return this.userCollectionId;
            }
            set
            {
                this.userCollectionId = value;
            }
        }

        /// <summary>
        /// Each partition key is stored apart from its collection id, so changing a collection id
        /// leaves its partition key as it was. When moving a record set, set both values together.
        /// </summary>
        public string UserPartitionKey
        {
            get
            {
                return this.userPartitionKey;
            }
            set
            {
                this.userPartitionKey = value;
            }
        }

        public string SPCollectionID
        {
            get
            {
                return this.spCollectionId;
            }
            set
            {
                this.spCollectionId = value;
            }
        }

        public string SPPartitionKey
        {
            get
            {
                return this.spPartitionKey;
            }
            set
            {
                this.spPartitionKey = value;
            }
        }

        public string ToDoCollectionID
        {
            get
            {
                return this.toDoCollectionId;
            }
            set
            {
                this.toDoCollectionId = value;
            }
        }

        public string ToDoPartitionKey
        {
            get
            {
                return this.toDoPartitionKey;
            }
            set
            {
                this.toDoPartitionKey = value;
            }
        }

        public string HistoryCollectionID
        {
            get
            {
                return this.historyCollectionId;
            }
            set
            {
                this.historyCollectionId = value;
            }
        }

        public string HistoryPartitionKey
        {
            get
            {
                return this.historyPartitionKey;
            }
            set
            {
                this.historyPartitionKey = value;
            }
        }

        /// <summary>
        /// The running queue pair follows the same pattern as the other pairs: one collection id
        /// and one partition key, both null until set.
        /// </summary>
        public string RunningQueueCollectionID
        {
            get
            {
                return this.runningQueueCollectionId;
            }
            set
            {
                this.runningQueueCollectionId = value;
            }
        }

        public string RunningQueuePartitionKey
        {
            get
            {
                return this.runningQueuePartitionKey;
            }
            set
            {
                this.runningQueuePartitionKey = value;
            }
        }
    }
}
