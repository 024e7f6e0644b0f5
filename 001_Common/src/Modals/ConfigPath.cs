namespace Common.Modals
{
    /// <summary>
    /// Both paths start null and are stored unchecked; nothing here verifies that either file
    /// exists.
    /// </summary>
    public class ConfigPath
    {
        private string _tokenJsonP;

        private string _subscriptionInfoP;

        public string TokenJSONPath
        {
               get { return _tokenJsonP; }
               set { _tokenJsonP = value; }

        }

        public string SubscriptionInfoPath
        {
               get { return _subscriptionInfoP; }
               set { _subscriptionInfoP = value; }

        }

    }
}
