/*
 * Serves as both an authorization requirement and its own handler: it holds an action name and
 * optional input JSON and, when evaluated, asks HasAccessToAction whether the current user may run
 * that action on that input.
 */
using Common.Service;
using Microsoft.AspNetCore.Authorization;
using Microsoft.WindowsAzure.Storage.Table;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Common.Security.Authorization
{
   public class ActionRequirement : AuthorizationHandler<ActionRequirement>, IAuthorizationRequirement
    {
        readonly string _action;
        readonly string _input;

        public ActionRequirement(string action, string data)
        {
            _action = action;
            _input = data;
        }
        public ActionRequirement(string action)
        {
            _action = action;
        }
        protected override Task HandleRequirementAsync(AuthorizationHandlerContext context, ActionRequirement requirement)
        {
            // Only success is recorded; on false nothing is marked, so the requirement stays
            // unmet. A principal without a role claim makes the check throw instead of returning
            // false.
            if (context.User.HasAccessToAction(_action, _input))
            {
                context.Succeed(requirement);
            }

            return Task.CompletedTask;
        }
    }  
}
