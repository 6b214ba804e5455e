/*
 * Sends GET requests through the HttpClient that carries the access-token handler. When no access
 * token can be had, it starts the redirect to sign-in and returns a task that never completes, so
 * callers wait rather than run on. The generic overload deserializes a success body with
 * Newtonsoft.Json and returns the given fallback for any other status.
 */
using System.Net.Http;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Newtonsoft.Json;

namespace ValdeBex.MyAccount.Client.Services
{
    public class SecureApi
    {
        private readonly HttpClient http;

        public SecureApi(HttpClient http)
        {
            this.http = http;
        }

        public async Task<HttpResponseMessage> GetSecureData(string url)
        {
            try
            {
                return await http.GetAsync(url);
            }
            catch (AccessTokenNotAvailableException exception)
            {
                exception.Redirect();
                // The user is leaving for the sign-in page: hand back no answer that a caller would take as "not found"
                return await new TaskCompletionSource<HttpResponseMessage>().Task;
            }
        }

        public async Task<T> GetSecureData<T>(string url, T fallback)
        {
            var response = await GetSecureData(url);
            // Exceptions other than a missing token, such as network errors or malformed JSON,
            // reach the caller unchanged.
            return response.IsSuccessStatusCode ? JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync()) : fallback;
        }
    }
}
