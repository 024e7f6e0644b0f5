/*
 * Stores and looks up subscription, history and user records in Azure Cosmos DB containers named
 * by the cosmosDb settings. Every lookup goes through All, which reads a container's whole feed
 * and then filters in memory with LINQ, so each call costs one full read of that container. Writes
 * go through Create and Upsert, which take the partition key value from the record itself through
 * KeyOf. Delete also reads the feed and removes each matching record by its id. User names and
 * owners match ignoring case through Same, while ids, mappings and tenant ids match exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Modals;
using Microsoft.Azure.Cosmos;
using Newtonsoft.Json.Linq;

namespace Common.Service
{
    /// <summary>
    /// Subscription records over the cosmosDb settings: one container each for users, SharePoint
    /// lists, task folders and history. Records are read from the container's feed and picked in
    /// memory; writes are upserts keyed by the container's partition key path.
    /// </summary>
    public class SubscriptionService
    {
        private readonly cosmosDb _settings;
        private readonly CosmosClient _client;

        public SubscriptionService(cosmosDb settings)
        {
            _settings = settings;
            // One client per service instance, in gateway mode and limited to the given endpoint;
            // every Container call takes its container handle from it.
            _client = new CosmosClient(settings.EndPointUrl, settings.PrimaryKey,
                new CosmosClientOptions { ConnectionMode = ConnectionMode.Gateway, LimitToEndpoint = true });
        }

        /// <summary>
        /// Creates the database and the five containers listed below when they are missing, each
        /// partitioned by its configured key path; existing ones are left as they are. The answer
        /// is an anonymous object holding the database id and the container ids in the listed
        /// order.
        /// </summary>
        public async Task<object> CreateConfigDatabase()
        {
            Database database = (await _client.CreateDatabaseIfNotExistsAsync(_settings.DatabaseId)).Database;
            var containers = new[] { (_settings.UserCollectionID, _settings.UserPartitionKey), (_settings.SPCollectionID, _settings.SPPartitionKey),
                (_settings.ToDoCollectionID, _settings.ToDoPartitionKey), (_settings.HistoryCollectionID, _settings.HistoryPartitionKey),
                (_settings.RunningQueueCollectionID, _settings.RunningQueuePartitionKey) };
            foreach (var (id, partitionKey) in containers)
            {
                // Awaited one at a time, so a failure stops the loop and the later containers are
                // not created.
                await database.CreateContainerIfNotExistsAsync(id, partitionKey);
            }
            return new { database = database.Id, containers = containers.Select(c => c.Item1) };
        }

        public Task<ToDoSubscription> CreateToDoSubscriptionData(ToDoSubscription data) => Create(_settings.ToDoCollectionID, _settings.ToDoPartitionKey, data);
        /// <summary>
        /// These lookups return the first match in feed order, or null when none matches.
        /// </summary>
        public async Task<ToDoSubscription> GetToDoSubscriptionByTaskFolderId(string taskFolderId) => (await All<ToDoSubscription>(_settings.ToDoCollectionID)).FirstOrDefault(s => s.TaskFolderId == taskFolderId);
        public async Task<ToDoSubscription> GetToDoSubscriptionBySubscriptionId(string subscriptionId) => (await All<ToDoSubscription>(_settings.ToDoCollectionID)).FirstOrDefault(s => s.SubscriptionId == subscriptionId);
        public async Task<ToDoSubscription> GetToDoSubscriptionByUserId(string userId) => (await All<ToDoSubscription>(_settings.ToDoCollectionID)).FirstOrDefault(s => Same(s.UserName, userId));
        /// <summary>
        /// Blocks the calling thread until the whole feed has been read.
        /// </summary>
        public List<ToDoSubscription> GetAllToDoSubscription() => All<ToDoSubscription>(_settings.ToDoCollectionID).GetAwaiter().GetResult();
        public Task<ToDoSubscription> UpdateToDoSubscription(ToDoSubscription data) => Upsert(_settings.ToDoCollectionID, _settings.ToDoPartitionKey, data);
        /// <summary>
        /// Removes every record with this TaskFolderId, not just the first; when none matches,
        /// nothing is deleted.
        /// </summary>
        public Task DeleteToDoSubscriptionInfo(string taskFolderId, string documentLink) => Delete<ToDoSubscription>(_settings.ToDoCollectionID, _settings.ToDoPartitionKey, s => s.TaskFolderId == taskFolderId);

        public Task<SPSubscription> CreateSpSubscriptionData(SPSubscription data) => Create(_settings.SPCollectionID, _settings.SPPartitionKey, data);
        public async Task<SPSubscription> GetSPSubscriptionByListId(string listId) => (await All<SPSubscription>(_settings.SPCollectionID)).FirstOrDefault(s => s.ListId == listId);
        public async Task<SPSubscription> GetSpSubscriptionBySubscriptionId(string subscriptionId) => (await All<SPSubscription>(_settings.SPCollectionID)).FirstOrDefault(s => s.SubscriptionId == subscriptionId);
        public List<SPSubscription> GetAllSpSubscription() => All<SPSubscription>(_settings.SPCollectionID).GetAwaiter().GetResult();
        /// <summary>
        /// A subscription with a null Users list counts as no match instead of throwing; user ids
        /// are compared ignoring case.
        /// </summary>
        public List<SPSubscription> GetAllSpSubscriptionforUser(string userId) => GetAllSpSubscription().Where(s => s.Users != null && s.Users.Any(u => Same(u.UserId, userId))).ToList();
        public Task<SPSubscription> UpdateSpSubscription(SPSubscription data) => Upsert(_settings.SPCollectionID, _settings.SPPartitionKey, data);
        public Task DeleteSpSubscriptionInfo(string listId, string documentLink) => Delete<SPSubscription>(_settings.SPCollectionID, _settings.SPPartitionKey, s => s.ListId == listId);
        /// <summary>
        /// These three read the whole SP container through GetAllSpSubscription and filter in
        /// memory; mapping and tenant id must match exactly, and the owner matches ignoring case.
        /// </summary>
        public async Task<List<SPSubscription>> GetAllSpSubscriptionByMapping(string mappingKey) => GetAllSpSubscription().Where(s => s.Mapping == mappingKey).ToList();
        public async Task<List<SPSubscription>> GetAllSpSubscriptionByTenantId(string tenantId) => GetAllSpSubscription().Where(s => s.TenantId == tenantId).ToList();
        public async Task<List<SPSubscription>> GetAllSpSubscriptionBySubscriptionOwner(string subscriptionOwner) => GetAllSpSubscription().Where(s => Same(s.SubscriptionOwner, subscriptionOwner)).ToList();
        /// <summary>
        /// A null InvitationSent list counts as no match; the recipient is compared ignoring case.
        /// </summary>
        public List<SPSubscription> GetInvitedListsForUser(string user) => GetAllSpSubscription().Where(s => s.InvitationSent != null && s.InvitationSent.Any(i => Same(i.To, user))).ToList();

        public Task<HistoryLog> CreateHistoryLog(HistoryLog data)
        {
            // A log without an id gets a fresh GUID string, while an id already set is kept;
            // creating a second record with the same id in the same partition fails with a
            // conflict.
            data.id = data.id ?? Guid.NewGuid().ToString();
            return Create(_settings.HistoryCollectionID, _settings.HistoryPartitionKey, data);
        }

        /// <summary>
        /// Logs whose Users list is null are skipped rather than throwing.
        /// </summary>
        public async Task<List<HistoryLog>> GetHistoryLogForUser(string upn) => (await All<HistoryLog>(_settings.HistoryCollectionID)).Where(h => h.Users != null && h.Users.Any(u => Same(u, upn))).ToList();
        public async Task<UserCollection> GetUserInfobyUserName(string userName) => (await All<UserCollection>(_settings.UserCollectionID)).FirstOrDefault(u => Same(u.UserName, userName));

        /// <summary>
        /// Also handles null: two nulls are equal, and null never equals text.
        /// </summary>
        private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        private Container Container(string id) => _client.GetContainer(_settings.DatabaseId, id);

        /// <summary>
        /// The value at the partition key path ("/id", "/TenantId") of a record.
        /// </summary>
        private static PartitionKey KeyOf(object record, string path) => new PartitionKey((string)JObject.FromObject(record).SelectToken(path.Trim('/').Replace('/', '.')));

        /// <summary>
        /// Pages through every document of the container until HasMoreResults is false; a null
        /// query text means no filter. An empty container gives an empty list, never null.
        /// </summary>
        private async Task<List<T>> All<T>(string containerId)
        {
            var records = new List<T>();
            using (FeedIterator<T> feed = Container(containerId).GetItemQueryIterator<T>((string)null))
            {
                while (feed.HasMoreResults)
                {
                    // Each page is added as it arrives, so the whole container ends up in memory.
                    records.AddRange(await feed.ReadNextAsync());
                }
            }
            return records;
        }

        /// <summary>
        /// KeyOf turns the path into a JSON token path, e.g. "/id" becomes "id" and "/a/b" becomes
        /// "a.b", and it reads that value from the record as the partition key.
        /// </summary>
        private async Task<T> Create<T>(string containerId, string partitionKey, T record) => (await Container(containerId).CreateItemAsync(record, KeyOf(record, partitionKey))).Resource;

        /// <summary>
        /// Replaces the record with the same id and partition key, or inserts it when there is
        /// none.
        /// </summary>
        private async Task<T> Upsert<T>(string containerId, string partitionKey, T record) => (await Container(containerId).UpsertItemAsync(record, KeyOf(record, partitionKey))).Resource;

        private async Task Delete<T>(string containerId, string partitionKey, Func<T, bool> match)
        {
            foreach (T record in (await All<T>(containerId)).Where(match))
            {
                // The id is read from the record's JSON "id" field, so T must serialize its id
                // under that exact name. The partition key comes from the same path that the
                // writes use.
                await Container(containerId).DeleteItemAsync<T>((string)JObject.FromObject(record)["id"], KeyOf(record, partitionKey));
            }
        }
    }
}
