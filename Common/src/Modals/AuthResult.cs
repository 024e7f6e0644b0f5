/*
 * Mirrors an OAuth 2.0 token response, with property names spelled exactly as the response's
 * fields so a JSON deserializer can fill them by name.
 */
namespace Common.Modals
{
    public class AuthResult
    {
        public string access_token { get; set; }
        /// <summary>
        /// In OAuth 2.0, expires_in counts lifetime seconds.
        /// </summary>
        public int expires_in { get; set; }
        public int expires_on { get; set; }
        public int ext_expires_in { get; set; }
        public string id_token { get; set; }
        public int not_before { get; set; }
        public string refresh_token { get; set; }
        public string resource { get; set; }
        public string scope { get; set; }
        public string token_type { get; set; }
    }
}
