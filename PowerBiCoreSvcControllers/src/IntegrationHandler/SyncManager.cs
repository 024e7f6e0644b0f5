using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Common.Modals;
using Common.Service;
using Newtonsoft.Json.Linq;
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
        private readonly WebhookManager _webhookManager;

        /// <summary>
        /// The task folder's extended property that holds the settings of the lists synced to it.
        /// </summary>
        public const string SettingProperty = "String {66f5a359-4659-4830-9070-00047ec6ac6e} Name Setting";

        public SyncManager(ConfigPath configPath, SharepointSyncInfo sharepointSyncInfo, SubscriptionService subscriptionService)
        {
            _configPath = configPath;
            _sharepointSyncInfo = sharepointSyncInfo;
            _subscriptionService = subscriptionService;
            _webhookManager = new WebhookManager(subscriptionService);
        }

        public void PutUserDataInJson(string json, string path)
        {
            File.WriteAllText(Path.GetFullPath(path), json);
        }

        /// <summary>
        /// Sets the "{from}NotifiedTime" field ("Sp", "ToDo") of the subscription in the JSON file.
        /// </summary>
        public void UpdateSubscriptionInfoInJSON(string id, string value, string from)
        {
            JObject json = JObject.Parse(File.ReadAllText(Path.GetFullPath(_configPath.SubscriptionInfoPath)));
            json[id][from + "NotifiedTime"] = value;
            PutUserDataInJson(json.ToString(), _configPath.SubscriptionInfoPath);
        }

        /// <summary>
        /// Finds the user's task folder (OutlookFolderName) or makes it, subscribes to its tasks
        /// unless a subscription is on record, and gives the folder with its saved settings.
        /// </summary>
        public async Task<TodoWebhookConfigResponse> ConfigureTodoWebhook(string outlookToken, string upn)
        {
            string outlookUrl = _sharepointSyncInfo.OutlookUrl;
            var folders = await WebhookManager.Read<JObject>(await WebhookManager.Send(HttpMethod.Get,
                $"{outlookUrl}/me/taskfolders?$expand=SingleValueExtendedProperties($filter=PropertyId eq '{SettingProperty}')", outlookToken));
            JToken folder = folders["value"].FirstOrDefault(f => (string)f["Name"] == _sharepointSyncInfo.OutlookFolderName)
                ?? await WebhookManager.Read<JObject>(await WebhookManager.Send(HttpMethod.Post, outlookUrl + "/me/taskfolders", outlookToken, new { Name = _sharepointSyncInfo.OutlookFolderName }));
            string folderId = (string)folder["Id"];
            if (await _subscriptionService.GetToDoSubscriptionByTaskFolderId(folderId) == null)
            {
                TodoSubscriptionModel webhook = await _webhookManager.AddTaskFolderWebHookAsync(outlookUrl, folderId, _sharepointSyncInfo.notificationUrlForTodo, outlookToken, 3);
                await _subscriptionService.CreateToDoSubscriptionData(new ToDoSubscription
                {
                    id = folderId, TaskFolderId = folderId, UserName = upn.ToLower(), SubscriptionId = webhook.Id, SubscriptionExpirationDateTime = webhook.SubscriptionExpirationDateTime
                });
            }
            JToken setting = folder["SingleValueExtendedProperties"]?.FirstOrDefault(p => (string)p["PropertyId"] == SettingProperty);
            return new TodoWebhookConfigResponse { TaskFolderSettings = setting == null ? new JObject() : JObject.Parse((string)setting["Value"]), TaskFolder = new TaskFolderModel { Id = folderId } };
        }

        /// <summary>
        /// Subscribes to the list unless a subscription is on record, adds the user to it, and gives
        /// the task folder settings with this list's entry (site and mapping) set.
        /// </summary>
        public async Task<object> ConfigureSpWebhook(string spToken, string upn, string siteUrl, string listId, string mapping, object taskFolderSettings)
        {
            SPSubscription subscription = await _subscriptionService.GetSPSubscriptionByListId(listId);
            if (subscription == null)
            {
                SubscriptionModel webhook = await _webhookManager.AddListWebHookAsync(siteUrl, listId, _sharepointSyncInfo.notificationUrlForList, spToken, 3);
                subscription = await _subscriptionService.CreateSpSubscriptionData(new SPSubscription
                {
                    id = listId, ListId = listId, SiteUrl = siteUrl, SubscriptionId = webhook.Id, SubscriptionExpirationDateTime = webhook.ExpirationDateTime, Mapping = mapping,
                    SubscriptionOwner = upn.ToLower(), TenantId = new JwtSecurityToken(spToken).Claims.FirstOrDefault(c => c.Type == "tid")?.Value, Users = new List<UserData>()
                });
            }
            subscription.Users = subscription.Users ?? new List<UserData>();
            if (!subscription.Users.Any(u => string.Equals(u.UserId, upn, StringComparison.OrdinalIgnoreCase)))
            {
                subscription.Users.Add(new UserData { UserId = upn.ToLower(), ConfiguredTime = DateTime.UtcNow.ToString("o") });
                await _subscriptionService.UpdateSpSubscription(subscription);
            }
            JObject settings = taskFolderSettings as JObject ?? new JObject();
            settings[listId] = new JObject { ["siteUrl"] = siteUrl, ["mapping"] = mapping };
            return settings;
        }
    }
}
