/*
 * Holds a sync marker made of a last sync time string, a subscription id and a list of item ids,
 * each a plain get and set with no logic. ItemIds starts null and keeps the caller's list
 * reference, so a caller must assign a list before adding ids through this property.
 */
using System.Collections.Generic;

namespace Common.Modals
{
    public class Settings
    {
        private string lastSyncTime;

        private string subscriptionId;

        private List<string> itemIds;

        public string LastSyncTime
        {
            get
            {
                return this.lastSyncTime;
            }
            set
            {
                this.lastSyncTime = value;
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

        public List<string> ItemIds
        {
            get
            {
                return this.itemIds;
            }
            set
            {
                this.itemIds = value;
            }
        }
    }
}
