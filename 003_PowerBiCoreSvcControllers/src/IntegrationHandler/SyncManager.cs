using System;
using System.IO;
using System.Threading.Tasks;
using Common.Modals;
using Common.Service;
using Webhook.Common.Models;

namespace PowerBiCoreSvc.Controllers.IntegrationHandler
{
    /// <summary>
    /// Sets up the SharePoint and Outlook webhooks of a user and keeps the JSON-file store.
    /// </summary>
    public class SyncManager
    {
        private readonly ConfigPath _configPath;
        private readonly SharepointSyncInfo _sharepointSyncInfo;
        private readonly SubscriptionService _subscriptionService;

        public SyncManager(ConfigPath configPath, SharepointSyncInfo sharepointSyncInfo, SubscriptionService subscriptionService)
        {
            _configPath = configPath;
            _sharepointSyncInfo = sharepointSyncInfo;
            _subscriptionService = subscriptionService;
        }

        public void PutUserDataInJson(string json, string path)
        {
            File.WriteAllText(Path.GetFullPath(path), json);
        }

        public void UpdateSubscriptionInfoInJSON(string id, string value, string from) => throw new NotImplementedException();

        public Task<TodoWebhookConfigResponse> ConfigureTodoWebhook(string outlookToken, string upn) => throw new NotImplementedException();

        public Task<object> ConfigureSpWebhook(string spToken, string upn, string siteUrl, string listId, string mapping, object taskFolderSettings) => throw new NotImplementedException();
    }
}
