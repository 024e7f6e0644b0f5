/*
 * Groups a client ID, authority, tenant ID and metadata address for one Azure AD application.
 */
namespace Common.Modals
{
    public class AzureAdOptions
    {
        public string ClientId { get; set; }

        public string Authority { get; set; }

        public string TenantId { get; set; }

        public string MetadataAddress { get; set; }
    }
}
