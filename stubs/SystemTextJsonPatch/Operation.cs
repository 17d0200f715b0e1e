// Stand-in for the SystemTextJsonPatch package (not served here): one JSON-Patch operation, written
// as op, path, from and value.
using System.Text.Json.Serialization;

namespace SystemTextJsonPatch.Operations
{
    public class Operation
    {
        public Operation(string op, string path, string? from, object? value)
        {
            Op = op;
            Path = path;
            From = from;
            Value = value;
        }

        [JsonPropertyName("value")]
        public object? Value { get; set; }

        [JsonPropertyName("path")]
        public string Path { get; set; }

        [JsonPropertyName("op")]
        public string Op { get; set; }

        [JsonPropertyName("from")]
        public string? From { get; set; }
    }

    public class Operation<TModel> : Operation where TModel : class
    {
        public Operation(string op, string path, string? from, object? value) : base(op, path, from, value)
        {
        }
    }
}
