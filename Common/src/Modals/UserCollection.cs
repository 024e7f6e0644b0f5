/*
 * Pairs a user name with a refresh token string and carries the same _self and id pair as the
 * subscription records, each a plain get and set over a private field. No field is checked or
 * transformed, so an empty or null token is stored exactly as given.
 */
namespace Common.Modals
{
    public class UserCollection
    {
        private string userName;

        private string refreshToken;

        private string selfLink;

        private string documentId;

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

        public string RefreshToken
        {
            get
            {
                return this.refreshToken;
            }
            set
            {
                this.refreshToken = value;
            }
        }

        public string _self
        {
            get
            {
                return this.selfLink;
            }
            set
            {
                this.selfLink = value;
            }
        }

        public string id
        {
            get
            {
                return this.documentId;
            }
            set
            {
                this.documentId = value;
            }
        }
    }
}
