/*
 * Converts between HTTP bodies and objects with System.Text.Json, using one shared options
 * instance. It also builds multipart bodies for file uploads.
 */
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using SystemTextJsonPatch;

namespace NorsaLix.Helpers
{
    public static class SerializerHelper
    {
        /// <summary>
        /// Case-insensitive matching lets camelCase JSON fill PascalCase properties.
        /// </summary>
        private static readonly JsonSerializerOptions _options = new()
        {
            PropertyNameCaseInsensitive = true,
        };

        public static async Task<T?> Deserialize<T>(HttpResponseMessage message)
        {
            var result = await message.Content.ReadAsStringAsync();
            // Deserialize returns null when the body is the JSON literal null.
            return JsonSerializer.Deserialize<T>(result, _options);
        }

        public static HttpContent Serialize(object obj)
        {
            // A JSON Patch document is written as its bare array of operations rather than as the
            // document object.
            string result = obj is IJsonPatchDocument patchDocument ? JsonSerializer.Serialize(patchDocument.GetOperations(), _options) : JsonSerializer.Serialize(obj, _options);
            return new StringContent(result, Encoding.UTF8, "application/json");
        }

        public static HttpContent SerializeFile(Stream stream, string contentType, string fileName)
        {
            var content = new MultipartFormDataContent();
            // StreamContent reads the stream only when the request is sent, so the stream must
            // stay open until then.
            var fileContent = new StreamContent(stream);
            fileContent.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
            // The file part is always sent under the form field name "file".
            content.Add(fileContent, "file", fileName);
            return content;
        }
    }
}
