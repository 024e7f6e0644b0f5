using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Common
{
    /// <summary>
    /// GET calls with a bearer token to JSON APIs such as Microsoft Graph; an answer other than
    /// success throws with its status and body.
    /// </summary>
    public static class ApiClient
    {
        internal static readonly HttpClient Http = new HttpClient();

        public static T Get<T>(string token, string url)
        {
            return GetAsync<T>(token, url).GetAwaiter().GetResult();
        }

        internal static async Task<T> GetAsync<T>(string token, string url)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            using (HttpResponseMessage response = await Http.SendAsync(request))
            {
                string body = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException(url + " answered " + (int)response.StatusCode + ": " + body);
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
