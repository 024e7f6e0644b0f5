/*
 * Reads a JSON claim file on every call and answers role and action queries from it. The path
 * comes from claimFilePath, which uses the current async flow's value before falling back to the
 * first path ever set. The file holds an ActionClaims array matched by action name, and a Roles
 * object mapping each role to a comma-separated action list. In that list, "*" marks full access.
 */
using Common.Modals;
using Common.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Common
{
    public static class RoleManager
    {
        public static string claimFilePath
        {
            get { return currentClaimFilePath.Value ?? defaultClaimFilePath; }
            // Only the first set fills the default; later sets change just the current flow, and
            // setting null there falls back to the default.
            set { defaultClaimFilePath = defaultClaimFilePath ?? value; currentClaimFilePath.Value = value; }
        }

        /// <summary>
        /// The first path set (the configured one) serves every call flow that has not set its
        /// own; a request's or schedule's own path stays within its flow.
        /// </summary>
        private static string defaultClaimFilePath;
        private static readonly System.Threading.AsyncLocal<string> currentClaimFilePath = new System.Threading.AsyncLocal<string>();

        public static ActionClaim GetActionClaim(string action)
        {
            // Matching ignores case, so "EditUser" finds an entry named "edituser".
            var actionClaim = GetStoredActions().FirstOrDefault(item => item.ActionName.Equals(action, StringComparison.OrdinalIgnoreCase));
            if (actionClaim == null)
            {
                throw new InvalidOperationException("Action is invalid");
            }

            return actionClaim;
        }
        public static List<ActionClaim> GetStoredActions()
            => ((dynamic)ReadClaimFile()).ActionClaims.ToObject<List<ActionClaim>>();

        /// <summary>
        /// A role absent from Roles makes the indexer throw; items are not trimmed, so "a, b"
        /// yields "a" and " b".
        /// </summary>
        public static List<string> GetActionsForRole(string roleName)
            => ((Dictionary<string, string>)((dynamic)ReadClaimFile()).Roles.ToObject<Dictionary<string, string>>())[roleName].Split(',').ToList();

        private static object ReadClaimFile()
        {
            // A relative path resolves against the process's current directory.
            var jsonContent = File.ReadAllText(Path.GetFullPath(claimFilePath));
            if (string.IsNullOrEmpty(jsonContent))
            {
                throw new InvalidOperationException("Claim file not configured");
            }
            return JObject.Parse(jsonContent);
        }

        public static List<string> GetFullAccessRole()
        {
            // Only an exact "*" value counts, so "*,Edit" does not.
            var roleNames = ((Dictionary<string, string>)((dynamic)ReadClaimFile()).Roles.ToObject<Dictionary<string, string>>())
                .Where(x => x.Value == "*").Select(x => x.Key).ToList();
            if (!roleNames.IsCountNotZero())
            {
                throw new InvalidOperationException("Full access role does not defined in Config file");
            }

            return roleNames;
        }

        public static List<RoleInfo> GetRoleInfos()
        {
            var result = new List<RoleInfo>();
            foreach (var role in (Dictionary<string, string>)((dynamic)ReadClaimFile()).Roles.ToObject<Dictionary<string, string>>())
            {
                var roleInfo = new RoleInfo { RoleName = role.Key };
                var actions = role.Value.Split(',').ToList();
                foreach (var action in actions)
                {
                    var actionInfo = new ActionInfo { ActionName = action };
                    // Empty items, such as from a trailing comma, and "*" are kept without Args.
                    if (!string.IsNullOrEmpty(action) && !"*".Equals(action))
                    {
                        // Each lookup rereads the file, and an unknown action throws, failing the
                        // whole listing.
                        var actionClaim = GetActionClaim(action);
                        if (actionClaim != null && actionClaim.Arguments != null)
                        {
                            actionInfo.Args = actionClaim.Arguments.Keys.ToList();
                        }
                    }
                    roleInfo.Actions.Add(actionInfo);
                }
                result.Add(roleInfo);
            }
            return result;
        }
    }
}
