// Stand-in for the NorsaLix web API (not available here): its data, held in memory and seeded from
// seed.json, and the rules of its calls.
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace NorsaLixApi;

public record User(string Id, string Login, string Password, string Name, bool CanUseMobileApp, string Status);

public record Device(string Id, string Name, string Type);

public class UserDevice
{
    public string Id { get; set; } = "";
    public string UserId { get; set; } = "";
    public string DeviceId { get; set; } = "";
    public bool Enabled { get; set; }
}

public class Intervention
{
    public string Id { get; set; } = "";
    public string InstrumentId { get; set; } = "";
    public string? Name { get; set; }
    public DateTime InterventionDate { get; set; }
    public string? Assessment { get; set; }
    public string? Provider { get; set; }
    public string? Worker { get; set; }
    public string? Comment { get; set; }

    public Intervention Copy() => (Intervention)MemberwiseClone();

    public void Set(string path, JsonNode? value)
    {
        var text = value?.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : null;
        switch (path)
        {
            case nameof(Name): Name = text; break;
            case nameof(InterventionDate): InterventionDate = text is null ? default : DateTime.Parse(text, null, System.Globalization.DateTimeStyles.RoundtripKind); break;
            case nameof(Assessment): Assessment = text; break;
            case nameof(Provider): Provider = text; break;
            case nameof(Worker): Worker = text; break;
            case nameof(Comment): Comment = text; break;
        }
    }
}

public class Document
{
    public string Id { get; set; } = "";
    public string? InstrumentId { get; set; }
    public string? InterventionId { get; set; }
    public string Title { get; set; } = "";
    public string? Comment { get; set; }
    public string FileName { get; set; } = "";
    public string Link => $"/documents/{Id}/content";
    public bool HasThumbnail => Thumbnail is not null;
    [JsonIgnore] public byte[]? Content { get; set; }
    [JsonIgnore] public string ContentType { get; set; } = "application/octet-stream";
    [JsonIgnore] public byte[]? Thumbnail { get; set; }

    // A picture is its own thumbnail.
    public void SetContent(byte[] content, string? contentType)
    {
        Content = content;
        ContentType = contentType ?? ContentType;
        Thumbnail = ContentType.StartsWith("image/") ? content : null;
    }
}

public class Store
{
    public static readonly Dictionary<string, Func<JsonObject, string?>> FilterFields = new()
    {
        ["code"] = i => i["code"]?.GetValue<string>(),
        ["designation"] = i => i["designation"]?.GetValue<string>(),
        ["currentLocation"] = i => i["currentLocation"]?.GetValue<string>(),
        ["usageStatus"] = i => i["usageStatus"]?.GetValue<string>(),
    };

    private int _nextId;
    private JsonObject _lookups = new();
    public JsonObject Settings { get; private set; } = new();
    public List<User> Users { get; private set; } = new();
    public List<Device> Devices { get; private set; } = new();
    public List<UserDevice> UserDevices { get; private set; } = new();
    public List<JsonObject> Instruments { get; private set; } = new();
    public List<JsonObject> Periodicities { get; private set; } = new();
    public List<Intervention> Interventions { get; private set; } = new();
    public List<Document> Documents { get; private set; } = new();

    public static Store Load(string seedFile)
    {
        var options = new JsonSerializerOptions(JsonSerializerDefaults.Web);
        var seed = JsonNode.Parse(File.ReadAllText(seedFile))!.AsObject();
        T Read<T>(string name) => seed[name].Deserialize<T>(options)!;
        var store = new Store
        {
            Settings = seed["settings"]!.AsObject(),
            _lookups = seed["lookups"]!.AsObject(),
            Users = Read<List<User>>("users"),
            Devices = Read<List<Device>>("devices"),
            UserDevices = Read<List<UserDevice>>("userDevices"),
            Instruments = seed["instruments"]!.AsArray().Select(i => i!.AsObject()).ToList(),
            Periodicities = seed["periodicities"]!.AsArray().Select(p => p!.AsObject()).ToList(),
            Interventions = Read<List<Intervention>>("interventions"),
        };
        foreach (var instrument in store.Instruments)
            instrument["currentLocation"] = (instrument["temporaryLocation"] ?? instrument["location"])?.DeepClone();
        var files = Path.Combine(Path.GetDirectoryName(seedFile)!, "seed-files");
        foreach (var entry in seed["documents"]!.AsArray())
        {
            var document = entry.Deserialize<Document>(options)!;
            document.SetContent(File.ReadAllBytes(Path.Combine(files, entry!["file"]!.GetValue<string>())), entry["contentType"]!.GetValue<string>());
            document.Thumbnail = entry["thumbnail"] is { } thumbnail ? File.ReadAllBytes(Path.Combine(files, thumbnail.GetValue<string>())) : null;
            store.Documents.Add(document);
        }
        return store;
    }

    public string NewId(string prefix) => $"{prefix}-new-{Interlocked.Increment(ref _nextId)}";

    public JsonObject? Instrument(string id) => Instruments.FirstOrDefault(i => i["id"]!.GetValue<string>() == id);

    public string? UsageStatusColor(string usageStatus) =>
        Instruments.FirstOrDefault(i => i["usageStatus"]?.GetValue<string>() == usageStatus)?["usageStatusColor"]?.GetValue<string>() ?? "#000000";

    /// <summary>
    /// Lookup items: the strings of a plain list become {"name": …}.
    /// </summary>
    public IEnumerable<JsonObject> Lookup(string name) =>
        _lookups[name]!.AsArray().Select(i => i is JsonObject o ? o : new JsonObject { ["name"] = i!.GetValue<string>() });

    public object WithDocuments(Intervention i) => new
    {
        i.Id, i.Name, i.InterventionDate, i.Assessment, i.Provider, i.Worker, i.Comment,
        Documents = Documents.Where(d => d.InterventionId == i.Id).ToList(),
    };

    /// <summary>
    /// The instruments that the search and the filters select: a quoted search is an exact match
    /// on the code or the identification, else a part of the code, identification or designation;
    /// values of one filter are alternatives, and every filter must hold.
    /// </summary>
    public IEnumerable<JsonObject> SelectInstruments(Query query, string? excludedParameter = null)
    {
        IEnumerable<JsonObject> instruments = Instruments;
        if (query.First("search") is { Length: > 0 } search)
        {
            string Field(JsonObject i, string name) => i[name]?.GetValue<string>() ?? "";
            if (search.Length > 1 && search.StartsWith('"') && search.EndsWith('"'))
            {
                var exact = search[1..^1];
                instruments = instruments.Where(i => string.Equals(Field(i, "code"), exact, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Field(i, "identification"), exact, StringComparison.OrdinalIgnoreCase));
            }
            else
            {
                instruments = instruments.Where(i => new[] { "code", "identification", "designation", "fullDesignation" }
                    .Any(name => Field(i, name).Contains(search, StringComparison.OrdinalIgnoreCase)));
            }
        }
        foreach (var (parameter, field) in FilterFields)
        {
            var values = query.All(parameter);
            if (parameter != excludedParameter && values.Count > 0)
                instruments = instruments.Where(i => values.Contains(field(i) ?? ""));
        }
        return instruments;
    }
}

/// <summary>
/// A query string or form body, decoded by plain percent-decoding; "+" is a space only in a form.
/// </summary>
public class Query(ILookup<string, string> values)
{
    public static Query Parse(string? text, bool formEncoded = false) => new(
        (text ?? "").TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(pair => pair.Split('=', 2))
            .ToLookup(p => Decode(p[0], formEncoded), p => p.Length > 1 ? Decode(p[1], formEncoded) : ""));

    private static string Decode(string s, bool formEncoded) => Uri.UnescapeDataString(formEncoded ? s.Replace('+', ' ') : s);

    public string? First(string name) => values[name].FirstOrDefault();

    public List<string> All(string name) => values[name].ToList();
}

public static class Page
{
    public static IResult Of<T>(IEnumerable<T> items, Query query)
    {
        var pageNumber = int.TryParse(query.First("pageNumber"), out var n) && n > 0 ? n : 1;
        var pageSize = int.TryParse(query.First("pageSize"), out var s) && s > 0 ? s : 20;
        var all = items.ToList();
        return Results.Ok(new
        {
            Items = all.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList(),
            Paging = new { PageNumber = pageNumber, PageSize = pageSize, PageCount = (all.Count + pageSize - 1) / pageSize, TotalItemCount = all.Count },
        });
    }
}

public static class Patch
{
    /// <summary>
    /// The "replace" operations of a JSON-Patch body, as member names and values.
    /// </summary>
    public static async Task<List<(string Path, JsonNode? Value)>> Read(HttpRequest request)
    {
        var operations = (await JsonNode.ParseAsync(request.Body))!.AsArray();
        return operations.Where(o => o!["op"]?.GetValue<string>() == "replace")
            .Select(o => (o!["path"]!.GetValue<string>().TrimStart('/'), o["value"])).ToList();
    }
}

public static class Json
{
    public static string Camel(string name) => JsonNamingPolicy.CamelCase.ConvertName(name);
}

public static class Errors
{
    public static object Body(string code, string message, string? property = null, int? maxLength = null) =>
        new { Error = new { Code = code, Message = message, Data = new { Property = property, MaxLength = maxLength } } };
}

public static class Validation
{
    public const string ExistingIntervention = "An intervention with the same name and date already exists.";

    private static readonly Dictionary<string, int> InstrumentLengths = new()
    {
        ["UsageStatus"] = 50, ["Location"] = 100, ["TemporaryLocation"] = 100, ["Manager"] = 100, ["Status"] = 50,
        ["Manufacturer"] = 100, ["ManufacturerReference"] = 50, ["SerialNumber"] = 50, ["Comment"] = 250,
    };

    private static readonly string[] RequiredInstrumentFields = ["UsageStatus", "Location", "Manager", "Status"];

    public static IResult Missing(string property) =>
        Results.BadRequest(Errors.Body("validation_missing_property", $"{property} is required.", property));

    private static IResult TooLong(string property, int maxLength) =>
        Results.BadRequest(Errors.Body("validation_invalid_property_length", $"{property} is longer than {maxLength}.", property, maxLength));

    public static IResult? Instrument(List<(string Path, JsonNode? Value)> operations)
    {
        foreach (var (path, value) in operations)
        {
            if (!InstrumentLengths.TryGetValue(path, out var maxLength))
                return Results.BadRequest(Errors.Body("validation_invalid_body", $"{path} cannot be changed.", path));
            var text = value?.GetValueKind() == JsonValueKind.String ? value.GetValue<string>() : null;
            if (RequiredInstrumentFields.Contains(path) && string.IsNullOrWhiteSpace(text))
                return Missing(path);
            if (text?.Length > maxLength)
                return TooLong(path, maxLength);
        }
        return null;
    }

    public static IResult? Intervention(Intervention intervention, IEnumerable<Intervention> others)
    {
        if (string.IsNullOrWhiteSpace(intervention.Name))
            return Missing("Intervention");
        if (intervention.InterventionDate == default)
            return Missing("Date");
        if (intervention.Name.Length > 100)
            return TooLong("Intervention", 100);
        if (intervention.Comment?.Length > 500)
            return TooLong("Comment", 500);
        if (others.Any(o => o.Name == intervention.Name && o.InterventionDate.Date == intervention.InterventionDate.Date))
            return Results.BadRequest(Errors.Body("validation_invalid_body", ExistingIntervention));
        return null;
    }
}

/// <summary>
/// OAuth-style tokens: password and refresh grants for the configured client, access tokens that
/// expire after the configured time, and a new refresh token with each grant.
/// </summary>
public class Tokens(IConfiguration configuration)
{
    private readonly Dictionary<string, (string UserId, DateTime Expires)> _access = new();
    private readonly Dictionary<string, string> _refresh = new();

    private static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();

    private static IResult Refuse(string error) => Results.BadRequest(new { error });

    public bool IsValid(string authorization, out string userId)
    {
        userId = "";
        lock (_access)
        {
            if (!authorization.StartsWith("Bearer ") || !_access.TryGetValue(authorization["Bearer ".Length..], out var access) || access.Expires < DateTime.UtcNow)
                return false;
            userId = access.UserId;
            return true;
        }
    }

    public IResult Grant(Query form, Store store)
    {
        if (string.IsNullOrEmpty(form.First("client_id")) || string.IsNullOrEmpty(form.First("client_secret")))
            return Refuse("missing_client");
        if (form.First("client_id") != configuration["Api:ClientId"] || form.First("client_secret") != configuration["Api:ClientSecret"])
            return Refuse("invalid_client");

        string userId;
        switch (form.First("grant_type"))
        {
            case "password":
                if (string.IsNullOrEmpty(form.First("username")) || string.IsNullOrEmpty(form.First("password")))
                    return Refuse("missing_credentials");
                var user = store.Users.FirstOrDefault(u => u.Login == form.First("username"));
                if (user is null || user.Password != form.First("password"))
                    return Refuse("invalid_credentials");
                if (user.Status != "active")
                    return Refuse($"{user.Status}_account");
                userId = user.Id;
                break;
            case "refresh_token":
                lock (_access)
                {
                    if (!_refresh.Remove(form.First("refresh_token") ?? "", out userId!))
                        return Refuse("invalid_grant");
                }
                break;
            default:
                return Refuse("unsupported_grant_type");
        }

        var lifetime = configuration.GetValue("Api:AccessTokenLifetimeSeconds", 3600);
        var (accessToken, refreshToken) = (NewToken(), NewToken());
        lock (_access)
        {
            _access[accessToken] = (userId, DateTime.UtcNow.AddSeconds(lifetime));
            _refresh[refreshToken] = userId;
        }
        return Results.Json(new Dictionary<string, object>
        {
            ["access_token"] = accessToken, ["token_type"] = "Bearer", ["expires_in"] = lifetime, ["refresh_token"] = refreshToken,
        });
    }
}
