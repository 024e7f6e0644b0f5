/*
 * Maps an action name to a stored claim and runs it. Names containing "Audit_", "Mail_", "Sp_" or
 * "PO_" pick a claims JSON file under ./Resources; the matching claim's command has its DLL
 * placeholder swapped for a configured path and goes to PowerShellExecutor. Any other name goes to
 * NodeService. DllExecuteCommand does the same for an app named by the caller, but first checks
 * both the claims file and the DLL location. RoleManager.claimFilePath is shared static state, so
 * it must be set right before each GetStoredActions call.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GingerExAuditEngine;
using Jering.Javascript.NodeJS;
using Microsoft.Extensions.Logging;
using System.Dynamic;
using Common;
using Common.Modals;

namespace DravaRex.Controllers
{
    public static class ActionExecutor
    {
        /// <summary>
        /// Audit DLL paths put in place of the "[~EXECUTINGDIR]/…dll" placeholder in audit claim
        /// commands; FsAudit and LogonAudit use their own paths and every other audit prefix uses
        /// AdAuditDllPath.
        /// </summary>
        public static string AdAuditDllPath;
        public static string FsAuditDllPath;
        public static string LogonAuditDllPath;

        /// <summary>
        /// Migration DLL paths put in place of the placeholders in the Mail, Sp and PO claim
        /// commands.
        /// </summary>
        public static string MailMigrationDllPath;
        public static string SpMigrationDllPath;
        public static string POMigrationDllPath;
        
        public static async Task<dynamic> ExecuteCommand(string action, string input, string libraryPath, INodeJSService nodeServices, string ServiceHost=null)
        {
            string actionName = action;
            // The prefixes are tested in this order with Contains, not StartsWith, so a name
            // matching more than one takes the first branch. For example, "GroupMail_Send" also
            // lands in the Mail branch.
            if (action.Contains("Audit_"))
            {
                string[] actionSplit = action.Split('_');
                // Only the first two underscore-separated parts are used. For example,
                // "FsAudit_Scan" gives actionName "Scan" and the claim file
                // "./Resources/FsAuditAppClaims.json".
                actionName = actionSplit[1];
                string auditClaimPath = "./Resources/" + actionSplit[0] + "AppClaims.json";
                // The first part comes from the caller and becomes part of a path. A value like
                // "../x" resolves outside ./Resources, so the call returns null before the shared
                // claim path is changed.
                if (!IsUnderResources(auditClaimPath))
                {
                    return null;
                }
                RoleManager.claimFilePath = auditClaimPath;
                var actions = RoleManager.GetStoredActions();
                // Action names are matched case-insensitively, and the first match wins if the
                // file has duplicates.
                var actionClaim = actions.FirstOrDefault((Common.Modals.ActionClaim item) => item.ActionName.Equals(actionName, StringComparison.OrdinalIgnoreCase));
                // An unknown action, or a claim of any type other than SchedulePowershellType,
                // gives null rather than an error.
                if (actionClaim != null && actionClaim.Type == Common.Modals.Constant.SchedulePowershellType)
                {
                    String PSCommand;
                    if (actionSplit[0] == "FsAudit")
                    {
                        // If the command lacks this exact placeholder text, Replace leaves it
                        // unchanged.
                        PSCommand = actionClaim.Command.Replace("[~EXECUTINGDIR]/FsAuditor.dll", FsAuditDllPath);
                    }
                    else if (actionSplit[0] == "LogonAudit")
                    {
                        PSCommand = actionClaim.Command.Replace("[~EXECUTINGDIR]/LogonAuditor.dll", LogonAuditDllPath);
                    }
                    else
                    {
                        PSCommand = actionClaim.Command.Replace("[~EXECUTINGDIR]/AdAuditor.dll", AdAuditDllPath);
                    }

                    PowerShellExecutor psEngine = new PowerShellExecutor(PSCommand, input, "");
                    return psEngine.DoExecute();
                }
                else
                {
                    return null;
                }
            }
            else if(action.Contains("Mail_"))
            {
                string[] actionSplit = action.Split('_');
                actionName = actionSplit[1];
                RoleManager.claimFilePath = "./Resources/MailMigrationAppClaims.json";
                var actions = RoleManager.GetStoredActions();
                var actionClaim = actions.FirstOrDefault((Common.Modals.ActionClaim item) => item.ActionName.Equals(actionName, StringComparison.OrdinalIgnoreCase));
                if (actionClaim != null && actionClaim.Type == Common.Modals.Constant.SchedulePowershellType)
                {
                    String PSCommand = actionClaim.Command.Replace("[~EXECUTINGDIR]/GroupMailMigration.dll", MailMigrationDllPath);
                    PowerShellExecutor psEngine = new PowerShellExecutor(PSCommand, input, "");
                    return psEngine.DoExecute();
                }
                else
                {
                    return null;
                }
            }
            else if (action.Contains("Sp_"))
            {
                string[] actionSplit = action.Split('_');
                actionName = actionSplit[1];
                RoleManager.claimFilePath = "./Resources/SpMigrationClaims.json";
                var actions = RoleManager.GetStoredActions();
                var actionClaim = actions.FirstOrDefault((Common.Modals.ActionClaim item) => item.ActionName.Equals(actionName, StringComparison.OrdinalIgnoreCase));
                if (actionClaim != null && actionClaim.Type == Common.Modals.Constant.SchedulePowershellType)
                {
                    String PSCommand = actionClaim.Command.Replace("[~EXECUTINGDIR]/SharepointMigration.dll", SpMigrationDllPath);
                    PowerShellExecutor psEngine = new PowerShellExecutor(PSCommand, input, "");
                    return psEngine.DoExecute();
                }
                else
                {
                    return null;
                }
            }
            else if (action.Contains("PO_"))
            {
                string[] actionSplit = action.Split('_');
                actionName = actionSplit[1];
                RoleManager.claimFilePath = "./Resources/ProjectOnlineClaims.json";
                var actions = RoleManager.GetStoredActions();
                var actionClaim = actions.FirstOrDefault((Common.Modals.ActionClaim item) => item.ActionName.Equals(actionName, StringComparison.OrdinalIgnoreCase));
                if (actionClaim != null && actionClaim.Type == Common.Modals.Constant.SchedulePowershellType)
                {
                    String PSCommand = actionClaim.Command.Replace("[~EXECUTINGDIR]/ProjectOnline.dll", POMigrationDllPath);
                    PowerShellExecutor psEngine = new PowerShellExecutor(PSCommand, input, "");
                    return psEngine.DoExecute();
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // The default claims file is set before NodeService runs, because it reads claims
                // through the same static RoleManager path.
                RoleManager.claimFilePath = "./Resources/AppClaims.json";
                NodeService actionObj = new NodeService(action, nodeServices, libraryPath, input, ServiceHost);
                return await actionObj.DoExecute(true);
            }
        }

        public static async Task<dynamic> ExecuteCommand(string action, string input)
        {
            // Passes no library path and no Node service. An action without a known prefix
            // therefore reaches NodeService with null for both.
            return await ExecuteCommand(action, input, null, null);
        }

        public static async Task<dynamic> DllExecuteCommand(string appName, string dllPath, string actionName, string input)
        {
            var actionClaim = default(ActionClaim);
            // For example, appName "Mail" reads "./Resources/MailClaims.json", and the placeholder
            // replaced below is "[~EXECUTINGDIR]/Mail.dll".
            string appClaimPath = "./Resources/" + appName + "Claims.json";
            // Both checks run before RoleManager.claimFilePath is touched, so a rejected call
            // leaves the shared path as it was.
            if (!IsUnderResources(appClaimPath) || !IsInAppDllFolder(appName, dllPath))
            {
                return null;
            }
            RoleManager.claimFilePath = appClaimPath;

            var actions = RoleManager.GetStoredActions();
            actionClaim = actions.FirstOrDefault((Common.Modals.ActionClaim item) => item.ActionName.Equals(actionName, StringComparison.OrdinalIgnoreCase));
            if (actionClaim != null && actionClaim.Type == Common.Modals.Constant.SchedulePowershellType)
            {
                String PSCommand = actionClaim.Command.Replace("[~EXECUTINGDIR]/" + appName + ".dll", dllPath);
                PowerShellExecutor psEngine = new PowerShellExecutor(PSCommand, input, "");
                return psEngine.DoExecute();
            }
            return null;
        }

        private static bool IsUnderResources(string relativePath)
        {
            // The separator is appended so that a sibling folder such as "./ResourcesOld" does not
            // pass the prefix test.
            string baseDir = Path.GetFullPath("./Resources").TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(relativePath);
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The DLL must lie in the folder of a DLL path that the app's own settings section names.
        /// </summary>
        private static bool IsInAppDllFolder(string appName, string dllPath)
        {
            // The path is normalised first, so ".." segments in dllPath cannot move it past the
            // folder check.
            string fullPath = Path.GetFullPath(dllPath);
            // Only settings whose key ends in "DllPath" and whose value is not empty count. For
            // example, a setting of C:\apps\Mail\Group.dll allows C:\apps\Mail\sub\x.dll but not
            // C:\apps\MailOld\x.dll. An app with no such settings always fails.
            return Startup.Configuration.GetSection(appName).GetChildren()
                .Where(setting => setting.Key.EndsWith("DllPath", StringComparison.Ordinal) && !string.IsNullOrEmpty(setting.Value))
                .Any(setting => fullPath.StartsWith(Path.GetDirectoryName(Path.GetFullPath(setting.Value)) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase));
        }
    }
}
