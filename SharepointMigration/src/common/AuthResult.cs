/*
 * Holds the refresh and access tokens plus expires_in, which is typed Object and must be converted
 * before use.
 */
using System;

namespace SharepointMigration.common
{
    public class AuthResult
    {
        public string refresh_token { get; set; }
        public string access_token { get; set; }
        public Object expires_in { get; set; }
    }
}
