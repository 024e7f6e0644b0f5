/*
 * Decides whether a principal may run a named action from RoleManager's action rules and
 * role-to-action lists. It checks in turn for an open action, a "*" role entry, and the action in
 * the role's list. When the action restricts arguments, it reads allowed values from a claim on
 * the principal and compares them with values picked out of the input JSON. ReadPrincipalData and
 * SplitArgValues build the name-to-value map by joining and splitting on underscores.
 */
using System;
using System.Security.Claims;
using System.Linq;
using Common.Security;
using System.Collections.Generic;
using Common.Service;
using Common.Modals;
using Common.Utils;
using Newtonsoft.Json.Linq;

namespace Common.Security.Authorization
{
    public static class AuthorizationValidator
    {
        internal static bool HasAccessToAction(this ClaimsPrincipal principal, string action, string data)
        {
            ActionClaim actionClaim = RoleManager.GetActionClaim(action);

            //check if the action is open
            if (actionClaim.IsOpenCommand)
            {
               return true;       
            }
            // FindFirstValue throws InvalidOperationException when the principal has no role
            // claim, so such callers get an exception rather than false.
            List<string> actionsList = RoleManager.GetActionsForRole(principal.FindFirstValue(ClaimTypes.Role));
           

            if (actionsList.Contains("*"))
                return true;

            // The action name is matched case-insensitively, while the "*" entry above must match
            // exactly.
            if (!actionsList.Contains(action, StringComparer.OrdinalIgnoreCase))
                return false;
            //check if can run only if the input match to principal
            
            if (!actionClaim.IsAppendArgValue)
                return true;

            if (actionClaim.Arguments.IsNull())
                return true;

            // The claim type is the argument names joined by "_"; arguments Org and Proj are read
            // from a claim named "Org_Proj".
            var principaldata = ReadPrincipalData(principal, actionClaim.Arguments.Keys.ToList());
            if (principaldata.Count == 0)// meaning no data restriction on user role
                return true;

            // Non-empty input must parse as a JSON object, or JObject.Parse throws; an argument
            // path with no match in it leaves a null value in dataDic.
            JObject jObj = string.IsNullOrEmpty(data) ? new JObject() : JObject.Parse(data);

            var dataDic = new Dictionary<string, string>();
            foreach (var kvp in actionClaim.Arguments)
            {
                dataDic.Add(kvp.Key, jObj.SelectToken(kvp.Value)?.Value<string>());
            }

            if (principaldata.Count == dataDic.Count)
            {
                // A "*" value allows any input for that argument, and a value with ";" is a list
                // of alternatives: claim value "p1;p2" allows input "P2". Any other value must
                // equal the input case-insensitively, so a missing input value fails.
                foreach (var kvp in principaldata)
                {
                    if (kvp.Value == "*")
                        continue;
                    if (kvp.Value.Contains(";"))//the arg contains optional values
                    {
                        if (kvp.Value.Split(';').Contains(dataDic[kvp.Key], StringComparer.OrdinalIgnoreCase))
                            continue;
                        return false;
                    }
                    if (!string.Equals(dataDic[kvp.Key], kvp.Value, StringComparison.OrdinalIgnoreCase))
                        return false;
                }
                return true;
            }

            return false;
        }

        static Dictionary<string,string > ReadPrincipalData(ClaimsPrincipal principal, List<string> argumentsNameList)
        {
            var principaldata = new Dictionary<string, string>();
            var claimValue = principal.FindFirstValue(string.Join("_", argumentsNameList));
            // A "*" for the whole claim leaves the map empty, which means no restriction; a
            // missing claim has already thrown in FindFirstValue.
            if (!string.IsNullOrEmpty(claimValue) && claimValue != "*")
            {
                principaldata = SplitArgValues(argumentsNameList, claimValue);
            }

            return principaldata;
        }

        static Dictionary<string, string> SplitArgValues(List<string> argumentsNameList, string claimValue)
        {
            
            // The claim value needs at least one underscore-separated part per argument name, or
            // argValues[i] throws; extra parts are ignored, and a value containing "_" shifts the
            // later ones.
            var argValues = claimValue.Split('_');
            var argsDic = new Dictionary<string, string>();
            for (int i = 0; i < argumentsNameList.Count; i++)
            {
                argsDic.Add(argumentsNameList[i], argValues[i]);
            }
            return argsDic;
        }
    }
}
