/*
 * Records one entry of SPSubscription.Users: a user id and the time it was configured, both
 * strings stored and returned unchanged.
 */
namespace Common.Modals
{
    public class UserData
    {
        private string userId;

        private string configuredTime;

        public string UserId
        {
            get
            {
                return this.userId;
            }
            set
            {
                this.userId = value;
            }
        }

        public string ConfiguredTime
        {
            get
            {
                return this.configuredTime;
            }
            set
            {
                this.configuredTime = value;
            }
        }
    }
}
