using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>
    /// Calls to JSON APIs such as Microsoft Graph and the sign-in endpoints; an answer other than
    /// success throws with its status and body.
    /// </summary>
    public static class ApiClient
    {
        internal static readonly HttpClient Http = new HttpClient();

        public static T Get<T>(string token, string url)
        {
            return GetAsync<T>(token, url).GetAwaiter().GetResult();
        }

        internal static Task<T> GetAsync<T>(string token, string url)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return SendAsync<T>(request);
        }

        /// <summary>
        /// Posts a form (values that are null left out), as the sign-in endpoints take it.
        /// </summary>
        internal static Task<T> PostFormAsync<T>(string url, params (string Key, string Value)[] form)
        {
            var content = new FormUrlEncodedContent(form.Where(f => f.Value != null).Select(f => new KeyValuePair<string, string>(f.Key, f.Value)));
            return SendAsync<T>(new HttpRequestMessage(HttpMethod.Post, url) { Content = content });
        }

        private static async Task<T> SendAsync<T>(HttpRequestMessage request)
        {
            using (HttpResponseMessage response = await Http.SendAsync(request))
            {
                string body = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException(request.RequestUri + " answered " + (int)response.StatusCode + ": " + body);
                }
                return JsonConvert.DeserializeObject<T>(body);
            }
        }
    }

    /// <summary>
    /// Envelope of an action's answer.
    /// </summary>
    public class ApiResult<T>
    {
        public ApiResult(T result)
        {
            Result = result;
        }

        public T Result { get; set; }
    }
}
