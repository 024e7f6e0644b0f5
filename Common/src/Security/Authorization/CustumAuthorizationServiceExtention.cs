/*
 * Lets code check one action, with optional input JSON, on demand and get back only whether
 * authorization succeeded.
 */
using Microsoft.AspNetCore.Authorization;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Common.Security.Authorization
{
    public static class CustumAuthorizationServiceExtention
    {
        public static async Task<bool> AuthorizeActionAsync(this IAuthorizationService service, ClaimsPrincipal user,string action, string input = null)
        {
            // Because ActionRequirement is also a handler, ASP.NET Core's pass-through handler
            // evaluates it without a separate handler registration.
            ActionRequirement actionRequirement = new ActionRequirement(action, input);

            var authorizationResult = await service.AuthorizeAsync(user, null, actionRequirement); //resource

            return authorizationResult.Succeeded;
        }
    }
}
