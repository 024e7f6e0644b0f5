/*
 * Pairs a user id with a role, both as strings that start as null. Neither value is checked or
 * converted.
 */
namespace Common.Modals
{
    public class UserInfo
    {
        
        private string _userId;
        private string _userRole;
        public string UserId { 
               get { return _userId; }
               set { _userId = value; }
               
        }

        public string UserRole { 
               get { return _userRole; }
               set { _userRole = value; }
               
        }
    }
}
