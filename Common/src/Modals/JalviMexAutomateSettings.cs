/*
 * Settings for JalviMexAutomate: database settings, a service host, a to-do sync flag held as text
 * rather than a bool, and two separate ADAL configurations.
 */
namespace Common.Modals
{
    public class JalviMexAutomateSettings
    {
        public JalviMexAutomateDBSettings DbSettings { get; set; }
        public string ServiceHost { get; set; }
        public string isTodoSyncEnabled { get; set; }
        public AdalConfig adalConfig { get; set; }
        public AdalConfigForVelsato adalConfigForVelsato { get; set; }
    }
}
