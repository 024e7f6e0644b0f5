using System;
using Common.Modals;
using Common.Storage;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Queue;

namespace Common.Service
{
    /// <summary>
    /// Messages for the sync workers, on the Azure queues of the storage account.
    /// </summary>
    public class QueueService
    {
        public void AddQueueMessage(string message, string queueName)
        {
            CloudQueue queue = CloudStorageAccount.Parse(CloudStorage.ConnectionString).CreateCloudQueueClient().GetQueueReference(queueName);
            queue.CreateIfNotExistsAsync().GetAwaiter().GetResult();
            queue.AddMessageAsync(new CloudQueueMessage(message)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The checkout message of a list: sync its changes since the last checkout, for the user.
        /// </summary>
        public queueMessage CheckoutQueueCheck(SPSubscription subscription, string userId)
        {
            return new queueMessage { listId = subscription.ListId, syncTime = subscription.lastCheckOutTime, triggeredFrom = userId };
        }
    }
}
