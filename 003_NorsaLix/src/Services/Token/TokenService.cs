using System.Net;
using System.Text;
using System.Web;
using Microsoft.Extensions.Configuration;
using NorsaLix.Dtos.Connection;
using NorsaLix.Helpers;
using NorsaLix.Services.Storage.Connection;

namespace NorsaLix.Services.Token
{
    /// <summary>
    /// Refreshes the access token, merging concurrent or repeated calls into one request.
    /// </summary>
    public class TokenService : ITokenService
    {
        #region Fields

        private readonly string _bralanorAPIBaseUrl;

        private readonly string _clientId;

        private readonly string _clientSecret;

        private readonly IConnectionStorageService _storageService;

        private readonly HttpClient _httpClient;

        /// <summary>
        /// _semCheck guards the decision below; _semRefresh is held for the whole request so
        /// waiters get its result.
        /// </summary>
        private readonly SemaphoreSlim _semCheck = new(initialCount: 1, maxCount: 1);

        private readonly SemaphoreSlim _semRefresh = new(initialCount: 1, maxCount: 1);

        /// <summary>
        /// Calls within 30 seconds of the last refresh reuse its result without a new request.
        /// </summary>
        private readonly TimeSpan _refreshMinimumDelay = TimeSpan.FromSeconds(30);

        private DateTime lastRefreshDateTime;
        private RefreshTokenResult lastRefreshTokenResult;

        #endregion Fields

        #region Constructor

        public TokenService(
            HttpClient httpClient,
            IConnectionStorageService storageService,
            IConfiguration config)
        {
            _bralanorAPIBaseUrl = config["Urls:NorsaLixAPIBaseUrl"]!;
            _clientId = config["Credentials:ClientId"]!;
            _clientSecret = config["Credentials:ClientSecret"]!;
            _httpClient = httpClient;
            _storageService = storageService;
        }

        #endregion Constructor

        #region Methods

        // Methods - Public

        public async Task<RefreshTokenResult> RefreshAccessToken()
        {
            await _semCheck.WaitAsync();
            // Example: a refresh at 10:00:00 serves calls up to 10:00:30 with the same result,
            // even a failure.
            if (lastRefreshDateTime + _refreshMinimumDelay >= DateTime.Now)
            {
                // Some refresh request was recently made: use the response of the previous request.
                await WaitForRefreshEndAndRelease();
            }
            else if (_semRefresh.CurrentCount == 0)
            {
                // Another refresh request is in progress right now: use its response.
                await WaitForRefreshEndAndRelease();
            }
            else
            {
                // Lock the refresh operation to block further refresh request usage.
                await _semRefresh.WaitAsync();

                // Release check, so that another refresh request can wait...
                _semCheck.Release();

                // ... For the new response to this refresh request.
                lastRefreshDateTime = DateTime.Now;
                // The timestamp is set before the request, so calls during it take the waiting
                // path.
                lastRefreshTokenResult = await DoRefreshAccessToken();

                // Unlock the refresh operation to serve further requests with the new response.
                _semRefresh.Release();
            }
            // Waiting callers read this after _semRefresh is released, so they see the finished
            // result.
            return lastRefreshTokenResult;
        }

        // Methods - Utility

        private async Task WaitForRefreshEndAndRelease()
        {
            // Release check to allow further refresh request.
            _semCheck.Release();
            // Locks the execution until the response arrives.
            await _semRefresh.WaitAsync();
            // Release the lock for further refresh request.
            _semRefresh.Release();
        }

        private async Task<RefreshTokenResult> DoRefreshAccessToken()
        {
            string? refreshToken = await _storageService.GetRefreshToken();
            // An absent or blank refresh token means there is no saved session, which callers
            // treat as no error.
            if (string.IsNullOrWhiteSpace(refreshToken))
            {
                return RefreshTokenResult.NotAvailable;
            }

            try
            {
                string uri = _bralanorAPIBaseUrl + "/token";
                HttpContent content = BuildRefreshMessage(refreshToken);
                HttpResponseMessage response = await _httpClient.PostAsync(uri, content);

                // Any status other than 200 counts as an expired session.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    return RefreshTokenResult.Failed;
                }
                await HandleOkResponse(response);
                return RefreshTokenResult.Success;
            }
            catch (WebException)
            {
                return RefreshTokenResult.NetworkError;
            }
            catch (HttpRequestException)
            {
                return RefreshTokenResult.NetworkError;
            }
            catch (Exception)
            {
                return RefreshTokenResult.UnknownIssue;
            }
        }

        private async Task HandleOkResponse(HttpResponseMessage response)
        {
            ConnectionSuccessMessage message = (await SerializerHelper.Deserialize<ConnectionSuccessMessage>(response))!;
            // Expiry is set from the local clock at receipt, e.g. ExpiresIn 3600 gives one hour
            // from now.
            DateTime expirationDate = DateTime.Now.AddSeconds(message.ExpiresIn);
            await _storageService.SetAccessToken(message.AccessToken, expirationDate);
            await _storageService.SetRefreshToken(message.RefreshToken);
        }

        private HttpContent BuildRefreshMessage(string refreshToken)
        {
            // Values are sent as URL-encoded form fields, as the token endpoint reads them.
            return new StringContent($"grant_type=refresh_token&refresh_token={HttpUtility.UrlEncode(refreshToken)}" +
                $"&client_id={HttpUtility.UrlEncode(_clientId)}&client_secret={HttpUtility.UrlEncode(_clientSecret)}",
                Encoding.UTF8, "application/x-www-form-urlencoded");
        }

        #endregion Methods
    }
}
