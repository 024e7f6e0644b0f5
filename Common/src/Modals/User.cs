/*
 * Data shapes for users, their permissions and role definitions. A User carries a list of
 * Permission entries, each a claim name and value tied to an action. A RoleInfo groups ActionInfo
 * entries, whose Args hold the action's scope. ActionClaim describes an action as a command, a
 * type, two flags and a dictionary of arguments. None of the classes checks its input, and only
 * RoleInfo, ActionInfo and ActionClaim create their collections in their constructors.
 */
using System;
using System.Collections.Generic;

namespace Common.Modals
{
    public class User
    {
        private string _id;
        public string Id { get => _id; set => _id = value; }
        private string _userId;
        public string UserId { get => _userId; set => _userId = value; }
        private string _tenantId;
        public string TenantId { get => _tenantId; set => _tenantId = value; }
        private string _name;
        public string Name { get => _name; set => _name = value; }
        private string _userRole;
        public string UserRole { get => _userRole; set => _userRole = value; }
        /// <summary>
        /// UserPermissions is never initialized here, so it is null on a new User until assigned;
        /// callers must check it before iterating or adding to it.
        /// </summary>
        private List<Permission> _userPermissions;
        public List<Permission> UserPermissions { get => _userPermissions; set => _userPermissions = value; }
    }

    /// <summary>
    /// 权限
    /// </summary>
    public class Permission
    {
        /// <summary>
        /// ClaimType is a public field rather than a property, defaults to "Permission" and is not
        /// touched by the constructor, so every Permission starts with that value unless it is
        /// reassigned.
        /// </summary>
        public string ClaimType = "Permission";
        private string _actionName;
        private string _claimName;
        private string _claimValue;

        /// <summary>
        /// Assigns through the properties with no null or empty checks, so any of the three values
        /// may be null.
        /// </summary>
        public Permission(string actionName, string claimName, string claimValue)
        {
            this.ActionName = actionName;
            this.ClaimName = claimName;
            this.ClaimValue = claimValue;
        }

        /// <summary>
        /// 动作名
        /// </summary>
        public string ActionName { get => _actionName; set => _actionName = value; }

        /// <summary>
        /// 权限名
        /// </summary>
        public string ClaimName { get => _claimName; set => _claimName = value; }

        /// <summary>
        /// 权限值
        /// </summary>
        public string ClaimValue { get => _claimValue; set => _claimValue = value; }
    }

    /// <summary>
    /// 角色信息
    /// </summary>
    public class RoleInfo
    {
        private string _roleName;
        private List<ActionInfo> _actions;

        /// <summary>
        /// 角色名称
        /// </summary>
        public string RoleName { get => _roleName; set => _roleName = value; }

        /// <summary>
        /// 动作列表
        /// </summary>
        public List<ActionInfo> Actions { get => _actions; set => _actions = value; }

        /// <summary>
        /// Starting with an empty list lets callers add actions right away; the setter can still
        /// replace it with null.
        /// </summary>
        public RoleInfo()
        {
            this.Actions = new List<ActionInfo>();
        }
    }

    /// <summary>
    /// 动作信息
    /// </summary>
    public class ActionInfo
    {
        private string _actionName;
        private List<string> _args;

        /// <summary>
        /// 动作名称
        /// </summary>
        public string ActionName { get => _actionName; set => _actionName = value; }

        /// <summary>
        /// Same pattern: Args starts empty, so Add works without a null check.
        /// </summary>
        public ActionInfo()
        {
            this.Args = new List<string>();
        }

        /// <summary>
        /// 权限范围
        /// </summary>
        public List<string> Args { get => _args; set => _args = value; }

       
    }

    /// <summary>
    /// 行为权限
    /// </summary>
    public class ActionClaim
    {
        /// <summary>
        /// Arguments starts as an empty dictionary; its indexer setter adds or overwrites a key,
        /// while Add with an existing key throws ArgumentException.
        /// </summary>
        public ActionClaim()
        {
            this.Arguments = new Dictionary<string, string>();
        }

        private string _actionName;

        /// <summary>
        /// 行为动作名称
        /// </summary>
        public string ActionName { get => _actionName; set => _actionName = value; }

        /// <summary>
        /// Defaults to false, as does IsOpenCommand below.
        /// </summary>
        private bool _isAppendArgValue;

        /// <summary>
        /// Args是否要附加到name
        /// True: name为原ClaimName+"."+Args
        /// False: name为原ClaimName
        /// </summary>
        public bool IsAppendArgValue { get => _isAppendArgValue; set => _isAppendArgValue = value; }

        private Dictionary<string, string> _arguments;

        /// <summary>
        /// 命令参数
        /// </summary>
        public Dictionary<string, string> Arguments { get => _arguments; set => _arguments = value; }

        private string _command;

        /// <summary>
        /// 命令
        /// PowerShell: PowerShell的命令,Script的路径为Script
        /// </summary>
        public string Command { get => _command; set => _command = value; }

        private string _type;

        /// <summary>
        /// PowerShell,Common
        /// </summary>
        public string Type { get => _type; set => _type = value; }

        private bool _isOpenCommand;

        /// <summary>
        /// IsOpenCommand: True,Args忽略;False,附加Args
        /// </summary>
        public bool IsOpenCommand { get => _isOpenCommand; set => _isOpenCommand = value; }
    }
}
