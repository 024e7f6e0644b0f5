using System;
using System.Threading.Tasks;
using Common.Modals;
using Newtonsoft.Json.Linq;
using Webhook.Common.Models;

namespace PowerBiCoreSvc.Controllers.IntegrationHandler
{
    /// <summary>
    /// Webhook subscriptions of SharePoint lists (REST at the site URL) and Outlook task folders.
    /// </summary>
    public class WebhookManager
    {
        public Task<SubscriptionModel> AddListWebHookAsync(string siteUrl, string listId, string notificationUrl, string token, int validityInMonths) => throw new NotImplementedException();
        public Task<SubscriptionModel> GetListWebHookAsync(string siteUrl, string listId, string token, string subscriptionId) => throw new NotImplementedException();
        public Task<string> RenewListWebHookAsync(string siteUrl, string listId, string subscriptionId, string token) => throw new NotImplementedException();
        public Task<bool> UpdateListWebHookAsync(string siteUrl, string listId, string subscriptionId, string token, JObject body) => throw new NotImplementedException();
        public Task<bool> DeleteListWebHookAsync(string siteUrl, string listId, string subscriptionId, string token) => throw new NotImplementedException();
        public Task<TodoSubscriptionModel> AddTaskFolderWebHookAsync(string outlookUrl, string taskFolderId, string notificationUrl, string token, int validityInDays) => throw new NotImplementedException();
        public Task<TodoSubscriptionModel> RenewTaskFolderWebHookAsync(string outlookUrl, string subscriptionId, string token, SyncManager syncManager, string userName, ToDoSubscription subscription) => throw new NotImplementedException();
        public Task<bool> DeleteTaskFolderWebHookAsync(string outlookUrl, string subscriptionId, string token) => throw new NotImplementedException();
        public Task UpdateOutlookTaskFolderSettings(string outlookToken, string outlookUrl, string taskFolderId, object body) => throw new NotImplementedException();
    }
}
