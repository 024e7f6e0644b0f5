/*
 * Collects access tokens and site URLs for a source and a target account from the two refresh
 * tokens in a dynamic request object. Each account gets a token for yammerResource and one for the
 * Graph resource. The Graph tokens look up root-site and personal-drive URLs, and only the source
 * account then gets tokens for its root site and its drive host. The result is an anonymous object
 * holding nine of these values.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Common;

namespace PowerBiCoreSvc.Controllers
{
    public partial class PowerBiSyncV2Controller : ControllerBase
    {

      private async Task<dynamic> GetTargetSiteDetails (dynamic Data) { 

        // Data must carry refreshToken and targetRefreshToken; if either is missing, ToString
        // fails at run time.
        string refreshToken = Data.refreshToken.ToString();
        string targetRefreshToken = Data.targetRefreshToken.ToString();

        var tokenManager = new DeviceCodeTokenManager (log);

        string sourceSharepointToken = await tokenManager.GetAccessTokenFromDeviceCode(
          refreshToken,
          _adalConfig.yammerResource,
          _adalConfig.clientId,
          _adalConfig.scopeForYammer,
          _adalConfig.authority);

        string targetSharepointToken = await tokenManager.GetAccessTokenFromDeviceCode(
          targetRefreshToken,
          _adalConfig.yammerResource,
          _adalConfig.clientId,
          _adalConfig.scopeForYammer,
          _adalConfig.authority);

        string sourceGraphToken = await tokenManager.GetAccessTokenFromDeviceCode(
          refreshToken,
          _adalConfig.resource,
          _adalConfig.clientId,
          _adalConfig.scopeForYammer,
          _adalConfig.authority);

        string targetGraphToken = await tokenManager.GetAccessTokenFromDeviceCode(
          targetRefreshToken,
          _adalConfig.resource,
          _adalConfig.clientId,
          _adalConfig.scopeForYammer,
          _adalConfig.authority);

        // These lookups need the Graph tokens above and feed the site and drive tokens below, so
        // the order of steps is fixed.
        dynamic sourceSiteUrl = ApiClient.Get<dynamic>(sourceGraphToken, GraphHost + "/v1.0/sites/root").webUrl.ToString();
        dynamic sourceDriveUrl = ApiClient.Get<dynamic>(sourceGraphToken, GraphHost + "/v1.0/me/drive").webUrl.ToString();
        dynamic targetSiteUrl = ApiClient.Get<dynamic>(targetGraphToken, GraphHost + "/v1.0/sites/root").webUrl.ToString();
        dynamic targetDriveUrl = ApiClient.Get<dynamic>(targetGraphToken, GraphHost + "/v1.0/me/drive").webUrl.ToString();

        string sourceSiteToken = await tokenManager.GetAccessTokenFromDeviceCode(
          refreshToken,
          sourceSiteUrl,
          _adalConfig.clientId,
          _adalConfig.scopeForYammer,
          _adalConfig.authority);

        dynamic driveUrlParts = sourceDriveUrl.Split('/');
        dynamic driveHostUrl = driveUrlParts[0] + "//" + driveUrlParts[2];

        string sourceDriveToken = await tokenManager.GetAccessTokenFromDeviceCode(
          refreshToken,
          driveHostUrl,
          _adalConfig.clientId,
          _adalConfig.scopeForYammer,
          _adalConfig.authority);

        return new {
          sourceSharepointToken = sourceSharepointToken,
          targetSharepointToken = targetSharepointToken,
          sourceGraphToken = sourceGraphToken,
          sourceSiteToken = sourceSiteToken,
          sourceSiteUrl = sourceSiteUrl,
          targetSiteUrl = targetSiteUrl,
          sourceDriveUrl = sourceDriveUrl,
          targetDriveUrl = targetDriveUrl,
          sourceDriveToken = sourceDriveToken
        };
      }

    }
}
