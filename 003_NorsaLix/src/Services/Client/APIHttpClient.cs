using Microsoft.Extensions.Configuration;
using System.Net.Http.Headers;

namespace NorsaLix.Services.Client
{
    /// <summary>
    /// Defines a custom HTTP client for an API uses the given authentication handler.
    /// </summary>
    public class APIHttpClient : HttpClient
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="handler">The delegating handler to use for the API</param>
        /// <param name="configuration">The configuration used to determine the base url</param>
        public APIHttpClient(APIDelegatingHandler handler, IConfiguration configuration) : base(handler)
        {
            // The key must be present, since a null value makes the Uri constructor throw.
            // Relative request paths resolve against this address.
            BaseAddress = new Uri(configuration["Urls:NorsaLixAPIBaseUrl"]);
            // The Accept headers are cleared and then set so every request asks only for JSON.
            DefaultRequestHeaders.Accept.Clear();
            DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }
    }
}
