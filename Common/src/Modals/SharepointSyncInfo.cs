/*
 * Groups seven string settings as plain get and set properties with no checks: a client id and
 * secret, a graph resource, an Outlook URL and folder name, and two notification URLs. Every value
 * starts null, and nothing here confirms that the URL properties hold well-formed addresses.
 */
namespace Common.Modals
{
    public class SharepointSyncInfo
    {
        private string clientId;

        private string clientSecret;

        private string graphResource;

        private string outlookUrl;

        private string outlookFolderName;

        private string listNotificationUrl;

        private string todoNotificationUrl;

        public string ClientId
        {
            get
            {
                return this.clientId;
            }
            set
            {
                this.clientId = value;
            }
        }

        public string ClientSecret
        {
            get
            {
                return this.clientSecret;
            }
            set
            {
                this.clientSecret = value;
            }
        }

        public string GraphResource
        {
            get
            {
                return this.graphResource;
            }
            set
            {
                this.graphResource = value;
            }
        }

        public string OutlookUrl
        {
            get
            {
                return this.outlookUrl;
            }
            set
            {
                this.outlookUrl = value;
            }
        }

        public string OutlookFolderName
        {
            get
            {
                return this.outlookFolderName;
            }
            set
            {
                this.outlookFolderName = value;
            }
        }

        public string notificationUrlForList
        {
            get
            {
                return this.listNotificationUrl;
            }
            set
            {
                this.listNotificationUrl = value;
            }
        }

        public string notificationUrlForTodo
        {
            get
            {
                return this.todoNotificationUrl;
            }
            set
            {
                this.todoNotificationUrl = value;
            }
        }
    }
}
