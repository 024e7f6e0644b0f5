/*
 * Pairs a token string with a role name. Both use lowercase property names and start as null.
 */
namespace Common.Modals
{
    public class CustomToken
    {
        private string _token;
        private string _roleName;


public string token {
    get{ return _token;}
    set{ _token = value;}
}
public string roleName {
    get{ return _roleName;}
    set{ _roleName = value;}
}
    }

    
}
