/*
 * Gets access tokens for a user from the sign-in authority through OAuth 2.0 token requests: an
 * on-behalf-of exchange for an incoming token, and refresh-token grants for Graph, the root
 * SharePoint site and Outlook. GetResourceToken chains the calls. The Graph refresh yields a Graph
 * token and a new refresh token, the Graph token finds the root site's address, and that new
 * refresh token then buys the SharePoint and Outlook tokens. Outside test mode the new refresh
 * token replaces the stored one through TableStorageService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Common.Modals;
using Common.Service;
using Common.Security.Authentication.Token;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Common.Models.TableStorage;

namespace Common.Utilities
{
    /// <summary>
    /// Tokens of the SharepointSync users (refresh token on behalf of the user, app tokens from it);
    /// not the JWT issuer Common.Security.Authentication.Token.TokenManager.
    /// </summary>
    public class TokenManager
    {
        private readonly ConfigPath _configPath;
        private readonly SharepointSyncInfo _sharepointSyncInfo;
        private readonly TokenAuthOptions _tokenOptions;
        private readonly W365AccessTokenSetting _w365AccessTokenSetting;
        private readonly IConfiguration _configuration;
        private readonly TableStorageService _tableStorageService;

        public TokenManager(ConfigPath configPath, SharepointSyncInfo sharepointSyncInfo, TokenAuthOptions tokenOptions, W365AccessTokenSetting w365AccessTokenSetting,
            IConfiguration configuration, TableStorageService tableStorageService)
        {
            _configPath = configPath;
            _sharepointSyncInfo = sharepointSyncInfo;
            _tokenOptions = tokenOptions;
            _w365AccessTokenSetting = w365AccessTokenSetting;
            _configuration = configuration;
            _tableStorageService = tableStorageService;
        }

        /// <summary>
        /// The sign-in authority (setting SharepointSync:Authority) and Graph's address (SharepointSync:GraphHost).
        /// </summary>
        private string Authority => _configuration["SharepointSync:Authority"] ?? "https://login.microsoftonline.com/common";
        /// <summary>
        /// Without the setting, the public Graph address is used.
        /// </summary>
        private string GraphHost => _configuration["SharepointSync:GraphHost"] ?? "https://graph.microsoft.com";

        /// <summary>
        /// Tokens for the resource on behalf of the user whose access token this service was called with.
        /// </summary>
        public Task<AuthResult> GetRefreshToken(string token, string resource, string clientId, string clientSecret)
        {
            // Posts the caller's token as the assertion of a JWT-bearer grant with
            // requested_token_use set to on_behalf_of, using the given client id and secret
            // instead of the configured ones.
            return ApiClient.PostFormAsync<AuthResult>(Authority + "/oauth2/token", ("grant_type", "urn:ietf:params:oauth:grant-type:jwt-bearer"), ("requested_token_use", "on_behalf_of"), ("assertion", token),
                ("client_id", clientId), ("client_secret", clientSecret), ("resource", resource));
        }

        /// <summary>
        /// Graph, SharePoint and Outlook tokens from the user's refresh token. Unless testing, the
        /// refresh token that comes back is saved for the user.
        /// </summary>
        public async Task<TokenInfo> GetResourceToken(UserTokenEntity user, bool isTest)
        {
            AuthResult graph = await Refresh(user.RefreshToken, _sharepointSyncInfo.GraphResource);
            var tokens = new TokenInfo { IdToken = graph.id_token, PlannerToken = graph.access_token, DeskAppToken = graph.access_token };
            // The root site's webUrl serves both as RootSiteName and as the resource of the
            // SharePoint token; an answer without webUrl throws here.
            tokens.RootSiteName = (await ApiClient.GetAsync<JObject>(graph.access_token, GraphHost + "/v1.0/sites/root"))["webUrl"].ToString();
            // Uses the refresh token returned by the Graph call, not the stored one, so all three
            // tokens come from the same refreshed grant.
            tokens.SpRestToken = (await Refresh(graph.refresh_token, tokens.RootSiteName)).access_token;
            // The Outlook resource keeps only the scheme, host and port of OutlookUrl, so a base
            // URL that ends in a path such as /api/v2.0 is cut down to its authority.
            tokens.OutlookToken = (await Refresh(graph.refresh_token, new Uri(_sharepointSyncInfo.OutlookUrl).GetLeftPart(UriPartial.Authority))).access_token;
            // Saving happens only after all three refreshes have succeeded; a failing call throws
            // before the stored refresh token is replaced.
            if (!isTest)
            {
                user.RefreshToken = graph.refresh_token;
                await _tableStorageService.CreateOrUpdateUserInfoInTableStorage(user);
            }
            return tokens;
        }

        public Task<TokenInfo> GetAppToken(UserTokenEntity user)
        {
            return GetResourceToken(user, false);
        }

        public Task<TokenInfo> GetAppTokenTest(UserCollection user)
        {
            // Builds a temporary entity from the user record; because isTest is true, nothing is
            // written back.
            return GetResourceToken(new UserTokenEntity { UPN = user.UserName, RefreshToken = user.RefreshToken }, true);
        }

        private Task<AuthResult> Refresh(string refreshToken, string resource)
        {
            // Refresh-token grant with the app's own client id and secret; resource names the
            // audience of the token wanted.
            return ApiClient.PostFormAsync<AuthResult>(Authority + "/oauth2/token", ("grant_type", "refresh_token"), ("refresh_token", refreshToken), ("client_id", _sharepointSyncInfo.ClientId),
                ("client_secret", _sharepointSyncInfo.ClientSecret), ("resource", resource));
        }
    }
}
