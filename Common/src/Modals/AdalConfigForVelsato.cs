/*
 * Holds a single client ID, resource, authority and scope, unlike AdalConfig's per-service scopes.
 */
namespace Common.Modals
{
    public class AdalConfigForVelsato
    {
        public string clientId { get; set; }
        public string resource { get; set; }
        public string authority { get; set; }
        public string scope { get; set; }
    }
}
