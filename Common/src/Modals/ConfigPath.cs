/*
 * Holds two path strings as plain get/set properties with no validation. Both are null until
 * assigned, and TokenJSONPath differs in casing from its field.
 */
namespace Common.Modals
{
    public class ConfigPath
    {
        private string _tokenJsonPath;

        private string _subscriptionInfoPath;

        public string TokenJSONPath
        {
               get { return _tokenJsonPath; }
               set { _tokenJsonPath = value; }

        }

        public string SubscriptionInfoPath
        {
               get { return _subscriptionInfoPath; }
               set { _subscriptionInfoPath = value; }

        }

    }
}
