// A stand-in FHIR R4 server, written for this project's tests and tries: not a real FHIR server.
// It keeps resources in memory (lost when it stops) and does what the project's FHIR client calls
// on a server: GET /metadata; create (POST /{type}) and create-or-update (PUT /{type}/{id}) keeping
// every version; read, vread and history; search (GET /{type}) with _id, identifier, _count,
// _offset, _sort=(-)_lastUpdated, _total, _summary=true/count and _include, paged by next/previous links; OperationOutcome on
// errors. JSON only. Resources are stored as the JSON text that was sent, so elements the FHIR
// model does not know go back to the client untouched. Authentication is off unless --auth is
// given (see AuthGate).
//
//   dotnet run --project stubs/FhirServer -- --urls http://127.0.0.1:5080 [--auth oauth2 --client-id X --client-secret Y ...]

using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using FhirServer;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using IssueType = Hl7.Fhir.Model.OperationOutcome.IssueType;

// The handlers below share one in-memory ResourceStore, the FHIR JSON options and the set of R4
// resource types, and send FHIR replies through Fhir as application/fhir+json. A full FHIR R4
// server offers more than this: there is no delete, patch, batch or transaction, and a POST to the
// base URL gets the fallback's 405. Conditional headers such as If-Match and If-None-Exist are
// never read.
var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();

// The authentication settings come from the command line only, not from the environment.
var auth = new AuthGate(new ConfigurationBuilder().AddCommandLine(args).Build());
var store = new ResourceStore();
var fhirJson = new JsonSerializerOptions().ForFhir(ModelInfo.ModelInspector);
var resourceTypes = ModelInfo.SupportedResources.ToHashSet();
var started = DateTimeOffset.UtcNow;

app.UseExceptionHandler(error => error.Run(context =>
    Outcome(500, IssueType.Exception, "The server failed to handle the request.").ExecuteAsync(context)));

app.Use(async (context, next) =>
{
    if (context.Request.Path.StartsWithSegments("/token"))
    {
        await next();
        return;
    }

    if (context.Request.Query["_format"] is { Count: > 0 } format && !format.ToString().Contains("json"))
    {
        await Outcome(415, IssueType.NotSupported, "Only JSON is served here.").ExecuteAsync(context);
        return;
    }

    if (await auth.Check(context.Request) is { } refused)
    {
        if (refused.Status == 401)
        {
            context.Response.Headers.WWWAuthenticate = "Bearer";
        }

        await Outcome(refused.Status, IssueType.Security, refused.Reason).ExecuteAsync(context);
        return;
    }

    await next();
});

app.MapPost("/token", (HttpRequest request) => auth.IssueToken(request));
app.MapGet("/token/count", () => Results.Json(auth.TokenCalls));

app.MapGet("/metadata", (HttpRequest request) => Fhir(ToNode(new CapabilityStatement
{
    Status = PublicationStatus.Active,
    Date = started.ToString("yyyy-MM-dd'T'HH:mm:sszzz"),
    Kind = CapabilityStatementKind.Instance,
    Software = new CapabilityStatement.SoftwareComponent { Name = "Stand-in FHIR server for tests" },
    Implementation = new CapabilityStatement.ImplementationComponent
        { Description = "In-memory stand-in FHIR R4 server", Url = BaseUrl(request) },
    FhirVersion = FHIRVersion.N4_0_1,
    Format = new[] { "application/fhir+json", "json" },
    Rest =
    {
        new CapabilityStatement.RestComponent
        {
            Mode = CapabilityStatement.RestfulCapabilityMode.Server,
            Resource = resourceTypes.Order().Select(type => new CapabilityStatement.ResourceComponent
            {
                Type = type,
                Versioning = CapabilityStatement.ResourceVersionPolicy.Versioned,
                ReadHistory = true,
                UpdateCreate = true,
                Interaction = Enum.GetValues<CapabilityStatement.TypeRestfulInteraction>()
                    .Where(code => code is not (CapabilityStatement.TypeRestfulInteraction.Patch or CapabilityStatement.TypeRestfulInteraction.Delete))
                    .Select(code => new CapabilityStatement.ResourceInteractionComponent { Code = code }).ToList(),
                SearchParam =
                {
                    new CapabilityStatement.SearchParamComponent { Name = "_id", Type = SearchParamType.Token },
                    new CapabilityStatement.SearchParamComponent { Name = "identifier", Type = SearchParamType.Token }
                }
            }).ToList()
        }
    }
})));

app.MapPost("/{type}", async (HttpRequest request, HttpResponse response, string type) =>
{
    var (resource, error) = await ReadResource(request, type, null);
    return error ?? Saved(request, response, store.Save(type, null, resource!, "POST"));
});

app.MapPut("/{type}/{id}", async (HttpRequest request, HttpResponse response, string type, string id) =>
{
    var (resource, error) = await ReadResource(request, type, id);
    return error ?? Saved(request, response, store.Save(type, id, resource!, "PUT"));
});

app.MapGet("/{type}/{id}", (HttpRequest request, HttpResponse response, string type, string id) =>
    Versions(type, id, out var versions) ?? Resource(request, response, versions![^1]));

app.MapGet("/{type}/{id}/_history/{versionId}", (HttpRequest request, HttpResponse response, string type, string id, string versionId) =>
    Versions(type, id, out var versions)
    ?? (versions!.FirstOrDefault(v => v.VersionId.ToString() == versionId) is { } version
        ? Resource(request, response, version)
        : Outcome(404, IssueType.NotFound, $"{type}/{id} has no version {versionId}.")));

app.MapGet("/{type}/{id}/_history", (HttpRequest request, string type, string id) =>
    Versions(type, id, out var versions) ?? History(request, versions!));

app.MapGet("/{type}/_history", (HttpRequest request, string type) =>
    resourceTypes.Contains(type) ? History(request, store.AllVersions(type)) : UnknownType(type));

app.MapGet("/{type}", (HttpRequest request, string type) => resourceTypes.Contains(type) ? Search(request, type) : UnknownType(type));

app.MapFallback((HttpRequest request) => request.Method == "GET"
    ? Outcome(404, IssueType.NotFound, $"Nothing is served at {request.Path}.")
    : Outcome(405, IssueType.NotSupported, $"{request.Method} {request.Path} is not supported."));

app.Run();

// A searchset Bundle: the matches of the page (search mode match), the resources their _include
// references point at (include), and an OperationOutcome (outcome) naming parameters that were ignored.
IResult Search(HttpRequest request, string type)
{
    IEnumerable<(StoredVersion Version, JsonObject Json)> hits = store.Current(type).Select(v => (v, Parse(v.Json)));
    var used = new List<KeyValuePair<string, string?>>();
    var ignored = new List<string>();
    var includes = new List<string[]>();
    int count = 20, offset = 0;
    var total = true;
    var summary = "false";
    var newestFirst = false;
    foreach (var (name, values) in request.Query)
    {
        foreach (var value in values.Select(v => v ?? ""))
        {
            switch (name)
            {
                case "_id":
                    var ids = value.Split(',');
                    hits = hits.Where(hit => ids.Contains(hit.Version.Id));
                    break;
                case "identifier":
                    var tokens = value.Split(',');
                    hits = hits.Where(hit => tokens.Any(token => HasIdentifier(hit.Json, token)));
                    break;
                case "_count" when int.TryParse(value, out count) && count >= 0:
                case "_offset" when int.TryParse(value, out offset) && offset >= 0:
                case "_format":
                    break;
                case "_count" or "_offset":
                    return Outcome(400, IssueType.Invalid, $"{name}={value} is not a number of 0 or more.");
                case "_total":
                    // FHIR defines _total as none, estimate or accurate. Here any other value,
                    // even a misspelt one, keeps the total and is not reported among the ignored
                    // parameters.
                    total = value != "none";
                    break;
                case "_summary" when value is "true" or "false" or "count":
                    summary = value;
                    break;
                case "_summary":
                    return Outcome(400, IssueType.Invalid, $"_summary={value} is not supported.");
                case "_sort" when value is "_lastUpdated" or "-_lastUpdated":
                    newestFirst = value[0] == '-';
                    break;
                case "_include" when value.Split(':') is { Length: 2 or 3 } include && include[0] == type:
                    includes.Add(include);
                    break;
                default:
                    ignored.Add($"{name}={value}");
                    continue;
            }

            used.Add(new(name, value));
        }
    }

    var all = (newestFirst ? hits.OrderByDescending(hit => hit.Version.Sequence) : hits.OrderBy(hit => hit.Version.Sequence)).ToList();
    var page = summary == "count" ? [] : all.Skip(offset).Take(count).ToList();
    var entries = page.Select(hit => Entry(request, hit.Version, Summarize(hit.Version, hit.Json, summary), Bundle.SearchEntryMode.Match)).ToList();

    // _include=Type:param[:Target]: the references found in elements named like the parameter.
    var seen = page.Select(hit => hit.Version.Type + "/" + hit.Version.Id).ToHashSet();
    foreach (var include in includes)
    {
        // A real FHIR server follows the search parameter's defined expression. This turns the
        // parameter name into an element name instead (general-practitioner becomes
        // generalPractitioner) and looks for references only there. So Observation:patient, whose
        // defined expression reads subject, includes nothing here.
        var element = Regex.Replace(include[1], "-([a-z])", m => m.Groups[1].Value.ToUpperInvariant());
        foreach (var reference in page.SelectMany(hit => References(hit.Json, element)))
        {
            var parts = reference.Split("/_history/")[0].Split('/');
            if (parts.Length < 2 || (include.Length == 3 && parts[^2] != include[2]) || !seen.Add(parts[^2] + "/" + parts[^1]))
            {
                continue;
            }

            if (store.Versions(parts[^2], parts[^1]) is { } versions)
            {
                entries.Add(Entry(request, versions[^1], Summarize(versions[^1], Parse(versions[^1].Json), summary), Bundle.SearchEntryMode.Include));
            }
        }
    }

    if (ignored.Count > 0)
    {
        var outcome = Issue(OperationOutcome.IssueSeverity.Warning, IssueType.NotSupported,
            "These search parameters are not supported and were ignored: " + string.Join(", ", ignored));
        outcome.Id = Guid.NewGuid().ToString();
        entries.Add((new Bundle.EntryComponent
        {
            FullUrl = "urn:uuid:" + outcome.Id,
            Search = new Bundle.SearchComponent { Mode = Bundle.SearchEntryMode.Outcome }
        }, ToNode(outcome)));
    }

    return Fhir(MakeBundle(request, Bundle.BundleType.Searchset, total ? all.Count : null, used, offset, summary == "count" ? 0 : count, all.Count, entries));
}

// A history Bundle, newest version first, paged by _count/_offset like a search.
IResult History(HttpRequest request, List<StoredVersion> versions)
{
    // Only _count and _offset are read. FHIR also defines _since, _at and _list for history, and
    // these are dropped silently, without the warning entry that a search adds for parameters it
    // does not support.
    int count = int.TryParse(request.Query["_count"], out var c) && c >= 0 ? c : 20;
    int offset = int.TryParse(request.Query["_offset"], out var o) && o >= 0 ? o : 0;
    var used = request.Query.Where(q => q.Key is "_count" or "_offset" or "_format")
        .SelectMany(q => q.Value.Select(v => new KeyValuePair<string, string?>(q.Key, v))).ToList();
    var entries = versions.OrderByDescending(v => v.Sequence).Skip(offset).Take(count).Select(v =>
    {
        var entry = Entry(request, v, Parse(v.Json), null);
        entry.Entry.Request = new Bundle.RequestComponent
        {
            Method = v.Method == "POST" ? Bundle.HTTPVerb.POST : Bundle.HTTPVerb.PUT,
            Url = v.Method == "POST" ? v.Type : $"{v.Type}/{v.Id}"
        };
        entry.Entry.Response = new Bundle.ResponseComponent
            { Status = v.Created ? "201 Created" : "200 OK", Etag = v.ETag, LastModified = v.LastUpdated };
        return entry;
    }).ToList();
    return Fhir(MakeBundle(request, Bundle.BundleType.History, versions.Count, used, offset, count, versions.Count, entries));
}

// Bundle.link self (the parameters used), next and previous (the same with another _offset).
JsonObject MakeBundle(HttpRequest request, Bundle.BundleType type, int? total, List<KeyValuePair<string, string?>> used,
    int offset, int count, int available, List<(Bundle.EntryComponent Entry, JsonObject Resource)> entries)
{
    string Link(int? pageOffset) => BaseUrl(request) + request.Path + QueryString.Create(pageOffset == null
        ? used
        : used.Where(p => p.Key != "_offset").Append(new("_offset", pageOffset.ToString())));

    var bundle = new Bundle
    {
        Id = Guid.NewGuid().ToString(),
        Meta = new Meta { LastUpdated = DateTimeOffset.UtcNow },
        Type = type,
        Total = total,
        Link = { new Bundle.LinkComponent { Relation = "self", Url = Link(null) } },
        Entry = entries.Select(e => e.Entry).ToList()
    };
    if (count > 0 && offset + count < available)
    {
        bundle.Link.Add(new Bundle.LinkComponent { Relation = "next", Url = Link(offset + count) });
    }

    if (offset > 0)
    {
        bundle.Link.Add(new Bundle.LinkComponent { Relation = "previous", Url = Link(Math.Max(0, offset - count)) });
    }

    // The resources go in as stored JSON, after each entry's fullUrl.
    var node = ToNode(bundle);
    for (var i = 0; i < entries.Count; i++)
    {
        node["entry"]![i]!.AsObject().Insert(1, "resource", entries[i].Resource);
    }

    return node;
}

(Bundle.EntryComponent Entry, JsonObject Resource) Entry(HttpRequest request, StoredVersion version, JsonObject resource, Bundle.SearchEntryMode? mode) =>
    (new Bundle.EntryComponent
    {
        FullUrl = $"{BaseUrl(request)}/{version.Type}/{version.Id}",
        Search = mode == null ? null : new Bundle.SearchComponent { Mode = mode }
    }, resource);

// _summary=true: the resource through the FHIR serializer's summary filter (which tags it SUBSETTED).
JsonObject Summarize(StoredVersion version, JsonObject json, string summary) => summary != "true" ? json
    : Parse(new BaseFhirJsonSerializer(ModelInfo.ModelInspector).SerializeToString(ParseResource(version.Json)!, false, SerializationFilter.ForSummary));

// A read or vread: the stored JSON, or for a Binary asked for without a FHIR Accept its raw bytes.
IResult Resource(HttpRequest request, HttpResponse response, StoredVersion version)
{
    response.Headers.ETag = version.ETag;
    response.Headers.LastModified = version.LastUpdated.ToString("R");
    var json = Parse(version.Json);
    if (version.Type == "Binary" && !request.Query.ContainsKey("_format") && !request.Headers.Accept.ToString().Contains("json"))
    {
        return Results.Bytes(Convert.FromBase64String(Text(json["data"]) ?? ""), Text(json["contentType"]) ?? "application/octet-stream");
    }

    return Fhir(Summarize(version, json, request.Query["_summary"].ToString()));
}

IResult Saved(HttpRequest request, HttpResponse response, StoredVersion version)
{
    response.Headers.ETag = version.ETag;
    response.Headers.LastModified = version.LastUpdated.ToString("R");
    response.Headers.Location = $"{BaseUrl(request)}/{version.Type}/{version.Id}/_history/{version.VersionId}";
    return Fhir(Parse(version.Json), version.Created ? 201 : 200);
}

// The body of a create or update: a JSON object of the route's resource type that the FHIR
// parser can read, leniently (unknown elements and codes are kept, not refused).
async Task<(JsonObject? Resource, IResult? Error)> ReadResource(HttpRequest request, string type, string? id)
{
    if (!resourceTypes.Contains(type))
    {
        return (null, UnknownType(type));
    }

    if (request.ContentType?.Contains("json") != true)
    {
        return (null, Outcome(415, IssueType.NotSupported, "Send the resource as application/fhir+json."));
    }

    var text = await new StreamReader(request.Body).ReadToEndAsync();
    JsonObject? json;
    try
    {
        json = JsonNode.Parse(text) as JsonObject;
    }
    catch (JsonException ex)
    {
        return (null, Outcome(400, IssueType.Structure, "The body is not JSON: " + ex.Message));
    }

    if (json == null || Text(json["resourceType"]) != type)
    {
        return (null, Outcome(400, IssueType.Invalid, $"The body is not a {type} resource."));
    }

    if (id != null && (!Regex.IsMatch(id, "^[A-Za-z0-9.-]{1,64}$") || (json["id"] != null && Text(json["id"]) != id)))
    {
        return (null, Outcome(400, IssueType.Invalid, $"The id in the body must be the id in the URL ({id}), a valid FHIR id."));
    }

    if (ParseResource(text) == null)
    {
        return (null, Outcome(400, IssueType.Structure, $"The body could not be read as a {type}."));
    }

    return (json, null);
}

Resource? ParseResource(string json)
{
    try
    {
        return JsonSerializer.Deserialize<Resource>(json, fhirJson);
    }
    catch (DeserializationFailedException ex)
    {
        return ex.PartialResult as Resource;
    }
}

IResult? Versions(string type, string id, out List<StoredVersion>? versions)
{
    versions = resourceTypes.Contains(type) ? store.Versions(type, id) : null;
    return !resourceTypes.Contains(type) ? UnknownType(type)
        : versions == null ? Outcome(404, IssueType.NotFound, $"{type}/{id} is not known.")
        : null;
}

IResult UnknownType(string type) => Outcome(400, IssueType.NotSupported, $"'{type}' is not a FHIR R4 resource type.");

IResult Outcome(int status, IssueType code, string text) =>
    Fhir(ToNode(Issue(status >= 400 ? OperationOutcome.IssueSeverity.Error : OperationOutcome.IssueSeverity.Information, code, text)), status);

JsonObject ToNode(Base poco) => JsonSerializer.SerializeToNode(poco, poco.GetType(), fhirJson)!.AsObject();

static OperationOutcome Issue(OperationOutcome.IssueSeverity severity, IssueType code, string text) =>
    new() { Issue = { new OperationOutcome.IssueComponent { Severity = severity, Code = code, Diagnostics = text } } };

static IResult Fhir(JsonObject body, int status = 200) =>
    Results.Text(body.ToJsonString(ResourceStore.JsonOutput), "application/fhir+json; charset=utf-8", Encoding.UTF8, status);

static JsonObject Parse(string json) => JsonNode.Parse(json)!.AsObject();

static string? Text(JsonNode? node) => node is JsonValue value && value.TryGetValue<string>(out var text) ? text : null;

// The address the client called; a Host header without a port (AWS signers send one) gets the
// port the request came in on.
static string BaseUrl(HttpRequest request) =>
    $"{request.Scheme}://{(request.Host.Port == null ? new HostString(request.Host.Host, request.HttpContext.Connection.LocalPort) : request.Host)}{request.PathBase}";

// identifier=[system]|value, |value (no system), system| (any value) or value (any system).
static bool HasIdentifier(JsonObject resource, string token)
{
    var identifiers = resource["identifier"] switch { JsonArray array => array.ToList(), { } one => [one], _ => [] };
    var bar = token.IndexOf('|');
    return identifiers.OfType<JsonObject>().Any(identifier =>
    {
        string? system = Text(identifier["system"]), value = Text(identifier["value"]);
        return bar < 0
            ? value == token
            : (bar == 0 ? system == null : system == token[..bar]) && (bar == token.Length - 1 ? bar > 0 : value == token[(bar + 1)..]);
    });
}

// Every reference (Reference.reference) held in elements with the given name, at any depth.
static IEnumerable<string> References(JsonNode? node, string element) => node switch
{
    JsonObject obj => obj.SelectMany(p => p.Key == element
        ? (p.Value is JsonArray array ? array.ToList() : [p.Value]).OfType<JsonObject>()
            .Select(r => Text(r["reference"])).OfType<string>()
        : References(p.Value, element)),
    JsonArray array => array.SelectMany(item => References(item, element)),
    _ => []
};
