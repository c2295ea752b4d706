/*
 * Sends each request on a new HttpClient to the configured server URL, adding the token of the
 * user the account service currently holds. A 401 logs out and returns the default value. Any
 * other failure throws with the server's "message" field or the reason phrase. An empty body, or
 * an untyped call, returns default. Otherwise the body is read as web-style JSON, which means
 * camelCase, case-insensitive names.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using DorlaBex.Shared.Interfaces;

namespace DorlaBex.Shared.Services
{
    /// <summary>
    /// JSON calls to the PDM API: relative URIs are joined to DataService.SWebServerUrl ("apiUrl"),
    /// the signed-in user's token goes in the "token" header like DataService's calls, and a 401
    /// ends the session.
    /// </summary>
    public class HttpService : IHttpService
    {
        private readonly IServiceProvider _services;

        public HttpService(IServiceProvider services) => _services = services;

        public Task<T> Get<T>(string uri) => SendRequest<T>(new HttpRequestMessage(HttpMethod.Get, uri));

        public Task Post(string uri, object value) => SendRequest<object>(CreateRequest(HttpMethod.Post, uri, value));

        public Task<T> Post<T>(string uri, object value) => SendRequest<T>(CreateRequest(HttpMethod.Post, uri, value));

        public Task Put(string uri, object value) => SendRequest<object>(CreateRequest(HttpMethod.Put, uri, value));

        public Task<T> Put<T>(string uri, object value) => SendRequest<T>(CreateRequest(HttpMethod.Put, uri, value));

        public Task Delete(string uri) => SendRequest<object>(new HttpRequestMessage(HttpMethod.Delete, uri));

        public Task<T> Delete<T>(string uri) => SendRequest<T>(new HttpRequestMessage(HttpMethod.Delete, uri));

        private static HttpRequestMessage CreateRequest(HttpMethod method, string uri, object value) =>
            new(method, uri) { Content = JsonContent.Create(value) };

        private async Task<T> SendRequest<T>(HttpRequestMessage request)
        {
            // Example: a base ending in "api/" and a URI of "/users/3" join as "api/users/3".
            // Trimming both sides avoids a doubled or a missing slash.
            request.RequestUri = new Uri(DataService.SWebServerUrl.TrimEnd('/') + "/" + request.RequestUri!.OriginalString.TrimStart('/'));
            // The account service is resolved here, not injected, because it depends on this service.
            var accountService = (IAccountService)_services.GetService(typeof(IAccountService))!;
            if (accountService.User?.Token != null)
                request.Headers.Add("token", accountService.User.Token);

            using var httpClient = new HttpClient();
            using var response = await httpClient.SendAsync(request);

            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                await accountService.Logout();
                // Callers get null or default here rather than an exception. For example, Login
                // then sets a null user.
                return default;
            }
            if (!response.IsSuccessStatusCode)
            {
                // The error body is expected to be a JSON object of strings. A body that is not
                // JSON makes this read throw its own exception instead.
                var error = await response.Content.ReadFromJsonAsync<Dictionary<string, string>>();
                throw new Exception(error?.GetValueOrDefault("message") ?? response.ReasonPhrase);
            }
            // ContentLength is null when the length is unknown, so only an explicit 0 skips
            // reading. The object type is what the untyped Post, Put and Delete pass, and it
            // always returns default.
            if (response.Content.Headers.ContentLength == 0 || typeof(T) == typeof(object))
                return default;
            return await response.Content.ReadFromJsonAsync<T>(new JsonSerializerOptions(JsonSerializerDefaults.Web));
        }
    }
}
