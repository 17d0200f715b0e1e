/*
 * JSON shapes of the two replies to a connection request: an error with one message, or a success
 * carrying access and refresh tokens, their type and lifetime, under snake_case names.
 */
using System.Text.Json.Serialization;

namespace NorsaLix.Dtos.Connection
{
    public class ConnectionErrorMessage
    {
        [JsonPropertyName("error")]
        public string Error { get; set; }
    }

    public class ConnectionSuccessMessage
    {
        [JsonPropertyName("access_token")]
        public string AccessToken { get; set; }

        [JsonPropertyName("token_type")]
        public string TokenType { get; set; }

        [JsonPropertyName("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonPropertyName("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
