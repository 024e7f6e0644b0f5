/*
 * Issues signed JWTs from the audience, issuer and signing credentials of TokenAuthOptions, each
 * returned as a CustomToken with its role name. GetToken takes the role and permission claims from
 * the user table, and when the table is empty or the call is an add-scope action it registers the
 * caller as a full-access user instead; GetTokenBykey and GetCustomToken never read the table and
 * always grant the first full-access role.
 */
using Common.Modals;
using log4net;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Security.Claims;
using System.Security.Principal;
using System.IdentityModel.Tokens.Jwt;
using Common.Service;
namespace Common.Security.Authentication.Token
{
    public static class TokenManager
    {
        public static CustomToken GetToken(string tenantId,string userId, DateTime? expires, TokenAuthOptions tokenOptions, 
                                            string tableName, string userName, NodeConfig nodeConfig,
                                           CommonDBSettings sqlSettings,bool isAddscopeAction= false)
        {
            List<Claim> claims = new List<Claim>();
            string resultRole = string.Empty;
            var users = DBManager.GetAllDataFromUserTableDB(tableName);
            // A non-empty user list makes the table decide, and only a listed user gets a token; a
            // null or empty list, or an add-scope action, takes the else branch, so the first
            // caller into an empty table becomes a full-access user.
            if (users != null && users.Count>0 && !isAddscopeAction) {
                User user = users.Find(x => x.UserId == userId);
                if (user != null)
                {
                    resultRole = user.UserRole;
                    foreach (Permission permission in user.UserPermissions ?? new List<Permission>())
                    {
                        if (!string.IsNullOrEmpty(permission.ClaimName))
                        {
                            // Each permission with a ClaimName becomes one claim of that name and
                            // its ClaimValue; the rest are left out.
                            claims.Add(new Claim(permission.ClaimName, permission.ClaimValue));
                        }
                    }
                }
                else {
                    // Null tells the caller that the user is absent from a non-empty table and no
                    // token was issued.
                    return null;
                }
            }
            else {
                resultRole = RoleManager.GetFullAccessRole()[0];
                var permissionCollection = new List<Permission>();
                // The new user is stored with a single wildcard permission, but this branch adds
                // no permission claims to the token, only the role and UPN below.
                var permissionObj = new Permission("*", "", "");
                permissionObj.ClaimType = "Permission";
                permissionCollection.Add(permissionObj);
                var  user =new User() {
                    Id = userId,
                    Name = userName,TenantId= tenantId,
                    UserId =userId,
                    UserPermissions = permissionCollection,
                    UserRole = resultRole
                };
                // The user is written through a DBManager built from the passed settings.
                var dbManager = new DBManager(sqlSettings, nodeConfig, null, null, null);
                user = dbManager.AddUser(user);
            }
            claims.Add(new Claim(ClaimTypes.Role, resultRole));
            claims.Add(new Claim(ClaimTypes.Upn, userName));
            var handler = new JwtSecurityTokenHandler();

            // The user id becomes the identity name, and the collected claims join it in the
            // token's subject.
            var identity = new ClaimsIdentity(new GenericIdentity(userId, "TokenAuth"), claims);


            // Validation of the token has to accept these audience and issuer values and the key
            // behind the signing credentials.
            var securityTokenDescriptor = new SecurityTokenDescriptor
                {
                    Audience = tokenOptions.Audience,
                    Issuer = tokenOptions.Issuer,
                    SigningCredentials = tokenOptions.SigningCredentials,
                    Subject = identity,
                    Expires = expires
                };
            var token = handler.CreateToken(securityTokenDescriptor);
            return new CustomToken() { token = handler.WriteToken(token), roleName = resultRole };
        }

        /// <summary>
        /// Grants the full-access role to an identity with an empty name, and sets no Expires in
        /// the descriptor.
        /// </summary>
        public static CustomToken GetTokenBykey( TokenAuthOptions tokenOptions)
        {

            List<Claim> claims = new List<Claim>();
            string resultRole = RoleManager.GetFullAccessRole()[0];
            claims.Add(new Claim(ClaimTypes.Role, resultRole));
            var handler = new JwtSecurityTokenHandler();

            var identity = new ClaimsIdentity(new GenericIdentity("", "TokenAuth"), claims);


            var securityTokenDescriptor = new SecurityTokenDescriptor
            {
                Audience = tokenOptions.Audience,
                Issuer = tokenOptions.Issuer,
                SigningCredentials = tokenOptions.SigningCredentials,
                Subject = identity,
            };
            var token = handler.CreateToken(securityTokenDescriptor);
            return new CustomToken() { token = handler.WriteToken(token), roleName = resultRole };
        }

        public static CustomToken GetCustomToken(string tenantId, string userId, DateTime? expires, 
                                     TokenAuthOptions tokenOptions, ILog log) {
            // Any failure while building or signing is logged before it reaches the caller.
            try
            {
                List<Claim> claims = new List<Claim>();
                string resultRole = RoleManager.GetFullAccessRole()[0];
                claims.Add(new Claim(ClaimTypes.Role, resultRole));
                var handler = new JwtSecurityTokenHandler();

                var identity = new ClaimsIdentity(new GenericIdentity(userId, "TokenAuth"), claims);

                var securityTokenDescriptor = new SecurityTokenDescriptor
                {
                    Audience = tokenOptions.Audience,
                    Issuer = tokenOptions.Issuer,
                    SigningCredentials = tokenOptions.SigningCredentials,
                    Subject = identity,
                    Expires = expires
                };
                var token = handler.CreateToken(securityTokenDescriptor);
                return new CustomToken() { token = handler.WriteToken(token), roleName = resultRole };
            }
            catch (Exception ex) {
                log.Error(ex);
                throw ex;
            }


        }
    }
}
