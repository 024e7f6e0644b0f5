/*
 * Creates, reads, renews, changes and deletes webhook subscriptions on SharePoint lists and
 * Outlook task folders over HTTP, and patches task folder settings. Every request goes through
 * Send, which adds the bearer token and JSON body and uses one shared static HttpClient. Most
 * answers pass through Read, which throws on a non-success status and otherwise deserializes the
 * JSON. The update and delete calls return only whether the status was a success.
 * RenewTaskFolderWebHookAsync also uses SubscriptionService and SyncManager to replace a
 * subscription that Outlook no longer has.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Common.Modals;
using Common.Service;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Webhook.Common.Models;

namespace PowerBiCoreSvc.Controllers.IntegrationHandler
{
    /// <summary>
    /// Webhook subscriptions of SharePoint lists (REST at the site URL) and Outlook task folders
    /// (Outlook REST at its configured address), sent with the caller's token.
    /// </summary>
    public class WebhookManager
    {
        /// <summary>
        /// Static, so all instances and the static Send share it and reuse its connections instead
        /// of opening a client per call.
        /// </summary>
        private static readonly HttpClient http = new HttpClient();
        private readonly SubscriptionService _subscriptionService;

        public WebhookManager(SubscriptionService subscriptionService)
        {
            _subscriptionService = subscriptionService;
        }

        /// <summary>
        /// A trailing slash on the site is trimmed first: a site ending in "/sites/team/" with list
        /// L gives ".../sites/team/_api/web/lists('L')/subscriptions".
        /// </summary>
        private static string ListSubscriptions(string siteUrl, string listId) => $"{siteUrl.TrimEnd('/')}/_api/web/lists('{listId}')/subscriptions";

        public async Task<SubscriptionModel> AddListWebHookAsync(string siteUrl, string listId, string notificationUrl, string token, int validityInMonths)
        {
            // The expiry is validityInMonths from now in UTC, in round-trip format; the resource
            // is the list URL built from the same trimmed site address.
            var body = new { resource = $"{siteUrl.TrimEnd('/')}/_api/web/lists('{listId}')", notificationUrl, expirationDateTime = DateTime.UtcNow.AddMonths(validityInMonths).ToString("o") };
            return await Read<SubscriptionModel>(await Send(HttpMethod.Post, ListSubscriptions(siteUrl, listId), token, body));
        }

        public async Task<SubscriptionModel> GetListWebHookAsync(string siteUrl, string listId, string token, string subscriptionId)
        {
            return await Read<SubscriptionModel>(await Send(HttpMethod.Get, $"{ListSubscriptions(siteUrl, listId)}('{subscriptionId}')", token));
        }

        /// <summary>
        /// Moves the expiry three months on (as at creation) and gives the new expiry.
        /// </summary>
        public async Task<string> RenewListWebHookAsync(string siteUrl, string listId, string subscriptionId, string token)
        {
            string expiration = DateTime.UtcNow.AddMonths(3).ToString("o");
            // Read is used here only to throw on failure; the answer body is dropped, and the
            // locally computed expiry is returned.
            await Read<object>(await Send(HttpMethod.Patch, $"{ListSubscriptions(siteUrl, listId)}('{subscriptionId}')", token, new { expirationDateTime = expiration }));
            return expiration;
        }

        public async Task<bool> UpdateListWebHookAsync(string siteUrl, string listId, string subscriptionId, string token, JObject body)
        {
            // The caller's body is sent unchanged; a failure gives false instead of throwing.
            return (await Send(HttpMethod.Patch, $"{ListSubscriptions(siteUrl, listId)}('{subscriptionId}')", token, body)).IsSuccessStatusCode;
        }

        public async Task<bool> DeleteListWebHookAsync(string siteUrl, string listId, string subscriptionId, string token)
        {
            return (await Send(HttpMethod.Delete, $"{ListSubscriptions(siteUrl, listId)}('{subscriptionId}')", token)).IsSuccessStatusCode;
        }

        public async Task<TodoSubscriptionModel> AddTaskFolderWebHookAsync(string outlookUrl, string taskFolderId, string notificationUrl, string token, int validityInDays)
        {
            // Starts from the push subscription template with the expiry validityInDays from now,
            // e.g. 3 gives now plus 72 hours, then adds the folder's task collection as resource
            // and the three change types.
            var body = PushSubscription(DateTime.UtcNow.AddDays(validityInDays));
            body["Resource"] = $"{outlookUrl}/me/taskfolders('{taskFolderId}')/tasks";
            body["NotificationURL"] = notificationUrl;
            body["ChangeType"] = "Created, Updated, Deleted";
            return await Read<TodoSubscriptionModel>(await Send(HttpMethod.Post, outlookUrl + "/me/subscriptions", token, body));
        }

        /// <summary>
        /// Moves the expiry three days on. A subscription Outlook no longer has is set up anew for
        /// the user's task folder, and the new one is given.
        /// </summary>
        public async Task<TodoSubscriptionModel> RenewTaskFolderWebHookAsync(string outlookUrl, string subscriptionId, string token, SyncManager syncManager, string userName, ToDoSubscription subscription)
        {
            // Only the type and the new expiry are sent when renewing.
            HttpResponseMessage response = await Send(HttpMethod.Patch, $"{outlookUrl}/me/subscriptions('{subscriptionId}')", token, PushSubscription(DateTime.UtcNow.AddDays(3)));
            // A 404 means Outlook no longer has the subscription. The stored record is deleted
            // first so that ConfigureTodoWebhook finds none and subscribes again, and the new
            // record is then read back for its id and expiry. Any other failure reaches Read and
            // throws.
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                await _subscriptionService.DeleteToDoSubscriptionInfo(subscription.TaskFolderId, subscription._self);
                TodoWebhookConfigResponse config = await syncManager.ConfigureTodoWebhook(token, userName);
                ToDoSubscription renewed = await _subscriptionService.GetToDoSubscriptionByTaskFolderId(config.TaskFolder.Id);
                return new TodoSubscriptionModel { Id = renewed.SubscriptionId, SubscriptionExpirationDateTime = renewed.SubscriptionExpirationDateTime };
            }
            return await Read<TodoSubscriptionModel>(response);
        }

        public async Task<bool> DeleteTaskFolderWebHookAsync(string outlookUrl, string subscriptionId, string token)
        {
            return (await Send(HttpMethod.Delete, $"{outlookUrl}/me/subscriptions('{subscriptionId}')", token)).IsSuccessStatusCode;
        }

        public async Task UpdateOutlookTaskFolderSettings(string outlookToken, string outlookUrl, string taskFolderId, object body)
        {
            await Read<object>(await Send(HttpMethod.Patch, $"{outlookUrl}/me/taskfolders('{taskFolderId}')", outlookToken, body));
        }

        private static JObject PushSubscription(DateTime expiration)
        {
            // The @odata.type marks the body as an Outlook push subscription; callers add the
            // other fields to this object.
            return new JObject { ["@odata.type"] = "#Microsoft.OutlookServices.PushSubscription", ["SubscriptionExpirationDateTime"] = expiration.ToString("o") };
        }

        /// <summary>
        /// Returns the response whatever its status; callers choose between Read and
        /// IsSuccessStatusCode. Without a body, no content or content type is set.
        /// </summary>
        public static async Task<HttpResponseMessage> Send(HttpMethod method, string url, string token, object body = null)
        {
            var request = new HttpRequestMessage(method, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            request.Headers.Accept.ParseAdd("application/json");
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            return await http.SendAsync(request);
        }

        /// <summary>
        /// The answer's JSON; an answer other than success throws with its status and body.
        /// </summary>
        public static async Task<T> Read<T>(HttpResponseMessage response)
        {
            // The body is read before the status check so that the error message can include it.
            string text = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException(response.RequestMessage.RequestUri + " answered " + (int)response.StatusCode + ": " + text);
            }
            return JsonConvert.DeserializeObject<T>(text);
        }
    }
}
