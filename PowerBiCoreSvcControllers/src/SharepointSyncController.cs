/*
 * Exposes HTTP endpoints that manage change-notification webhooks on SharePoint lists and Outlook
 * To Do task folders, store and read the matching subscription records, and put work on background
 * queues. Most webhook actions pull the bearer token from the Authorization header through
 * GetAccessToken and pass it to the webhook manager, which calls the remote service. Subscription
 * records go through the subscription service, user refresh tokens and run-status keys through the
 * table storage service, and a JSON file at the configured subscription-info path is read and
 * rewritten directly. The two notification endpoints stamp a notified time, which
 * CheckInFromClient later compares with the last check-in time to decide whether to queue work.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Threading.Tasks;
using Webhook.Common.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.Configuration;
using Common;
using Common.Service;
using Common.Security;
using Common.Modals;
using Common.Utilities;
using Jering.Javascript.NodeJS;
using PowerBiCoreSvc.Controllers.IntegrationHandler;
using static Common.Models.TableStorage;
using Microsoft.AspNetCore.Authorization;
using Common.Utils;

namespace PowerBiCoreSvc.Controllers
{
    /// <summary>
    /// Two collaborators are not injected: TokenManager and SyncManager are built in the
    /// constructor from the injected settings and services.
    /// </summary>
    public class SharepointSyncController : ControllerBase
    {
        private ConfigPath _configPath;
        private SharepointSyncInfo _sharepointSyncInfo;
        /// <summary>
        /// Exchanges a user's token for a refresh token and later turns a stored user row into app
        /// and resource tokens.
        /// </summary>
        private TokenManager _tokenManager;
        /// <summary>
        /// Writes the subscription JSON file and configures the SharePoint and To Do webhooks for a
        /// user.
        /// </summary>
        private SyncManager _SyncManager;
        private readonly SubscriptionService _subscriptionService;
        private readonly QueueService _queueService;
        private readonly WebhookManager _webhookManager;
        private readonly MailServiceSettings _mailSettings;
        public readonly IConfiguration _configuration;
        private readonly TableStorageService _tableStorageService;
        private W365AccessTokenSetting _w365AccessTokenSetting;

        /// <summary>
        /// _tokenManager is built from the raw parameters, so it does not depend on field order,
        /// but _SyncManager reads _sharepointSyncInfo and _subscriptionService, so those two
        /// assignments must stay above its construction.
        /// </summary>
        public SharepointSyncController(ConfigPath configPath, SharepointSyncInfo sharepointSyncInfo, SubscriptionService subscriptionservice, QueueService queueService, WebhookManager webhookManager, MailServiceSettings mailSettings,
                                    IConfiguration configuration, TableStorageService tableStorageService, Common.Security.Authentication.Token.TokenAuthOptions tokenOptions, W365AccessTokenSetting w365AccessTokenSetting)
        {
            _tokenManager = new TokenManager(configPath, sharepointSyncInfo, tokenOptions,w365AccessTokenSetting, configuration, tableStorageService);
            _configPath = configPath;
            _sharepointSyncInfo = sharepointSyncInfo;
            _subscriptionService = subscriptionservice;
            _SyncManager = new SyncManager(configPath, _sharepointSyncInfo, _subscriptionService);
            _queueService = queueService;
            _webhookManager = webhookManager;
            _mailSettings = mailSettings;
            _configuration = configuration;
            _tableStorageService = tableStorageService;
            _w365AccessTokenSetting = w365AccessTokenSetting;
        }

        /// <summary>
        /// Reads siteUrl, listId and webHookEndPoint from a dynamic JSON body; a missing property
        /// fails on the dynamic access before any remote call. The final 3 is passed unchanged to
        /// AddListWebHookAsync.
        /// </summary>
        [HttpPost]
        public async Task<SubscriptionModel> CreateWebhookSubscription([FromBody]dynamic data)
        {
            string siteUrl = data.siteUrl.ToString();
            string listId = data.listId.ToString();
            string webHookEndPoint = data.webHookEndPoint.ToString();
            // Only the first Authorization header value is used; a request with no Authorization
            // header throws here because the array is empty.
            string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
            string token = await GetAccessToken(authorizationHeader);
            return await _webhookManager.AddListWebHookAsync(siteUrl, listId, webHookEndPoint, token, 3);
        }


        /// <summary>
        /// Looks up one list subscription on the remote site with the caller's token; local storage
        /// is not touched.
        /// </summary>
        [HttpGet]
        public async Task<SubscriptionModel> GetWebhookSubscription([FromQuery] string subscriptionId, [FromQuery] string listId, [FromQuery] string siteUrl)
        {
            string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
            string token = await GetAccessToken(authorizationHeader);
            return await _webhookManager.GetListWebHookAsync(siteUrl, listId, token, subscriptionId);
        }

        /// <summary>
        /// The remote renewal runs first, and its returned expiration is then copied onto the
        /// stored record and saved, so the stored expiration follows the remote one.
        /// </summary>
        [HttpPatch]
        public async Task<SPSubscription> RenewWebhookSubscription([FromBody]dynamic data)
        {
            string subscriptionId = data.subscriptionId.ToString();
            string siteUrl = data.siteUrl.ToString();
            string listId = data.listId.ToString();
            string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
            string token = await GetAccessToken(authorizationHeader);
            var expirationDate = await _webhookManager.RenewListWebHookAsync(siteUrl, listId, subscriptionId, token);
            SPSubscription sub = await _subscriptionService.GetSpSubscriptionBySubscriptionId(subscriptionId);
            sub.SubscriptionExpirationDateTime = expirationDate;
            return await _subscriptionService.UpdateSpSubscription(sub);
        }

        /// <summary>
        /// Sends a patch holding only clientState, whose value is read from the body as ClientState
        /// with a capital C, unlike the lower-case names read above it.
        /// </summary>
        [HttpPatch]
        public async Task<object> UpdateWebhookSubscription([FromBody] dynamic data)
        {
            string siteUrl = data.siteUrl.ToString();
            string listId = data.listId.ToString();
            string subscriptionId = data.subscriptionId.ToString();
            string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
            string token = await GetAccessToken(authorizationHeader);
            JObject sub = new JObject { ["clientState"] = data.ClientState.ToString() };
            return await _webhookManager.UpdateListWebHookAsync(siteUrl, listId, subscriptionId, token, sub);
        }

        /// <summary>
        /// Removes the subscription on the remote list only; stored SPSubscription records are not
        /// changed here.
        /// </summary>
        [HttpDelete]
        public async Task<object> DeleteWebhookSubscription([FromQuery]string SiteUrl, [FromQuery]string ListId, [FromQuery]string SubscriptionId)
        {
            string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
            string token = await GetAccessToken(authorizationHeader);
            return await _webhookManager.DeleteListWebHookAsync(SiteUrl, ListId, SubscriptionId, token);
        }
        /// <summary>
        /// Subscribes to a To Do task folder; the host comes from OutlookUrl in configuration
        /// rather than from the request, and 3 is passed through as in the list variant.
        /// </summary>
        [HttpPost]
        public async Task<TodoSubscriptionModel> CreateToDoWebhookSubscription([FromBody]dynamic data)
        {
            string taskFolderId = data.taskFolderId.ToString();
            string webHookEndPoint = data.webHookEndPoint.ToString();          
            string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
            string token = await GetAccessToken(authorizationHeader);
            return await _webhookManager.AddTaskFolderWebHookAsync(_sharepointSyncInfo.OutlookUrl, taskFolderId, webHookEndPoint, token, 3);
        }


        /// <summary>
        /// The stored record is loaded first because the webhook manager needs its UserName and the
        /// record itself. The renewal can come back with a different Id: if the stored Id is "abc"
        /// and the result's Id is also "abc", only the expiration is copied and saved; if the
        /// result's Id is "xyz", the record stored under "xyz" is loaded and returned, and this
        /// method saves nothing.
        /// </summary>
        [HttpPatch]
        public async Task<ToDoSubscription> RenewToDoWebhookSubscription([FromBody]dynamic data)
        {
            string subscriptionId = data.subscriptionId.ToString();
            string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
            string accessToken = await GetAccessToken(authorizationHeader);
            ToDoSubscription subscription = await _subscriptionService.GetToDoSubscriptionBySubscriptionId(subscriptionId);
            TodoSubscriptionModel sub = await _webhookManager.RenewTaskFolderWebHookAsync(_sharepointSyncInfo.OutlookUrl, subscriptionId, accessToken, _SyncManager, subscription.UserName, subscription);

            if (subscription.SubscriptionId == sub.Id)
            {
                subscription.SubscriptionExpirationDateTime = sub.SubscriptionExpirationDateTime;
                await _subscriptionService.UpdateToDoSubscription(subscription);
            }
            else
            {
                subscription = await _subscriptionService.GetToDoSubscriptionBySubscriptionId(sub.Id);
            }
            return subscription;
        }

        [HttpDelete]
        public async Task<object> DeleteToDoWebhookSubscription([FromQuery]string SubscriptionId)
        {
            string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
            string token = await GetAccessToken(authorizationHeader);
            return await _webhookManager.DeleteTaskFolderWebHookAsync(_sharepointSyncInfo.OutlookUrl, SubscriptionId, token);
        }

        /// <summary>
        /// Returns the token part of a header shaped "Bearer &lt;token&gt;" and an empty string for
        /// anything else. "Bearer abc" splits into two parts and gives "abc"; "bearer abc" fails
        /// the case-sensitive scheme test, and "Bearer  abc" with two spaces splits into three
        /// parts, so both give an empty string. A null header throws on Split.
        /// </summary>
        [NonAction]
        public async Task<string> GetAccessToken(string authorizationHeader)
        {
            string result = string.Empty;            
            var split = authorizationHeader.Split(' ');        
            if (split.Length == 2 && split[0] == "Bearer")
            {
                result = split[1];
            }
            return result;
        }

        #region For User Authentication

        /// <summary>
        /// The user's identity comes from the bearer token's claims, and the same token is
        /// exchanged for a refresh token inside SaveUserInfo.
        /// </summary>
        [HttpPost]
        public async Task SaveRefreshToken([FromBody] UserTokenData data)
        {
            var authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
            string token = await GetAccessToken(authorizationHeader);
            UserTokenInfo userInfo = TokenParser(token);
            await SaveUserInfo(token, userInfo);
        }

        /// <summary>
        /// Exchanges the caller's token for a refresh token, then upserts the user row keyed by
        /// lower-cased UPN. A new row takes name, UPN, tenant id and object id from the token
        /// claims; an existing row keeps its stored fields and only its refresh token is replaced.
        /// The result is what the create call returns for a new user and the loaded row for an
        /// existing one.
        /// </summary>
        [NonAction]
        public async Task<UserTokenEntity> SaveUserInfo(string token, UserTokenInfo userInfo)
        {
            AuthResult result =      await _tokenManager.GetRefreshToken(token, _sharepointSyncInfo.GraphResource, _sharepointSyncInfo.ClientId, _sharepointSyncInfo.ClientSecret);
            UserTokenEntity userEntity = new UserTokenEntity();
            userEntity.UserName = userInfo.UserName;
            userEntity.UPN = userInfo.UPN.ToLower();
            userEntity.TenantId = userInfo.TenantId.ToString();
            userEntity.ObjectId = userInfo.ObjectId.ToString();
            userEntity.RefreshToken = result.refresh_token;
            // UPN is lower-cased both when stored and when looked up, so every other lookup by
            // user must lower-case as well, as GetAppToken and ConfigureWebhookForVelsato do.
            var user = await _tableStorageService.GetUserInfoFromTableStorage(userInfo.UPN.ToLower());
            
            if(user == null)
            {
             user = await _tableStorageService.CreateOrUpdateUserInfoInTableStorage(userEntity);
            }
            else
            {
                user.RefreshToken = result.refresh_token;
                await _tableStorageService.CreateOrUpdateUserInfoInTableStorage(user);
            }
            return user;
        }

        /// <summary>
        /// On top of the named authentication scheme, the upn in the body must equal the token's
        /// UPN ignoring case, so a caller can only get tokens for itself. The row read here is the
        /// one written by SaveUserInfo, and it is passed to GetResourceToken with false.
        /// </summary>
        [HttpPost]
        [Authorize(AuthenticationSchemes = "AzureW365AuthenticationScheme")]
        public async Task<ActionResult<TokenInfo>> GetAppToken([FromBody]UserTokenData data)
        {
            string upn = data.upn.ToLower();
            if (upn != TokenParser(await GetAccessToken(Request.Headers["Authorization"].ToArray()[0])).UPN.ToLower())
            {
                return Unauthorized();
            }
            UserTokenEntity user = await _tableStorageService.GetUserInfoFromTableStorage(upn);
            return await _tokenManager.GetResourceToken(user, false);
           
        }
        #endregion


        /// <summary>
        /// Webhook endpoint for SharePoint list notifications. A validationToken query value is a
        /// subscription handshake and is echoed back as the response. Otherwise only the first
        /// notification in the payload is used: its Resource is used as the list id, and that
        /// list's stored subscription gets SpNotifiedTime set to the current UTC time.
        /// </summary>
        [HttpPost]
        
        public async Task<object> Notification(string validationToken = null)
        {
            try
            {
                if (validationToken != null)
                {
                    return Ok(validationToken);
                }
                    // The raw body is read because the action binds no body parameter.
                    StreamReader reader = new StreamReader(HttpContext.Request.Body);
                string req = await reader.ReadToEndAsync();
                // The payload must carry a Value array; an empty array makes listModels[0] throw.
                List<NotificationModel> listModels = JsonConvert.DeserializeObject<ResponseModel<NotificationModel>>(req).Value;
                Common.Modals.SPSubscription data = await _subscriptionService.GetSPSubscriptionByListId(listModels[0].Resource);
                // T and Z are written as literal letters, and the value is UTC only because
                // DateTime.UtcNow is used; FFF drops trailing zero fraction digits, so 120 ms
                // prints as .12.
                data.SpNotifiedTime = string.Format("{0:yyyy-MM-ddTHH:mm:ss.FFFZ}", DateTime.UtcNow);
                await _subscriptionService.UpdateSpSubscription(data);
            }
            catch (Exception e)
            {
                throw;
            }
            return new HttpResponseMessage(HttpStatusCode.OK);
        }

        [HttpPost]
        public async Task<object> NotificationFromOutlook(string validationToken = null)
        {
            try
            {
                if (validationToken != null)
                {
                    return Ok(validationToken);
                }

                StreamReader reader = new StreamReader(HttpContext.Request.Body);
                string req = await reader.ReadToEndAsync();
                List<OutlookNotificationModel> listModels = JsonConvert.DeserializeObject<ResponseModel<OutlookNotificationModel>>(req).Value;
                if (listModels[0].ResourceData.LastModifiedDateTime.Subtract(listModels[0].ResourceData.CreatedDateTime).TotalSeconds > 1)
                {
                    ToDoSubscription data = await _subscriptionService.GetToDoSubscriptionByTaskFolderId(listModels[0].ResourceData.ParentFolderId);
                    data.ToDoNotifiedTime = string.Format("{0:yyyy-MM-ddTHH:mm:ss.FFFZ}", DateTime.UtcNow);
                    await _subscriptionService.UpdateToDoSubscription(data);

                }                
            }
            catch (Exception e)
            {
                throw;
            }
            return new HttpResponseMessage(HttpStatusCode.OK);
        }

        /// <summary>
        /// Reads and parses the whole subscription-info file on every call; a relative path
        /// resolves against the process's current directory through GetFullPath.
        /// </summary>
        [HttpGet]
        public object GetAllSubscriptionInfoFromJson()
        {
            try
            {

                return JsonConvert.DeserializeObject<dynamic>(System.IO.File.ReadAllText(System.IO.Path.GetFullPath(_configPath.SubscriptionInfoPath)));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the entry under key Id from the same file; an Id that is not a top-level key
        /// gives null from the JObject indexer.
        /// </summary>
        [HttpGet]
        public object GetSubscriptionInfoFromJson([FromQuery]string Id)
        {
            try
            {
                var result = JsonConvert.DeserializeObject<dynamic>(System.IO.File.ReadAllText(System.IO.Path.GetFullPath(_configPath.SubscriptionInfoPath)));
                return result[Id];
            }
            catch (Exception e)
            {
                throw e;
            }
        }



        /// <summary>
        /// Read-modify-write of the whole file: the entry under Id is added or replaced with the
        /// request body, and the full document is then written back through PutUserDataInJson.
        /// </summary>
        [HttpPatch]
        public void AddSubscriptionInJson([FromQuery]string Id, [FromBody]dynamic data)
        {
            try
            {
                var json = JsonConvert.DeserializeObject<dynamic>(System.IO.File.ReadAllText(System.IO.Path.GetFullPath(_configPath.SubscriptionInfoPath)));
                json[Id] = data;
                _SyncManager.PutUserDataInJson(JsonConvert.SerializeObject(json), _configPath.SubscriptionInfoPath);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The clearing itself is done by UpdateSubscriptionInfoInJSON with a null value, and from
        /// is passed to it unchanged. The file is still parsed first, so a missing or malformed
        /// file makes the call fail before any update.
        /// </summary>
        [HttpPatch]
        public void SetNullInNotifiedTime([FromQuery]string Id, [FromQuery]string from)
        {
            try
            {
                var json = JsonConvert.DeserializeObject<dynamic>(System.IO.File.ReadAllText(System.IO.Path.GetFullPath(_configPath.SubscriptionInfoPath)));
                _SyncManager.UpdateSubscriptionInfoInJSON(Id, null, from);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Removes the top-level property named listId and rewrites the file; the cast needs an
        /// object at the root, and an absent key leaves the content unchanged while the file is
        /// still rewritten.
        /// </summary>
        [HttpDelete]
        public void DeleteSubscriptionFromJson([FromQuery]string listId)
        {
            try
            {
                var json = JsonConvert.DeserializeObject<dynamic>(System.IO.File.ReadAllText(System.IO.Path.GetFullPath(_configPath.SubscriptionInfoPath)));
                ((JObject)json).Remove(listId);
                _SyncManager.PutUserDataInJson(JsonConvert.SerializeObject(json), _configPath.SubscriptionInfoPath);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Asks the subscription service to create its configuration database and container; the
        /// request carries no input.
        /// </summary>
        [HttpPost]
        public async Task<object> CreateDatabaseAndContainer()
        {
            return await _subscriptionService.CreateConfigDatabase();
        }

        /// <summary>
        /// The record id is set to the task folder id before saving, so one task folder maps to one
        /// record id.
        /// </summary>
        [HttpPost]
        public async Task<ToDoSubscription> AddToDoSubscription([FromBody] ToDoSubscription data)
        {
            data.id = data.TaskFolderId;
            return await _subscriptionService.CreateToDoSubscriptionData(data);
        }

        [HttpGet]
        public async Task<ToDoSubscription> GetToDoSubscription([FromQuery] string taskFolderId)
        {
            return await _subscriptionService.GetToDoSubscriptionByTaskFolderId(taskFolderId);
        }

        /// <summary>
        /// The service call returns its list directly; the method only wraps it in a Task.
        /// </summary>
        [HttpGet]
        public async Task<List<ToDoSubscription>> GetAllTodoSubscription()
        {
            return _subscriptionService.GetAllToDoSubscription();
        }

        [HttpGet]
        public async Task<ToDoSubscription> GetTodoSubscriptionBySubId([FromQuery] string subscriptionId)
        {
            return await _subscriptionService.GetToDoSubscriptionBySubscriptionId(subscriptionId);
        }
        /// <summary>
        /// userId is lower-cased to match how user keys are stored.
        /// </summary>
        [HttpGet]
        public async Task<ToDoSubscription> GetToDoSubscriptionbyUserId([FromQuery] string userId)
        {
            return await _subscriptionService.GetToDoSubscriptionByUserId(userId.ToLower());
        }

        [HttpPatch]
        public async Task<object> UpdateToDoSubscription([FromBody] ToDoSubscription data)
        {
            return await _subscriptionService.UpdateToDoSubscription(data);
        }

        /// <summary>
        /// documentLink has no attribute but, as a simple type, is still bound from the query
        /// string; both values go straight to the service.
        /// </summary>
        [HttpDelete]
        public async Task DeleteToDoSubscriptionInfo([FromQuery] string taskFolderId, string documentLink)
        {
            await _subscriptionService.DeleteToDoSubscriptionInfo(taskFolderId, documentLink);
        }

        [HttpPatch]
        public async Task SetnullToDoNotifiedTime([FromQuery] string taskFolderId)
        {
            ToDoSubscription data = await _subscriptionService.GetToDoSubscriptionByTaskFolderId(taskFolderId);
            data.ToDoNotifiedTime = null;
            await _subscriptionService.UpdateToDoSubscription(data);
        }

        /// <summary>
        /// The record id is set to the list id before saving, so one list maps to one record id.
        /// </summary>
        [HttpPost]
        public async Task<SPSubscription> AddSpSubscription([FromBody] SPSubscription data)
        {
            data.id = data.ListId;
            return await _subscriptionService.CreateSpSubscriptionData(data);
        }

        [HttpGet]
        public async Task<SPSubscription> GetSpSubscription([FromQuery] string listId)
        {
            return await _subscriptionService.GetSPSubscriptionByListId(listId);
        }

        [HttpGet]
        public async Task<List<SPSubscription>> GetAllSpSubscription()
        {
            return _subscriptionService.GetAllSpSubscription();
        }

        [HttpGet]
        public async Task<SPSubscription> GetSpSubscriptionBySubId([FromQuery] string subscriptionId)
        {
            return await _subscriptionService.GetSpSubscriptionBySubscriptionId(subscriptionId);
        }

        /// <summary>
        /// Also called by CheckOutFromClient and RenewSubscriptionFromClient; UserId binds from the
        /// query string and is lower-cased before the lookup.
        /// </summary>
        [HttpGet]
        public async Task<List<SPSubscription>> GetAllSpSubscriptionforUser(string UserId)
        {

            return _subscriptionService.GetAllSpSubscriptionforUser(UserId.ToLower());
        }

        [HttpPatch]
        public async Task<object> UpdateSpSubscription([FromBody] SPSubscription data)
        {
            return await _subscriptionService.UpdateSpSubscription(data);
        }

        /// <summary>
        /// Clears the SharePoint notified time on the subscription found by list id and saves the
        /// record.
        /// </summary>
        [HttpPatch]
        public async Task SetnullSpNotifiedTime([FromQuery] string listId)
        {
            SPSubscription data = await _subscriptionService.GetSPSubscriptionByListId(listId);
            data.SpNotifiedTime = null;
            await _subscriptionService.UpdateSpSubscription(data);
        }

        [HttpDelete]
        public async Task DeleteSpSubscriptionInfo([FromQuery] string listId, string documentLink)
        {
            await _subscriptionService.DeleteSpSubscriptionInfo(listId, documentLink);
        }

        /// <summary>
        /// Puts the raw message string on the named queue; both values come from the query string.
        /// </summary>
        [HttpPost]
        public void AddMessageToQueue([FromQuery] string message, string Queue)
        {            
            _queueService.AddQueueMessage(message, Queue);
        }

        /// <summary>
        /// For each list subscription of the user, a check-out message is queued only when the
        /// run-status check for that list id and the check-out queue returns true.
        /// CheckoutQueueCheck builds the message from the subscription and the lower-cased user,
        /// and it is sent as JSON.
        /// </summary>
        [HttpPost]
        public async Task CheckOutFromClient([FromQuery] string UserId)
        {
            List<SPSubscription> data = await GetAllSpSubscriptionforUser(UserId.ToLower());
            foreach (var listItem in data)
            {
                var checkQueue = await _tableStorageService.CheckRunStatusForkey(listItem.ListId, Constant.CheckOutQueue);
                if (checkQueue == true)
                {
                    queueMessage queueData = _queueService.CheckoutQueueCheck(listItem, UserId.ToLower());
                    _queueService.AddQueueMessage(JsonConvert.SerializeObject(queueData), Constant.CheckOutQueue);
                }
            }

        }


        [HttpPost]
        public async Task CheckInFromClient([FromQuery] string UserId)
        {
            var checkQueue = await _tableStorageService.CheckRunStatusForkey(UserId.ToLower(), Constant.CheckInQueue);
            if (checkQueue == true)
            {
                ToDoSubscription todoSubs = await _subscriptionService.GetToDoSubscriptionByUserId(UserId.ToLower());
                DateTime lastUpdated = Convert.ToDateTime(todoSubs.lastCheckInTime);
                DateTime notified = Convert.ToDateTime(todoSubs.ToDoNotifiedTime);

                if (lastUpdated < notified)
                {
                    _queueService.AddQueueMessage(todoSubs.UserName, Constant.CheckInQueue);
                }                
            }
        }

        /// <summary>
        /// Queues renewal for each list subscription that expires within one day, already expired
        /// ones included. The user's To Do subscription is checked only when at least one list
        /// subscription exists, and with a tighter limit of 0.1 day, about 2.4 hours. Expiry 20
        /// hours ahead is 0.83 days, so a list is queued; for To Do, 3 hours is 0.125 days and is
        /// not queued, while 2 hours is 0.083 days and is.
        /// </summary>
        [HttpPost]
        public async Task RenewSubscriptionFromClient([FromQuery] string UserId)
        {
            List<SPSubscription> renewalSPList = await GetAllSpSubscriptionforUser(UserId.ToLower());
            foreach (var listItem in renewalSPList)
            {
                // DateTime.Parse turns a time ending in Z into local time, so subtracting
                // DateTime.Now compares two local times.
                TimeSpan interval = DateTime.Parse(listItem.SubscriptionExpirationDateTime) - DateTime.Now;
                if (interval.TotalDays < 1)
                {
                    _queueService.AddQueueMessage(listItem.SubscriptionId, Constant.RenewalQueue);
                }
            }
            if (renewalSPList.Count > 0)
            {
                var userData = await _subscriptionService.GetToDoSubscriptionByUserId(UserId.ToLower());
                TimeSpan interval = DateTime.Parse(userData.SubscriptionExpirationDateTime) - DateTime.Now;
                if (interval.TotalDays < 0.1)
                {
                    _queueService.AddQueueMessage(userData.SubscriptionId, Constant.RenewalQueue);
                }
            }
        }


        /// <summary>
        /// Beyond the named scheme, the caller's claims must carry one specific app name and the
        /// AccessAsUser scope, or 401 is returned and nothing changes. The order then matters: a
        /// stored user row is ensured, Outlook and SharePoint tokens come from GetAppToken, the To
        /// Do webhook is configured first because its task folder settings feed the SharePoint
        /// configuration, and the resulting settings are finally written onto the task folder.
        /// </summary>
        [HttpPost]
        [Authorize(AuthenticationSchemes = "AzureW365AuthenticationScheme")]
        public async Task<object> ConfigureWebhookForVelsato([FromBody] dynamic data)
        {
            bool isValidConfigRequest = HttpContext.User.FindFirst(OtherAppAccessTokenValidationHandler.APP_NAME_CLAIM_KEYWORD)?.Value == "VelsatoSPToDoIntegration" && HttpContext.User.FindFirst(OtherAppAccessTokenValidationHandler.SCOPE_CLAIM_KEYWORD)?.Value == "AccessAsUser";
            if (isValidConfigRequest) { 
            string siteUrl = data.siteUrl.ToString();
            string listId = data.listId.ToString();
            string mapping = data.mapping.ToString();
            string authorizationHeader = Request.Headers["Authorization"].ToArray()[0];
            string token = await GetAccessToken(authorizationHeader);

            UserTokenInfo userInfo = TokenParser(token);
                var user = await _tableStorageService.GetUserInfoFromTableStorage(userInfo.UPN.ToLower());
                // A first-time caller has no stored row, so one is created from the current token
                // before app tokens can be requested.
                if (user == null)
                {
                    user = await SaveUserInfo(token, userInfo);
                }
                TokenInfo graphToken = await _tokenManager.GetAppToken(user);
            
            TodoWebhookConfigResponse todoConfig = await _SyncManager.ConfigureTodoWebhook(graphToken.OutlookToken, userInfo.UPN);
            var taskFolderSettings = todoConfig.TaskFolderSettings;
            var taskFolder = todoConfig.TaskFolder;
                var settings = await _SyncManager.ConfigureSpWebhook(graphToken.SpRestToken, userInfo.UPN, siteUrl, listId, mapping, taskFolderSettings);
                // The anonymous object gives the patch a SingleValueExtendedProperties list with
                // one entry, keyed by SyncManager.SettingProperty, whose Value is the SharePoint
                // settings as a JSON string.
                var mappingProperty = new { SingleValueExtendedProperties = new List<ExtendedProperty>() };
                mappingProperty.SingleValueExtendedProperties.Add(new ExtendedProperty { PropertyId = SyncManager.SettingProperty, Value = JsonConvert.SerializeObject(settings) });
                await _webhookManager.UpdateOutlookTaskFolderSettings(graphToken.OutlookToken, _sharepointSyncInfo.OutlookUrl, taskFolder.Id, mappingProperty);
            return Ok();
            }
            return Unauthorized();
        }

        /// <summary>
        /// Builds a UserTokenInfo from the JWT's claims and returns it as dynamic, so callers
        /// resolve .UPN at run time. UPN comes from the first claim of type preferred_username or
        /// upn in the token's order. A token without name, tid or oid, or without both UPN claims,
        /// throws on .Value.
        /// </summary>
        [NonAction]
        public dynamic TokenParser(string token)
        {
            JwtSecurityToken jwtToken = new JwtSecurityToken(token);
            UserTokenInfo data = new UserTokenInfo
            {
                UserName = jwtToken.Claims.FirstOrDefault(m => m.Type == "name").Value,
                UPN = jwtToken.Claims.FirstOrDefault(m => m.Type == "preferred_username" || m.Type == "upn").Value,
                TenantId = jwtToken.Claims.FirstOrDefault(m => m.Type == "tid").Value,
                ObjectId = jwtToken.Claims.FirstOrDefault(m => m.Type == "oid").Value
            };
            return data;
        }

        /// <summary>
        /// Passes the history entry straight to the subscription service and returns the created
        /// record.
        /// </summary>
        [HttpPost]
        public async Task<HistoryLog> AddHistoryLog([FromBody] HistoryLog data)
        {
            return await _subscriptionService.CreateHistoryLog(data);
        }

        /// <summary>
        /// userId is lower-cased to match the stored user keys before the history lookup.
        /// </summary>
        [HttpGet]
        public async Task<object> GetHistoryLogForUser([FromQuery]string userId)
        {
            string upn = userId.ToLower();
            return await _subscriptionService.GetHistoryLogForUser(upn);
        }

        /// <summary>
        /// Returns the run-status row for the key as stored, without changing it.
        /// </summary>
        [HttpGet]
        public async Task<RunningKeyEntity> GetRunStatusforKey([FromQuery]string key)
        {
            return await _tableStorageService.GetRunningKeyFromTableStorage(key);
        }

        [HttpPost]
        public async Task<RunningKeyEntity> CreateRunStatus([FromBody]RunningKeyEntity data)
        {
            return await _tableStorageService.CreateOrUpdateRunningKeyInTableStorage(data);
        }

        /// <summary>
        /// Only Status is copied from the request onto the stored row; every other field of the
        /// body is ignored, and the updated stored row is returned.
        /// </summary>
        [HttpPatch]
        public async Task<RunningKeyEntity> UpdateRunStatus([FromBody]RunningKeyEntity data)
        {
            RunningKeyEntity info = await _tableStorageService.GetRunningKeyFromTableStorage(data.Key);
            info.Status = data.Status;
            await _tableStorageService.CreateOrUpdateRunningKeyInTableStorage(info);

            return info;
        }

        /// <summary>
        /// Deletes the run-status row for the key.
        /// </summary>
        [HttpDelete]
        public async Task DeleteRunStatus([FromQuery] string key, string documentLink)
        {
            await _tableStorageService.DeleteRunningKeyInfoInfoFromTableStorage(key);
        }

        /// <summary>
        /// Same list-level check that CheckOutFromClient makes before queuing a check-out.
        /// </summary>
        [HttpGet]
        public async Task<bool> CheckRunStatusForlist([FromQuery]string key)
        {
            return await _tableStorageService.CheckRunStatusForkey(key, Constant.CheckOutQueue);
        }

        /// <summary>
        /// Same user-level check that CheckInFromClient makes before queuing a check-in.
        /// </summary>
        [HttpGet]
        public async Task<bool> CheckRunStatusForuser([FromQuery]string key)
        {
            return await _tableStorageService.CheckRunStatusForkey(key, Constant.CheckInQueue);
        }
        /// <summary>
        /// Returns every list subscription that shares the given mapping key.
        /// </summary>
        [HttpGet]
        public async Task<List<SPSubscription>> GetAllSpConfig([FromQuery]string mappingKey)        
        {
            return await _subscriptionService.GetAllSpSubscriptionByMapping(mappingKey);
        }

        /// <summary>
        /// Returns every list subscription stored for the given tenant id.
        /// </summary>
        [HttpGet]
        public async Task<List<SPSubscription>> GetAllSpConfigByTenantId([FromQuery] string tenantId)
        {
            return await _subscriptionService.GetAllSpSubscriptionByTenantId(tenantId);
        }

        /// <summary>
        /// Returns every list subscription whose owner matches the given value.
        /// </summary>
        [HttpGet]
        public async Task<List<SPSubscription>> GetAllSpConfigBySubOwner([FromQuery] string subscriptionOwner)
        {
            return await _subscriptionService.GetAllSpSubscriptionBySubscriptionOwner(subscriptionOwner);
        }
        /// <summary>
        /// Unlike GetAllSpSubscriptionforUser, the user value is passed on without lower-casing.
        /// </summary>
        [HttpGet]
        public async Task<List<SPSubscription>> GetAllSpConfigByUser([FromQuery] string user)
        {
            return  _subscriptionService.GetAllSpSubscriptionforUser(user);
        }
        /// <summary>
        /// Returns the lists the user was invited to; the user value is passed on as given, without
        /// lower-casing.
        /// </summary>
        [HttpGet]
        public async Task<List<SPSubscription>> GetInvitedListsForUser([FromQuery] string user)
        {
            return  _subscriptionService.GetInvitedListsForUser(user);
        }

        /// <summary>
        /// Sends one mail per address in ToAddresses, each with the same subject, content and Bcc
        /// list, so every Bcc address receives one copy per recipient. Any exception stops the loop
        /// and returns false, so recipients earlier in the list may already have been mailed.
        /// </summary>
        [HttpPost]
        public async Task<bool> SendInviteMail([FromBody] InviteMailInfo mailInfo)
        {
            try
            {
                foreach(var user in mailInfo.ToAddresses)
                {
                    await MailService.SendMail(_mailSettings.fromAddress, user.To, "Velsato-Sharepoint ToDo Sync", mailInfo.content, mailInfo.BccAddresses, _mailSettings.accessKey , _mailSettings.secretKey, true);
                    
                }
                return true;
            }
            catch(Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns four configuration values as an anonymous object; a key missing from
        /// configuration comes back as null.
        /// </summary>
        [HttpGet]
        public object GetClientId()
        {
            string Id = _configuration["SharepointSync:ClientId"];
            string key = _configuration["APPINSIGHTS_INSTRUMENTATIONKEY"];
            string isAgentTodo = _configuration["IsAgent"];
            string todoCloudHost = _configuration["TodoSyncCloudHost"];
            var data = new { Id, key, isAgentTodo, todoCloudHost };
            return data;
        }

        #region test
        /// <summary>
        /// Same self-check as GetAppToken, but the user is loaded from the subscription service's
        /// user collection and passed to GetAppTokenTest.
        /// </summary>
        [HttpGet]
        [Authorize(AuthenticationSchemes = "AzureW365AuthenticationScheme")]
        public async Task<ActionResult<TokenInfo>> test([FromQuery] string userId)
        {
            if (userId.ToLower() != TokenParser(await GetAccessToken(Request.Headers["Authorization"].ToArray()[0])).UPN.ToLower())
            {
                return Unauthorized();
            }
            UserCollection user = await _subscriptionService.GetUserInfobyUserName(userId.ToLower());
            TokenInfo data = await _tokenManager.GetAppTokenTest(user);
            return data;
        }
        #endregion
    }
}
