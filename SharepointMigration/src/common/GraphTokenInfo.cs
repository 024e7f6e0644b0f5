/*
 * Mutable bag of six string properties describing a token record; ValidTo is kept as text rather
 * than a parsed DateTime.
 */
namespace SharepointMigration.common
{
    public class GraphTokenInfo
    {
        public string tenantId { get; set; }
        public string upn { get; set; }
        public string token { get; set; }
        public string refreshToken { get; set; }
        public string ValidTo { get; set; }
        public string key_Setting { get; set; }
    }
}
