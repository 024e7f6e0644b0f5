/*
 * Sends one mail by posting a JSON body with sender, recipient, blind copies, subject, content and
 * an HTML flag to Host's /mail/send path through the shared ApiClient.Http client. The access key
 * and secret go as HTTP Basic credentials, the base64 of "key:secret". Host must be set before the
 * first call, and a trailing slash on it is dropped. A non-success status throws
 * HttpRequestException with the status code and the response body.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Common.Utils
{
    /// <summary>
    /// Sends mail through the mail service at Host (setting SharepointSync:MailServiceSettings:Host),
    /// signed in with the account's access key and secret.
    /// </summary>
    public static class MailService
    {
        public static string Host;

        public static async Task SendMail(string from, string to, string subject, string content, List<string> bccAddresses, string accessKey, string secretKey, bool isHtml)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, Host.TrimEnd('/') + "/mail/send")
            {
                Content = new StringContent(JsonConvert.SerializeObject(new { from, to, bcc = bccAddresses, subject, content, isHtml }), Encoding.UTF8, "application/json")
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(accessKey + ":" + secretKey)));
            using (HttpResponseMessage response = await ApiClient.Http.SendAsync(request))
            {
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException("mail service answered " + (int)response.StatusCode + ": " + await response.Content.ReadAsStringAsync());
                }
            }
        }
    }
}
