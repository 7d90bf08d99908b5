/*
 * Runs FhirDataService against an in-process FHIR server that is seeded once per test class with
 * Patients, Observations and a Binary. The tests check capability queries, paging, lookups by id
 * and by identifier, history, binary content, included resources, rows flagged for unknown
 * elements and client reuse. xUnit shares the fixture across the class. The constructor resets
 * application data and points ServerProvider.ActiveServer at the fixture's URL before each test,
 * because some tests replace the active server.
 */
using SolneNix.Common.Data;
using SolneNix.Fhir.Data;
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;
using Cyvoto.Client.Fhir.Data.Helpers;
using Xunit;

namespace Cyvoto.Tests;

/// <summary>
/// The stand-in FHIR server holding 25 Patients (pat-01 updated once, pat-05 with an element FHIR
/// does not know, pat-02..04 sharing an identifier), two Observations of pat-06 and a Binary.
/// </summary>
public class SeededFhirServer : FhirServerFixture
{
    public SeededFhirServer()
    {
        // Patients pat-01 to pat-25 are created, with the number padded to two digits, so i = 7
        // gives pat-07 and mrn-07. Numbers 2 to 4 all get the identifier "shared".
        for (var i = 1; i <= 25; i++)
        {
            var identifier = i is >= 2 and <= 4 ? "shared" : $"mrn-{i:00}";
            // Only pat-05 gets the unknown element, which UnknownElementFlagsTheRow reads.
            var extra = i == 5 ? ",\"shoeSize\":44" : "";
            Put("Patient", $"pat-{i:00}", $"{{\"resourceType\":\"Patient\",\"id\":\"pat-{i:00}\",\"identifier\":[{{\"system\":\"urn:mrn\",\"value\":\"{identifier}\"}}],\"name\":[{{\"family\":\"Family{i:00}\"}}]{extra}}}");
        }
        // Saving pat-01 a second time makes version 2 with a new name and no identifier, so its
        // history holds versions 2 and 1.
        Put("Patient", "pat-01", "{\"resourceType\":\"Patient\",\"id\":\"pat-01\",\"name\":[{\"family\":\"Renamed01\"}]}");
        for (var i = 1; i <= 2; i++)
        {
            // Both Observations refer to pat-06, which the _include test expects as the single
            // included Patient.
            Put("Observation", $"obs-{i}", $"{{\"resourceType\":\"Observation\",\"id\":\"obs-{i}\",\"status\":\"final\",\"code\":{{\"text\":\"Weight {i}\"}},\"subject\":{{\"reference\":\"Patient/pat-06\"}}}}");
        }
        Put("Binary", "bin-1", "{\"resourceType\":\"Binary\",\"id\":\"bin-1\",\"contentType\":\"text/plain\",\"data\":\"aGVsbG8gd29ybGQ=\"}");
    }
}

public class DataServiceTests : IClassFixture<SeededFhirServer>
{
    private readonly SeededFhirServer _server;
    /// <summary>
    /// As a field initialiser this runs for every test instance, so each test gets its own service
    /// and client provider.
    /// </summary>
    private readonly FhirDataService _service = new(new FhirClientProvider());

    public DataServiceTests(SeededFhirServer server)
    {
        TestAppData.Reset();
        _server = server;
        ServerProvider.ActiveServer = new FhirServer { ID = "s", Url = server.Url };
    }

    [Fact]
    public void CapabilityOfTheServerClosedPortAndNoAddress()
    {
        Assert.True(_service.QueryServerCapability(ServerProvider.ActiveServer).Active);

        // FreePort gives a port with nothing listening, so the capability query comes back
        // inactive with one message.
        ServerProvider.ActiveServer = new FhirServer { Url = $"http://127.0.0.1:{FhirServerFixture.FreePort()}" };
        var closed = _service.QueryServerCapability(ServerProvider.ActiveServer);
        Assert.False(closed.Active);
        Assert.Equal("Capability Statement could not be loaded", Assert.Single(closed.Messages).Message);

        // A server with an empty Url yields a single message of the Error type.
        var empty = _service.QueryServerCapability(new FhirServer { Url = "" });
        Assert.Equal("No server address", Assert.Single(empty.Messages).Message);
        Assert.Equal(AlertType.Error, empty.Messages[0].Type);
    }

    [Fact]
    public void PatientsComeInPagesOfTwenty()
    {
        // A null next URL asks for the first page. The service gets 20 entries, while the server
        // reports 25 in total.
        var first = _service.QueryResource(FhirObjectType.Patient, null);
        Assert.Equal(20, first.Entries.Count);
        Assert.Equal(25, first.TotalCount);
        Assert.NotNull(first.NextUrl);

        var second = _service.QueryResource(FhirObjectType.Patient, first.NextUrl);
        Assert.Equal(5, second.Entries.Count);
        Assert.Null(second.NextUrl);
        // On the last page there is no next link, and NextOffset is -1.
        Assert.Equal(-1, second.NextOffset);
        // Together the two pages hold 25 distinct ids, so no Patient is repeated or skipped
        // between them.
        Assert.Equal(25, first.Entries.Concat(second.Entries).Select(e => e.FhirId).Distinct().Count());
    }

    [Fact]
    public void LookupByIdAndByIdentifier()
    {
        var byId = _service.QueryResourceById(FhirObjectType.Patient, "pat-07");
        Assert.Contains("Family07", ((PatientDto)Assert.Single(byId.Resource.Entries)).Name);

        // The identifier is given as system|value. A single match produces no messages.
        var one = _service.QueryResourceByIdentifier(FhirObjectType.Patient, "urn:mrn|mrn-08");
        Assert.Equal("pat-08", Assert.Single(one.Resource.Entries).FhirId);
        Assert.Empty(one.Resource.Messages);

        // A bare value that matches three Patients still returns all of them, with one warning
        // stating the count.
        var three = _service.QueryResourceByIdentifier(FhirObjectType.Patient, "shared");
        Assert.Equal(3, three.Resource.Entries.Count);
        var warning = Assert.Single(three.Resource.Messages);
        Assert.Equal("3 Patients were found with this identifier", warning.Message);
        Assert.Equal(AlertType.Warning, warning.Type);
    }

    [Fact]
    public void HistoryHasBothVersions()
    {
        var history = _service.QueryResource($"{_server.Url}/Patient/pat-01/_history");
        // History is listed newest first, so version 2 comes before version 1.
        Assert.Equal(new[] { "2", "1" }, history.Resource.Entries.Select(e => e.BaseResource.Meta.VersionId));

        // Version 1 still holds the name from before the rename.
        var version = _service.QueryResourceHistory(FhirObjectType.Patient, $"{_server.Url}/Patient/pat-01/_history/1");
        Assert.Equal("1", version.Version);
        Assert.Contains("Family01", ((PatientDto)Assert.Single(version.Entries)).Name);
    }

    [Fact]
    public void BinaryBytesAreReturned()
    {
        Assert.Equal("hello world", System.Text.Encoding.UTF8.GetString(_service.QueryBinary("bin-1")));
    }

    [Fact]
    public void IncludedPatientsAreSeparated()
    {
        // _include=Observation:subject asks the server to add each Observation's subject. The
        // service keeps those included resources apart from the matches, in IncludedResources.
        var response = _service.QueryResource($"{_server.Url}/Observation?_include=Observation:subject");

        Assert.Equal(2, response.Resource.Entries.OfType<ObservationDto>().Count());
        var included = Assert.Single(response.IncludedResources);
        Assert.Equal("pat-06", Assert.Single(included.Entries.OfType<PatientDto>()).FhirId);
    }

    [Fact]
    public void UnknownElementFlagsTheRow()
    {
        var response = _service.QueryResourceById(FhirObjectType.Patient, "pat-05");

        var row = Assert.Single(response.Resource.Entries);
        // A resource read with an unknown element gets a warning icon and an Info message naming
        // the element.
        Assert.Equal("dx-icon-warning", row.Icon);
        var message = Assert.Single(row.Messages);
        Assert.Equal(AlertType.Info, message.Type);
        Assert.Contains("shoeSize", message.Message);
    }

    [Fact]
    public void QueriesWorkAfterTheClientIsDiscarded()
    {
        Assert.NotEmpty(_service.QueryResource(FhirObjectType.Patient, null).Entries);
        // After the client is discarded, the next query must obtain a new one instead of failing.
        _service.DiscardFhirClient();
        Assert.NotEmpty(_service.QueryResource(FhirObjectType.Patient, null).Entries);
    }

    [Fact]
    public void ClientIsKeptForItsServerAndDisposedWhenReplaced()
    {
        var provider = new FhirClientProvider();
        var first = provider.GetFhirClient();
        Assert.Same(first, provider.GetFhirClient());

        // Replacing the host with localhost gives a different URL for the same server id. The
        // provider must then build a new client and dispose of the old one, so a read through the
        // old client throws ObjectDisposedException or a subtype of it.
        ServerProvider.ActiveServer = new FhirServer { ID = "s", Url = _server.Url.Replace("127.0.0.1", "localhost") };
        Assert.NotSame(first, provider.GetFhirClient());
        Assert.ThrowsAny<ObjectDisposedException>(() => first.ReadAsync<Hl7.Fhir.Model.Patient>("Patient/pat-01").GetAwaiter().GetResult());
    }
}
