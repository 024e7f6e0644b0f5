/*
 * Holds one subscription record as mutable string, list and object properties with no logic of its
 * own. Every getter returns its backing field and every setter overwrites it, with no validation,
 * copying or defaulting. The notified, check-out and expiration times are kept as strings, so any
 * parsing or comparison is left to the caller. Both list fields and the board object are null on a
 * new instance until something assigns them, so readers must check for null before iterating or
 * casting.
 */
using System.Collections.Generic;

namespace Common.Modals
{
    public class SPSubscription
    {
        private string listId;

        private string subscriptionId;

        /// <summary>
        /// Users starts null. The setter stores the caller's list reference itself, so later
        /// changes made through either reference show up in both.
        /// </summary>
        private List<UserData> users;

        private string siteUrl;

        private string siteTitle;

        private string listTitle;

        private string selfLink;

        private string documentId;

        private string spNotifiedTime;

        private string lastCheckOut;

        private string subscriptionExpirationDateTime;

        private string mapping;

        private string boardId;

        private string tenantId;

        private string subscriptionOwner;

        private List<InvitationInfo> invitationSent;

        /// <summary>
        /// Typed as object, so any value can be stored here, and a reader must cast or inspect it
        /// before use. Nothing in this class constrains its shape.
        /// </summary>
        private object boardInfo;

        public string ListId
        {
            get
            {
                return this.listId;
            }
            set
            {
                this.listId = value;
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

        public List<UserData> Users
        {
            get
            {
                return this.users;
            }
            set
            {
                this.users = value;
            }
        }

        public string SiteUrl
        {
            get
            {
                return this.siteUrl;
            }
            set
            {
                this.siteUrl = value;
            }
        }

        public string SiteTitle
        {
            get
            {
                return this.siteTitle;
            }
            set
            {
                this.siteTitle = value;
            }
        }

        public string ListTitle
        {
            get
            {
                return this.listTitle;
            }
            set
            {
                this.listTitle = value;
            }
        }

        /// <summary>
        /// The public names _self and id differ from the fields selfLink and documentId. Anything
        /// that reads public properties by name, such as a reflection-based serializer, sees the
        /// property names, so renaming these properties changes that external shape.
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

        public string SpNotifiedTime
        {
            get
            {
                return this.spNotifiedTime;
            }
            set
            {
                this.spNotifiedTime = value;
            }
        }

        /// <summary>
        /// Exposed as lastCheckOutTime, in lower camel case unlike most of its siblings, over the
        /// field lastCheckOut. If anything maps this value by name, keep the exact spelling.
        /// </summary>
        public string lastCheckOutTime
        {
            get
            {
                return this.lastCheckOut;
            }
            set
            {
                this.lastCheckOut = value;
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

        public string Mapping
        {
            get
            {
                return this.mapping;
            }
            set
            {
                this.mapping = value;
            }
        }

        public string BoardId
        {
            get
            {
                return this.boardId;
            }
            set
            {
                this.boardId = value;
            }
        }

        public string TenantId
        {
            get
            {
                return this.tenantId;
            }
            set
            {
                this.tenantId = value;
            }
        }

        public string SubscriptionOwner
        {
            get
            {
                return this.subscriptionOwner;
            }
            set
            {
                this.subscriptionOwner = value;
            }
        }

        /// <summary>
        /// Like Users, this starts null and holds whatever list reference is assigned. Duplicate
        /// entries are kept as given.
        /// </summary>
        public List<InvitationInfo> InvitationSent
        {
            get
            {
                return this.invitationSent;
            }
            set
            {
                this.invitationSent = value;
            }
        }

        public object BoardInfo
        {
            get
            {
                return this.boardInfo;
            }
            set
            {
                this.boardInfo = value;
            }
        }
    }
}
