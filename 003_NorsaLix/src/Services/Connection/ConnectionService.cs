/*
 * Signs a user in against the API's token endpoint with a password grant and turns each outcome of
 * Connect into a ConnectionResult instead of an exception. Client credentials come from
 * configuration and are URL-encoded once, in the constructor. Connect checks its inputs, posts a
 * form body and, on 200, stores the last login, the access token with its computed expiry, and the
 * refresh token through the storage service. On 400 the body's error code is mapped to a specific
 * result. Disconnect clears the stored tokens.
 */
using Microsoft.Extensions.Configuration;
using NorsaLix.Dtos.Connection;
using NorsaLix.Helpers;
using NorsaLix.Services.Storage.Connection;
using System.Text;
using System.Web;

namespace NorsaLix.Services.Connection;

public class ConnectionService : IConnectionService
{
    private readonly string? _bralanorAPIBaseUrl;
    private readonly string? _clientId;
    private readonly string? _clientSecret;
    private readonly IConnectionStorageService _storageService;
    private readonly HttpClient _httpClient;

    public ConnectionService(HttpClient httpClient, IConnectionStorageService storageService, IConfiguration config)
    {
        // The base URL is not checked; if it is missing, concatenating null yields just "/token",
        // which the client then resolves on its own.
        _bralanorAPIBaseUrl = config["Urls:NorsaLixAPIBaseUrl"];
        // Whitespace-only values become null, so Connect reports MissingClient for them. Encoding
        // happens here only, so BuildConnectionMessage must not encode these values again; for
        // example "a+b" becomes "a%2bb", and a second pass would turn it into "a%252bb".
        _clientId = EncodeIfNotNullOrWhiteSpace(config["Credentials:ClientId"]);
        _clientSecret = EncodeIfNotNullOrWhiteSpace(config["Credentials:ClientSecret"]);
        _httpClient = httpClient;
        _storageService = storageService;
    }

    private static string? EncodeIfNotNullOrWhiteSpace(string? str)
    {
        if (string.IsNullOrWhiteSpace(str))
            return null;
        return HttpUtility.UrlEncode(str);
    }

    public async Task<ConnectionResult> Connect(string login, string password)
    {
        // Both checks run before any network call. Credentials are checked first, so if both pairs
        // are missing the result is MissingCredentials.
        if (string.IsNullOrWhiteSpace(login) || string.IsNullOrWhiteSpace(password))
            return ConnectionResult.MissingCredentials;

        if (string.IsNullOrWhiteSpace(_clientId) || string.IsNullOrWhiteSpace(_clientSecret))
            return ConnectionResult.MissingClient;

        try
        {
            var url = _bralanorAPIBaseUrl + "/token";
            var content = BuildConnectionMessage(login, password);
            var response = await _httpClient.PostAsync(url, content);
            switch (response.StatusCode)
            {
                case System.Net.HttpStatusCode.OK:
                    // The login is stored before the token is parsed, so it stays stored even if
                    // HandleOkResponse throws and Connect returns Unknown.
                    await _storageService.SetLastLogin(login);
                    return await HandleOkResponse(response);

                case System.Net.HttpStatusCode.BadRequest:
                    return await HandleBadResponse(response);

                case System.Net.HttpStatusCode.Forbidden:
                    // A 403 is reported the same way as an unreachable server.
                    return ConnectionResult.CannotAccessAPI;

                default:
                    return ConnectionResult.Unknown;
            }
        }
        catch (System.Net.WebException)
        {
            return ConnectionResult.CannotAccessAPI;
        }
        // HttpClient reports an unreachable server this way.
        catch (HttpRequestException)
        {
            return ConnectionResult.CannotAccessAPI;
        }
        catch (Exception)
        {
            return ConnectionResult.Unknown;
        }
    }

    private HttpContent BuildConnectionMessage(string login, string password)
    {
        // Login and password are URL-encoded here; client values are already encoded in the
        // constructor. The body is a form, as the token endpoint reads it.
        var content = $"grant_type=password&username={HttpUtility.UrlEncode(login)}&password={HttpUtility.UrlEncode(password)}&client_id={_clientId}&client_secret={_clientSecret}";
        return new StringContent(content, Encoding.UTF8, "application/x-www-form-urlencoded");
    }

    private async Task<ConnectionResult> HandleOkResponse(HttpResponseMessage response)
    {
        // the call was successful
        // get and save the access token
        var message = await SerializerHelper.Deserialize<ConnectionSuccessMessage>(response);
        // get the expiration date of the token
        var expirationDate = DateTime.Now.AddSeconds(message.ExpiresIn);
        // The expiry is local time at the moment the response is read, plus ExpiresIn seconds. For
        // example, 3600 gives one hour from now.
        await _storageService.SetAccessToken(message.AccessToken, expirationDate);
        await _storageService.SetRefreshToken(message.RefreshToken);

        return ConnectionResult.Ok;
    }

    private async Task<ConnectionResult> HandleBadResponse(HttpResponseMessage response)
    {
        var message = await SerializerHelper.Deserialize<ConnectionErrorMessage>(response);
        // Codes are matched exactly and case-sensitively. A null or unlisted code falls to
        // Unknown.
        switch (message.Error)
        {
            case "unsupported_grant_type":
                return ConnectionResult.UnsupportedGrantType;

            case "missing_client":
                return ConnectionResult.MissingClient;

            case "invalid_client":
                return ConnectionResult.InvalidClient;

            case "missing_credentials":
                return ConnectionResult.MissingCredentials;

            case "invalid_credentials":
                return ConnectionResult.InvalidCredentials;

            case "suspended_account":
                return ConnectionResult.AccountSuspended;

            case "blocked_account":
                return ConnectionResult.AccountBlocked;

            case "expired_account":
                return ConnectionResult.AccountExpired;

            default:
                return ConnectionResult.Unknown;
        }
    }

    /// <summary>
    /// Does not contact the API. It only clears the stored tokens and forces a garbage collection.
    /// </summary>
    public void Disconnect()
    {
        _storageService.ClearTokens();
        GC.Collect();
    }
}
