/*
 * Holds one to-do subscription record as eight string properties over private fields, with no
 * logic beyond get and set. Its shape follows SPSubscription: a _self and id pair, a subscription
 * id, a notified time, a last check time and an expiration time, all kept as unparsed strings.
 * Every property is null until it is set.
 */
namespace Common.Modals
{
    public class ToDoSubscription
    {
        private string taskFolderId;

        private string userName;

        private string toDoNotifiedTime;

        private string selfLink;

        private string documentId;

        private string subscriptionId;

        private string lastCheckIn;

        private string subscriptionExpirationDateTime;

        public string TaskFolderId
        {
            get
            {
                return this.taskFolderId;
            }
            set
            {
                this.taskFolderId = value;
            }
        }

        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }

        public string ToDoNotifiedTime
        {
            get
            {
                return this.toDoNotifiedTime;
            }
            set
            {
                this.toDoNotifiedTime = value;
            }
        }

        /// <summary>
        /// As in SPSubscription, _self and id expose selfLink and documentId under different public
        /// names. Name-based serialization uses the public names.
        /// </summary>
        public string _self
        {
            get
            {
                return this.selfLink;
            }
            set
            {
                this.selfLink = value;
            }
        }

        public string id
        {
            get
            {
                return this.documentId;
            }
            set
            {
                this.documentId = value;
            }
        }

        public string SubscriptionId
        {
            get
            {
                return this.subscriptionId;
            }
            set
            {
                this.subscriptionId = value;
            }
        }

        /// <summary>
        /// This record names its last-check value lastCheckInTime, while SPSubscription uses
        /// lastCheckOutTime. Shared handling code therefore cannot reach both by one property name.
        /// </summary>
        public string lastCheckInTime
        {
            get
            {
                return this.lastCheckIn;
            }
            set
            {
                this.lastCheckIn = value;
            }
        }

        public string SubscriptionExpirationDateTime
        {
            get
            {
                return this.subscriptionExpirationDateTime;
            }
            set
            {
                this.subscriptionExpirationDateTime = value;
            }
        }
    }
}
