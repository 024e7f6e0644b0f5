/*
 * Holds claims and roles as plain object values, so callers must cast them; both stay null until
 * assigned.
 */
using System;

namespace Common.Modals
{
    public class AppClaims
    {
         private Object _ActionClaims;
         private Object _Roles;
        public Object ActionClaims { 
               get { return _ActionClaims; }
               set { _ActionClaims = value; }
               
        }
        public Object Roles { 
               get { return _Roles; }
               set { _Roles = value; }
               
        }
    }
}
