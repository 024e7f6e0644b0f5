/*
 * Defines three plain property bags: UserTokenData with an id token and a upn value; UserTokenInfo
 * with a user name, tenant id, object id, UPN, expiration and client id; and W365AccessAuthModel
 * with an app id and secret. Each property reads and writes its own private field with no logic.
 * The lower-case names upn, exp, clientId, appId and appSecret are the public names that
 * name-based binding or serialization sees, so renaming them changes any such mapping.
 */
using System.Security.Cryptography;

namespace Common.Modals
{
    public class UserTokenData
    {
        private string idToken;

        private string upnValue;

        public string IdToken
        {
            get
            {
                return this.idToken;
            }
            set
            {
                this.idToken = value;
            }
        }

        /// <summary>
        /// UserTokenData.upn and UserTokenInfo.UPN are distinct properties on distinct types, and
        /// nothing here copies one into the other.
        /// </summary>
        public string upn
        {
            get
            {
                return this.upnValue;
            }
            set
            {
                this.upnValue = value;
            }
        }
    }

    public class UserTokenInfo
    {
        private string userName;

        private string tenantId;

        private string objectId;

        private string upnValue;

        private string expiration;

        private string clientIdValue;

        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }

        public string TenantId
        {
            get
            {
                return this.tenantId;
            }
            set
            {
                this.tenantId = value;
            }
        }

        public string ObjectId
        {
            get
            {
                return this.objectId;
            }
            set
            {
                this.objectId = value;
            }
        }

        public string UPN
        {
            get
            {
                return this.upnValue;
            }
            set
            {
                this.upnValue = value;
            }
        }

        /// <summary>
        /// exp is held as a string, so any expiry check must parse it first. This class neither
        /// parses nor compares it.
        /// </summary>
        public string exp
        {
            get
            {
                return this.expiration;
            }
            set
            {
                this.expiration = value;
            }
        }

        public string clientId
        {
            get
            {
                return this.clientIdValue;
            }
            set
            {
                this.clientIdValue = value;
            }
        }
    }

    /// <summary>
    /// Holds an app id and app secret pair as two strings, with no logic beyond get and set.
    /// </summary>
    public class W365AccessAuthModel
    {
        private string appIdValue;

        private string appSecretValue;

        public string appId
        {
            get
            {
                return this.appIdValue;
            }
            set
            {
                this.appIdValue = value;
            }
        }

        public string appSecret
        {
            get
            {
                return this.appSecretValue;
            }
            set
            {
                this.appSecretValue = value;
            }
        }
    }

}
