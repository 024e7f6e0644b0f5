using System;
using System.Threading.Tasks;
using Common.Modals;
using Common.Service;
using Common.Security.Authentication.Token;
using Microsoft.Extensions.Configuration;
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

        public Task<AuthResult> GetRefreshToken(string token, string resource, string clientId, string clientSecret) => throw new NotImplementedException();

        public Task<TokenInfo> GetResourceToken(UserTokenEntity user, bool isTest) => throw new NotImplementedException();

        public Task<TokenInfo> GetAppToken(UserTokenEntity user) => throw new NotImplementedException();

        public Task<TokenInfo> GetAppTokenTest(UserCollection user) => throw new NotImplementedException();
    }
}
