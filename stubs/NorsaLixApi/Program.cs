// Stand-in for the NorsaLix web API (not available here): an ASP.NET Core minimal API serving, from
// data held in memory and seeded from seed.json, every call the NorsaLix app makes.
using System.Text.Json;
using System.Text.Json.Nodes;
using NorsaLixApi;

var builder = WebApplication.CreateBuilder(args);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = JsonNamingPolicy.CamelCase);
var app = builder.Build();
var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
var tokens = new Tokens(app.Configuration);

// Every call but /token needs a valid access token.
app.Use(async (context, next) =>
{
    if (context.Request.Path != "/token")
    {
        if (!tokens.IsValid(context.Request.Headers.Authorization.ToString(), out var userId))
        {
            context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            return;
        }
        context.Items["userId"] = userId;
    }
    await next();
});

app.MapPost("/token", async (HttpRequest request) =>
{
    // As a standard token endpoint, it reads the grant from a form body only.
    if (!request.HasFormContentType)
        return Results.BadRequest(new { error = "invalid_request" });
    var form = Query.Parse(await new StreamReader(request.Body).ReadToEndAsync(), formEncoded: true);
    return tokens.Grant(form, store);
});

string UserId(HttpContext context) => (string)context.Items["userId"]!;

app.MapGet("/users/me", (HttpContext context) =>
{
    var user = store.Users.First(u => u.Id == UserId(context));
    return Results.Ok(new { user.Id, user.Name, user.CanUseMobileApp });
});

app.MapGet("/devices/{id}", (string id) => store.Devices.FirstOrDefault(d => d.Id == id) is { } device ? Results.Ok(device) : Results.NotFound());
app.MapPost("/devices", (Device device) =>
{
    lock (store) store.Devices.Add(device);
    return Results.Ok(device);
});

app.MapGet("/user-devices", (HttpRequest request) =>
{
    var query = Query.Parse(request.QueryString.Value);
    var userDevices = store.UserDevices.Where(ud => ud.UserId == query.First("userId"));
    if (query.First("deviceId") is { } deviceId)
        userDevices = userDevices.Where(ud => ud.DeviceId == deviceId);
    return Page.Of(userDevices, query);
});
app.MapPost("/user-devices", (UserDevice userDevice) =>
{
    lock (store)
    {
        userDevice.Id = store.NewId("ud");
        store.UserDevices.Add(userDevice);
    }
    return Results.Ok(userDevice);
});
app.MapPatch("/user-devices/{id}", async (string id, HttpRequest request) =>
{
    if (store.UserDevices.FirstOrDefault(ud => ud.Id == id) is not { } userDevice)
        return Results.NotFound();
    foreach (var (path, value) in await Patch.Read(request))
        if (path == "Enabled")
            userDevice.Enabled = value?.GetValue<bool>() ?? false;
    return Results.Ok(userDevice);
});

app.MapGet("/instruments", (HttpRequest request) =>
{
    var query = Query.Parse(request.QueryString.Value);
    return Page.Of(store.SelectInstruments(query), query);
});
app.MapGet("/instruments/value-counts", (HttpRequest request) =>
{
    var query = Query.Parse(request.QueryString.Value);
    var property = query.First("property") ?? "";
    if (!Store.FilterFields.TryGetValue(property, out var field))
        return Results.BadRequest(Errors.Body("validation_invalid_body", $"Unknown property '{property}'."));
    // Counted over the instruments that the search and the other properties' filters select.
    var counts = store.SelectInstruments(query, excludedParameter: property)
        .GroupBy(i => field(i) ?? "")
        .Select(g => new { Value = g.Key, Count = g.Count() })
        .Where(c => query.First("valueSearch") is not { } search || c.Value.Contains(search, StringComparison.OrdinalIgnoreCase))
        .OrderBy(c => c.Value);
    return Page.Of(counts, query);
});
app.MapGet("/instruments/{id}", (string id) => store.Instrument(id) is { } instrument ? Results.Ok(instrument) : Results.NotFound());
app.MapPatch("/instruments/{id}", async (string id, HttpRequest request) =>
{
    if (store.Instrument(id) is not { } instrument)
        return Results.NotFound();
    var operations = await Patch.Read(request);
    if (Validation.Instrument(operations) is { } error)
        return error;
    lock (store)
    {
        foreach (var (path, value) in operations)
            instrument[Json.Camel(path)] = value?.DeepClone();
        instrument["currentLocation"] = instrument["temporaryLocation"]?.GetValue<string>() is { Length: > 0 } temporary ? temporary : instrument["location"]?.DeepClone();
        if (operations.FirstOrDefault(o => o.Path == "UsageStatus").Value?.GetValue<string>() is { } usageStatus)
            instrument["usageStatusColor"] = store.UsageStatusColor(usageStatus);
    }
    return Results.Ok(instrument);
});

IResult Lookup(HttpRequest request, IEnumerable<JsonObject> items, params string[] restrictions)
{
    var query = Query.Parse(request.QueryString.Value);
    foreach (var name in restrictions)
        items = items.Where(i => i[name]?.GetValue<string>() == (query.First(name) ?? ""));
    if (query.First("search") is { Length: > 0 } search)
        items = items.Where(i => i["name"]!.GetValue<string>().Contains(search, StringComparison.OrdinalIgnoreCase));
    return Page.Of(items, query);
}

app.MapGet("/usage-statuses", (HttpRequest r) => Lookup(r, store.Lookup("usageStatuses")));
app.MapGet("/statuses", (HttpRequest r) => Lookup(r, store.Lookup("statuses")));
app.MapGet("/locations", (HttpRequest r) => Lookup(r, store.Lookup("locations"), "code"));
app.MapGet("/managers", (HttpRequest r) => Lookup(r, store.Lookup("managers"), "code"));
app.MapGet("/manufacturers", (HttpRequest r) => Lookup(r, store.Lookup("manufacturers")));
app.MapGet("/manufacturer-references", (HttpRequest r) => Lookup(r, store.Lookup("manufacturerReferences"), "designation", "type", "manufacturer"));
app.MapGet("/intervention-definitions", (HttpRequest r) => Lookup(r, store.Lookup("interventionDefinitions")));
app.MapGet("/assessments", (HttpRequest r) => Lookup(r, store.Lookup("assessments")));
app.MapGet("/intervention-providers", (HttpRequest r) => Lookup(r, store.Lookup("providers")));
app.MapGet("/intervention-workers", (HttpRequest r) => Lookup(r, store.Lookup("workers")));

app.MapGet("/instruments/{id}/periodicities", (string id, HttpRequest request) =>
    Page.Of(store.Periodicities.Where(p => p["instrumentId"]!.GetValue<string>() == id), Query.Parse(request.QueryString.Value)));

app.MapGet("/instruments/{id}/interventions", (string id, HttpRequest request) =>
    Page.Of(store.Interventions.Where(i => i.InstrumentId == id).Select(store.WithDocuments), Query.Parse(request.QueryString.Value)));
app.MapPost("/instruments/{id}/interventions", (string id, Intervention intervention) =>
{
    if (store.Instrument(id) is null)
        return Results.NotFound();
    if (Validation.Intervention(intervention, store.Interventions.Where(i => i.InstrumentId == id)) is { } error)
        return error;
    lock (store)
    {
        intervention.Id = store.NewId("v");
        intervention.InstrumentId = id;
        store.Interventions.Add(intervention);
    }
    return Results.Ok(store.WithDocuments(intervention));
});
app.MapPatch("/interventions/{id}", async (string id, HttpRequest request) =>
{
    if (store.Interventions.FirstOrDefault(i => i.Id == id) is not { } intervention)
        return Results.NotFound();
    var changed = intervention.Copy();
    foreach (var (path, value) in await Patch.Read(request))
        changed.Set(path, value);
    if (Validation.Intervention(changed, store.Interventions.Where(i => i.InstrumentId == intervention.InstrumentId && i.Id != id)) is { } error)
        return error;
    lock (store) store.Interventions[store.Interventions.IndexOf(intervention)] = changed;
    return Results.Ok(store.WithDocuments(changed));
});
app.MapDelete("/interventions/{id}", (string id) =>
{
    lock (store)
        return store.Interventions.RemoveAll(i => i.Id == id) > 0 ? Results.NoContent() : Results.NotFound();
});

app.MapGet("/instruments/{id}/documents", (string id, HttpRequest request) =>
    Page.Of(store.Documents.Where(d => d.InstrumentId == id), Query.Parse(request.QueryString.Value)));
app.MapPost("/instruments/{id}/documents", (string id, Document document) =>
{
    if (store.Instrument(id) is null)
        return Results.NotFound();
    if (string.IsNullOrWhiteSpace(document.Title))
        return Validation.Missing("Title");
    lock (store)
    {
        document.Id = store.NewId("d");
        document.InstrumentId = id;
        store.Documents.Add(document);
    }
    return Results.Ok(document);
});
app.MapPut("/documents/{id}/content", async (string id, HttpRequest request) =>
{
    if (store.Documents.FirstOrDefault(d => d.Id == id) is not { } document)
        return Results.NotFound();
    if (!request.HasFormContentType || (await request.ReadFormAsync()).Files.GetFile("file") is not { Length: > 0 } file)
        return Results.BadRequest(Errors.Body("validation_missing_property", "The file is missing.", "file"));
    using var content = new MemoryStream();
    await file.CopyToAsync(content);
    document.SetContent(content.ToArray(), file.ContentType);
    return Results.NoContent();
});
app.MapGet("/documents/{id}/content", (string id) =>
    store.Documents.FirstOrDefault(d => d.Id == id) is { Content: { } content } document ? Results.File(content, document.ContentType, document.FileName) : Results.NotFound());
app.MapGet("/documents/{id}/thumbnail", (string id) =>
    store.Documents.FirstOrDefault(d => d.Id == id) is { Thumbnail: { } thumbnail } ? Results.File(thumbnail, "image/png") : Results.NotFound());
app.MapPatch("/documents/{id}", async (string id, HttpRequest request) =>
{
    if (store.Documents.FirstOrDefault(d => d.Id == id) is not { } document)
        return Results.NotFound();
    foreach (var (path, value) in await Patch.Read(request))
        if (path == "Title")
        {
            if (value?.GetValue<string>() is not { Length: > 0 } title)
                return Validation.Missing("Title");
            document.Title = title;
        }
    return Results.Ok(document);
});
app.MapDelete("/documents/{id}", (string id) =>
{
    lock (store)
        return store.Documents.RemoveAll(d => d.Id == id) > 0 ? Results.NoContent() : Results.NotFound();
});

app.MapGet("/system-settings", () => Results.Ok(store.Settings));

app.Run();
