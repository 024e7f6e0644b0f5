/*
 * Holds string settings for one identity client: two client IDs, three resource strings, an
 * authority, and one scope string per service.
 */
namespace Common.Modals
{
    public class AdalConfig
    {
        public string clientId { get; set; }
        public string officeAppclientId { get; set; }
        public string resource { get; set; }
        /// <summary>
        /// Outlook and Yammer each get their own resource string beside the general resource.
        /// </summary>
        public string outlookResource { get; set; }
        public string yammerResource { get; set; }
        public string authority { get; set; }
        /// <summary>
        /// Each scopeFor property is a separate string, one per service.
        /// </summary>
        public string scopeForOneDrive { get; set; }
        public string scopeForToDoAdmin { get; set; }
        public string scopeForTodoUser { get; set; }
        public string scopeForPlanner { get; set; }
        public string scopeForPowerBi { get; set; }
        public string scopeForYammer { get; set; }

    }
}
