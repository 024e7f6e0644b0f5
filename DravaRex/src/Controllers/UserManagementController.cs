/*
 * Admin-only HTTP actions that manage users and their roles in a user table. Adding a user with no
 * id first resolves it through the AdAudit_GetUserGuid command. If a user with that id is already
 * stored, it is returned; otherwise the new one is inserted. Other actions read, update or delete
 * rows and list roles and their actions, using both an instance DBManager and static DBManager
 * calls.
 */
using System.Collections.Generic;
using Common;
using Common.Modals;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;

namespace DravaRex.Controllers
{

    [Authorize(AuthenticationSchemes= "CustomAuthenticationScheme", Roles = "GlobalAdmin")]

    public class UserManagementController : ControllerBase
    {
        CommonDBSettings _CommonDBSettings;
        NodeConfig _nodeConfig;
        DBManager _dbManager;

        public UserManagementController(CommonDBSettings SqlSettings, NodeConfig nodeConfig)
        {
            _CommonDBSettings = SqlSettings;
            // Built with three null arguments; only table creation, adding and removing users go
            // through this instance.
            _dbManager = new DBManager(_CommonDBSettings, nodeConfig, null,null,null);
        }
        [HttpPost]
        public string CreateDatabaseAndTable()
        {
            return _dbManager.CreateDatabaseAndTable(_CommonDBSettings.DBPath, _CommonDBSettings.UserTableName, null);
        }


        [HttpPost]
        public User AddUserAndRole([FromBody]User user)
        {

            if(string.IsNullOrEmpty(user.UserId))
            {
                // The command result is serialized to JSON and read back as a dynamic object, so
                // its Result members userId and tenantId can be read by name.
                string result = JsonConvert.SerializeObject(ActionExecutor.ExecuteCommand("AdAudit_GetUserGuid", user.Name));

                var getuserGuid = JsonConvert.DeserializeObject<dynamic>(result);

                // With an empty Result the action returns null and stores nothing.
                if(!string.IsNullOrEmpty(getuserGuid.Result.ToString()))
                {
                    // The resolved userId fills both UserId and Id.
                    user.UserId = getuserGuid.Result.userId;
                    user.Id = getuserGuid.Result.userId;
                    user.TenantId = getuserGuid.Result.tenantId;
                }
                else
                {
                    return null;
                }

            }

            // A user already stored under this id is returned unchanged, so a repeated call
            // inserts no duplicate and the new body is ignored.
            User returnUser = DBManager.GetUser(user.UserId);
            if (returnUser == null)
            {
                return _dbManager.AddUser(user);

            }
            else
            {
                return returnUser;
            }
        }


        [HttpPatch]
        public void UpdateUser([FromQuery]string UserId, [FromBody]dynamic User)
        {
            DBManager.UpdateUser(UserId, User);
        }
        [HttpDelete]
        public void RemoveUserAndRole([FromQuery]string userId)
        {
            _dbManager.RemoveDataFromDB(_CommonDBSettings.UserTableName, "UserId", userId);
        }

        [HttpGet]
        public User GetUserAndRole([FromQuery]string userId)
        {
            return DBManager.GetUser(userId);

        }
        [HttpGet]
        public List<string> GetRoles()
        {

            return DBManager.GetAllRoles();

        }

        [HttpGet]
        public dynamic GetActionsForRole([FromQuery]string role)
        {
            return DBManager.GetActionForRole(role);

        }
        [HttpGet]

        public List<User> GetAllUsersandRoles()
        {

            return DBManager.GetAllDataFromUserTableDB(_CommonDBSettings.UserTableName);

        }


    }


}
