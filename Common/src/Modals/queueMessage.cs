/*
 * Carries a queue message body of three strings, a list id, a sync time and a triggeredFrom value,
 * each a plain get and set. The public names are lower camel case, and that is what name-based
 * serialization sees.
 */
namespace Common.Modals
{
    public class queueMessage
    {
        private string listIdValue;

        private string syncTimeValue;

        private string triggeredFromValue;

        public string listId
        {
            get
            {
                return this.listIdValue;
            }
            set
            {
                this.listIdValue = value;
            }
        }

        public string syncTime
        {
            get
            {
                return this.syncTimeValue;
            }
            set
            {
                this.syncTimeValue = value;
            }
        }

        public string triggeredFrom
        {
            get
            {
                return this.triggeredFromValue;
            }
            set
            {
                this.triggeredFromValue = value;
            }
        }
    }
}
