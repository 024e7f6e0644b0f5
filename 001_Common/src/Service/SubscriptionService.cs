using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Modals;

namespace Common.Service
{
    /// <summary>
    /// Subscription records over the cosmosDb settings.
    /// </summary>
    public class SubscriptionService
    {
        public Task<object> CreateConfigDatabase() => throw new NotImplementedException();
        public Task<ToDoSubscription> CreateToDoSubscriptionData(ToDoSubscription data) => throw new NotImplementedException();
        public Task<ToDoSubscription> GetToDoSubscriptionByTaskFolderId(string taskFolderId) => throw new NotImplementedException();
        public Task<ToDoSubscription> GetToDoSubscriptionBySubscriptionId(string subscriptionId) => throw new NotImplementedException();
        public Task<ToDoSubscription> GetToDoSubscriptionByUserId(string userId) => throw new NotImplementedException();
        public List<ToDoSubscription> GetAllToDoSubscription() => throw new NotImplementedException();
        public Task<ToDoSubscription> UpdateToDoSubscription(ToDoSubscription data) => throw new NotImplementedException();
        public Task DeleteToDoSubscriptionInfo(string taskFolderId, string documentLink) => throw new NotImplementedException();
        public Task<SPSubscription> CreateSpSubscriptionData(SPSubscription data) => throw new NotImplementedException();
        public Task<SPSubscription> GetSPSubscriptionByListId(string listId) => throw new NotImplementedException();
        public Task<SPSubscription> GetSpSubscriptionBySubscriptionId(string subscriptionId) => throw new NotImplementedException();
        public List<SPSubscription> GetAllSpSubscription() => throw new NotImplementedException();
        public List<SPSubscription> GetAllSpSubscriptionforUser(string userId) => throw new NotImplementedException();
        public Task<SPSubscription> UpdateSpSubscription(SPSubscription data) => throw new NotImplementedException();
        public Task DeleteSpSubscriptionInfo(string listId, string documentLink) => throw new NotImplementedException();
        public Task<List<SPSubscription>> GetAllSpSubscriptionByMapping(string mappingKey) => throw new NotImplementedException();
        public Task<List<SPSubscription>> GetAllSpSubscriptionByTenantId(string tenantId) => throw new NotImplementedException();
        public Task<List<SPSubscription>> GetAllSpSubscriptionBySubscriptionOwner(string subscriptionOwner) => throw new NotImplementedException();
        public List<SPSubscription> GetInvitedListsForUser(string user) => throw new NotImplementedException();
        public Task<HistoryLog> CreateHistoryLog(HistoryLog data) => throw new NotImplementedException();
        public Task<List<HistoryLog>> GetHistoryLogForUser(string upn) => throw new NotImplementedException();
        public Task<UserCollection> GetUserInfobyUserName(string userName) => throw new NotImplementedException();
    }
}
