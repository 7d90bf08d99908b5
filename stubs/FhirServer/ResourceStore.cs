// Part of the stand-in FHIR R4 server written for this project's tests and tries (see Program.cs);
// not a real FHIR server. Keeps every version of every resource in memory.

using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace FhirServer;

/// <summary>
/// One stored version: the resource's JSON text as it was sent, with id and meta.versionId /
/// meta.lastUpdated set by the server. Sequence orders all saves server-wide.
/// </summary>
public record StoredVersion(string Type, string Id, int VersionId, DateTimeOffset LastUpdated, long Sequence,
    string Method, string Json)
{
    public bool Created => VersionId == 1;

    public string ETag => $"W/\"{VersionId}\"";
}

/// <summary>
/// Every version of every resource, keyed by "Type/id".
/// </summary>
public class ResourceStore
{
    /// <summary>How the server writes JSON: characters such as '+' or 'ü' as they are.</summary>
    public static readonly JsonSerializerOptions JsonOutput = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    private readonly Dictionary<string, List<StoredVersion>> _resources = new();
    private readonly object _lock = new();
    private long _sequence;

    /// <summary>
    /// Stores a new version (the first one when the id is new; a null id gets a new one) and
    /// returns it. The JSON keeps every element it was sent with.
    /// </summary>
    public StoredVersion Save(string type, string? id, JsonObject resource, string method)
    {
        lock (_lock)
        {
            id ??= Guid.NewGuid().ToString();
            var key = type + "/" + id;
            if (!_resources.TryGetValue(key, out var versions))
            {
                _resources[key] = versions = new List<StoredVersion>();
            }

            var versionId = versions.Count + 1;
            var lastUpdated = DateTimeOffset.FromUnixTimeMilliseconds(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            var meta = resource["meta"] as JsonObject ?? new JsonObject();
            resource.Remove("meta");
            meta.Remove("versionId");
            meta.Remove("lastUpdated");
            meta.Insert(0, "versionId", versionId.ToString());
            meta.Insert(1, "lastUpdated", lastUpdated.ToString("yyyy-MM-dd'T'HH:mm:ss.fffzzz"));

            // resourceType, id and meta first, then the rest as sent.
            resource.Remove("resourceType");
            resource.Remove("id");
            resource.Insert(0, "resourceType", type);
            resource.Insert(1, "id", id);
            resource.Insert(2, "meta", meta);

            var version = new StoredVersion(type, id, versionId, lastUpdated, ++_sequence, method,
                resource.ToJsonString(JsonOutput));
            versions.Add(version);
            return version;
        }
    }

    /// <summary>All versions of one resource, oldest first; null when it is unknown.</summary>
    public List<StoredVersion>? Versions(string type, string id)
    {
        lock (_lock)
        {
            return _resources.TryGetValue(type + "/" + id, out var versions) ? versions.ToList() : null;
        }
    }

    /// <summary>The current version of each resource of a type.</summary>
    public List<StoredVersion> Current(string type)
    {
        lock (_lock)
        {
            return _resources.Values.Where(v => v[0].Type == type).Select(v => v[^1]).ToList();
        }
    }

    /// <summary>Every version of every resource of a type.</summary>
    public List<StoredVersion> AllVersions(string type)
    {
        lock (_lock)
        {
            return _resources.Values.Where(v => v[0].Type == type).SelectMany(v => v).ToList();
        }
    }
}
