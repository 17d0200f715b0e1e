/*
 * Adds a bearer token to each outgoing API request and turns failed calls into the application's
 * exceptions. Before each send, SendAsync refreshes the token through the token service if it
 * expires within a minute, then reads the stored token into the Authorization header. Transport
 * errors and non-success status codes become APIServiceException, APIAccessExpiredException or
 * APIEditServiceException, so callers get either a successful response or an exception.
 */
using NorsaLix.Dtos;
using NorsaLix.Exceptions;
using NorsaLix.Helpers;
using NorsaLix.Services.Storage.Connection;
using NorsaLix.Services.Token;
using System.Net;
using System.Net.Http.Headers;

namespace NorsaLix.Services.Client
{
    /// <summary>
    /// Defines a delegating handler for the API.
    /// </summary>
    public class APIDelegatingHandler : DelegatingHandler
    {
        /// <summary>
        /// The connection storage service.
        /// </summary>
        private readonly IConnectionStorageService _storageService;

        /// <summary>
        /// The token service.
        /// </summary>
        private readonly ITokenService _tokenService;

        /// <summary>
        /// The minimum remaining time in seconds before the expiration of the access token.
        /// </summary>
        private const int MIN_REMAINING_TIME_BEFORE_EXPIRATION_SECONDS = 1 * 60; // 1 minute/60 seconds

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="storageService">The storage service</param>
        /// <param name="tokenService">The token service</param>
        public APIDelegatingHandler(IConnectionStorageService storageService, ITokenService tokenService)
        {
            _storageService = storageService;
            // Without an inner handler a DelegatingHandler cannot send, so this handler ends the
            // pipeline with a plain HttpClientHandler.
            InnerHandler = new HttpClientHandler();
            _tokenService = tokenService;
        }

        /// <summary>
        /// Sends an asynchronous request.
        /// </summary>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The refresh check runs first so that the header is read from storage after any
            // refresh.
            await CheckAccessToken();
            await SetAccessToken(request);
            HttpResponseMessage httpResponseMessage;
            try
            {
                httpResponseMessage = await base.SendAsync(request, cancellationToken);
            }
            catch (WebException)
            {
                throw new APIServiceException(ExceptionReason.NetworkIssue);
            }
            // HttpClient reports an unreachable server or a dropped connection this way.
            catch (HttpRequestException)
            {
                // Both network exception types map to the same reason.
                throw new APIServiceException(ExceptionReason.NetworkIssue);
            }
            catch (Exception)
            {
                // Any other exception, cancellation included, is reported as Other.
                throw new APIServiceException(ExceptionReason.Other);
            }

            if (httpResponseMessage.IsSuccessStatusCode)
            {
                return httpResponseMessage;
            }

            switch (httpResponseMessage.StatusCode)
            {
                case HttpStatusCode.Unauthorized:
                    // On 401 the stored tokens are cleared before the caller is told that access
                    // has expired.
                    _storageService.ClearTokens();
                    throw new APIAccessExpiredException();

                case HttpStatusCode.BadRequest:
                    {
                        var response = (await SerializerHelper.Deserialize<BadEditRequestResponseDto>(httpResponseMessage)).ToBadEditRequestResponse();
                        // A 400 body without a code gives the generic BadRequest reason; with a
                        // code, the property name and maximum length from its data go into the
                        // edit exception.
                        if (response.Code == default)
                        {
                            throw new APIServiceException(ExceptionReason.BadRequest);
                        }
                        var data = response.Data;
                        throw new APIEditServiceException(response.Code, response.Message, data.Property, data.MaxLength);
                    }

                case HttpStatusCode.Forbidden:
                    throw new APIServiceException(ExceptionReason.Forbidden);

                case HttpStatusCode.InternalServerError:
                    throw new APIServiceException(ExceptionReason.ServerError);

                case HttpStatusCode.NotFound:
                    throw new APIServiceException(ExceptionReason.NotFound);

                // Other codes, such as 409 or 503, give the generic Other reason.
                default:
                    throw new APIServiceException(ExceptionReason.Other);
            }
        }

        /// <summary>
        /// Checks the access token.
        /// </summary>
        private async Task CheckAccessToken()
        {
            var expirationTime = await _storageService.GetAccessTokenExpirationTime();
            // This counts seconds since DateTime.MinValue, so a default DateTime of zero ticks
            // meets the first condition below and forces a refresh.
            var remainingTime = expirationTime.Ticks / TimeSpan.TicksPerSecond;

            // Example: with the expiry at 12:00:30 and the time now 12:00:00, the expiry minus 60
            // seconds is 11:59:30, which is earlier than now, so the token is refreshed.
            if (remainingTime <= MIN_REMAINING_TIME_BEFORE_EXPIRATION_SECONDS ||
                expirationTime.AddSeconds(-MIN_REMAINING_TIME_BEFORE_EXPIRATION_SECONDS) < DateTime.Now)
            {
                await _tokenService.RefreshAccessToken();
            }
        }

        /// <summary>
        /// Sets the access token.
        /// </summary>
        /// <param name="request">The HTTP request message</param>
        private async Task SetAccessToken(HttpRequestMessage request)
        {
            var accessToken = await _storageService.GetAccessToken();
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        }
    }
}
