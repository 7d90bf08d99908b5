/*
 * Exercises the client's data layer without the web front end: mapping bundle entries to grid
 * rows, deserialising JSON that holds an unknown element, the encrypted servers file, the
 * saved-queries file, query-string helpers, migration of the old servers file and request signing.
 * The constructor resets the application data folder, so files written by one test are not seen by
 * another. Tests that need an active server set ServerProvider.ActiveServer themselves. The
 * signing test sends its request to port 1 on the loopback and turns the connection failure into a
 * response, so it can still read what was signed.
 */
using System.Net.Http;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using SolneNix.Common.Constants;
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.FhirDataObjects;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Data.Serializers;
using SolneNix.Fhir.Dto;
using Cyvoto.Client.Common.Exceptions;
using Cyvoto.Client.Fhir.Data.Access;
using Cyvoto.Client.Fhir.Data.Helpers;
using Xunit;

namespace Cyvoto.Tests;

public class DataLayerTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so this reset runs before each one.
    /// </summary>
    public DataLayerTests() => TestAppData.Reset();

    [Fact]
    public void BundleEntriesMapToGridRows()
    {
        ServerProvider.ActiveServer = new FhirServer { Url = "http://127.0.0.1:1/fhir" };
        // The fixed UTC time lets the mapped LastUpdated be compared exactly with its DateTime.
        var updated = new DateTimeOffset(2024, 5, 6, 7, 8, 9, TimeSpan.Zero);
        var bundle = new Bundle { Type = Bundle.BundleType.Searchset };
        // Two Patients, one Observation and one Encounter. Only p1 has Meta, so only its
        // LastUpdated is checked.
        bundle.AddResourceEntry(new Patient { Id = "p1", Meta = new Meta { LastUpdated = updated }, Name = { new HumanName { Family = "Curie", Given = new[] { "Marie" } } } }, "urn:p1");
        bundle.AddResourceEntry(new Patient { Id = "p2", Name = { new HumanName { Family = "Bohr" } } }, "urn:p2");
        bundle.AddResourceEntry(new Observation { Id = "o1", Status = ObservationStatus.Final, Code = new CodeableConcept("http://loinc.org", "8867-4", "Heart rate"), Subject = new ResourceReference("Patient/p1") }, "urn:o1");
        bundle.AddResourceEntry(new Encounter { Id = "e1", Status = Encounter.EncounterStatus.Finished, Subject = new ResourceReference("Patient/p2") }, "urn:e1");

        var rows = new List<BaseDto>();
        // Entries are grouped by type name, and each name is parsed into FhirObjectType, so the
        // names must match the enum's members. Each group gets its own data object from the
        // factory, which takes every resource through AddResource and then maps them all at once.
        foreach (var group in bundle.Entry.GroupBy(e => e.Resource.TypeName))
        {
            var data = FhirDataFactory.GetFhirDataObject(Enum.Parse<FhirObjectType>(group.Key));
            foreach (var entry in group) Assert.True(data.AddResource(entry.Resource));
            rows.AddRange(data.MapToDto());
        }

        // Patients keep bundle order, so patients[0] is p1, the one with the family name and the
        // update time.
        var patients = rows.OfType<PatientDto>().ToList();
        Assert.Equal(new[] { "p1", "p2" }, patients.Select(p => p.FhirId));
        Assert.Contains("Curie", patients[0].Name);
        Assert.Equal(updated.DateTime, patients[0].LastUpdated);
        var observation = Assert.Single(rows.OfType<ObservationDto>());
        Assert.Contains("Heart rate", observation.Code);
        // The subject string is expected to hold the referenced id in single quotes, e.g. 'p1' for
        // Patient/p1.
        Assert.Contains("'p1'", observation.SubjectStr);
        var encounter = Assert.Single(rows.OfType<EncounterDto>());
        Assert.Equal(FhirObjectType.Encounter, encounter.FhirObjectType);
        Assert.Contains("'p2'", encounter.SubjectStr);
    }

    [Fact]
    public void SerializerKeepsResourceWithUnknownElementAndRecordsIt()
    {
        // Two Patient entries; only the second, at index 1, carries an element FHIR R4 does not
        // define.
        var json = "{\"resourceType\":\"Bundle\",\"type\":\"searchset\",\"entry\":[" +
                   "{\"resource\":{\"resourceType\":\"Patient\",\"id\":\"a\"}}," +
                   "{\"resource\":{\"resourceType\":\"Patient\",\"id\":\"b\",\"shoeSize\":44}}]}";
        var serializer = new FhirSerializer();

        // Deserialising does not fail on the unknown element: the resource is kept, and Errors
        // lists the entry index and the element name.
        var bundle = Assert.IsType<Bundle>(serializer.DeserializeFromJson(json));

        Assert.Equal("b", bundle.Entry[1].Resource.Id);
        var error = Assert.Single(serializer.Errors);
        Assert.Equal(1, error.Index);
        Assert.Equal("shoeSize", error.Element);

        // A second call on the same serializer must clear Errors, so the list reflects only the
        // latest input.
        serializer.DeserializeFromJson("{\"resourceType\":\"Patient\",\"id\":\"c\"}");
        Assert.Empty(serializer.Errors);
    }

    [Fact]
    public void ServersRoundTripThroughEncryptedFile()
    {
        // The first server has a category and a header, and the second has OAuth2 settings and no
        // name. Together they cover the lists and nested objects the file must keep.
        var category = new FhirServerCategory { Id = Guid.NewGuid(), Name = "Labs" };
        var first = new FhirServer { ID = "1", Name = "One", Url = "http://127.0.0.1:1/fhir", Categories = { category }, Headers = { ["X-Api"] = "k1" } };
        var second = new FhirServer
        {
            ID = "2", Url = "http://127.0.0.1:2/fhir", AuthenticationType = AuthenticationType.Oauth2BearerToken,
            Oauth2Params = new Oauth2Params { TokenEndpoint = "http://127.0.0.1:2/token", ClientId = "cid", ClientSecret = "sec", GrantType = "client_credentials", CustomParams = { ["scope"] = "user/*.read" } }
        };

        ServerHelper.WriteFhirServersConnectionDetails(new List<FhirServer> { first, second });
        var loaded = ServerHelper.LoadFhirServers();

        // The nameless server is expected to come back with its Url as its Name.
        Assert.Equal(new[] { "One", "http://127.0.0.1:2/fhir" }, loaded.Select(s => s.Name));
        Assert.Equal("k1", loaded[0].HeaderItem(0, HeaderType.Value));
        Assert.Equal("Labs", loaded[0].Categories.Single().Name);
        Assert.Equal(AuthenticationType.Oauth2BearerToken, loaded[1].AuthenticationType);
        Assert.Equal("scope", loaded[1].OauthCustomItem(0, HeaderType.Key));
        Assert.Equal("sec", loaded[1].Oauth2Params.ClientSecret);
        // The file on disk holds neither an address nor a brace, so its content is not plain JSON.
        var onDisk = File.ReadAllText(TestAppData.PathOf(AppConstants.FhirServersNew));
        Assert.DoesNotContain("127.0.0.1", onDisk);
        Assert.DoesNotContain("{", onDisk);
    }

    [Fact]
    public void SavedQueriesFileIsCreatedOnFirstReadAndCorruptionIsReported()
    {
        // No file exists yet after the reset. Read creates it and returns an empty collection.
        var helper = new QueryCollectionFileHelper();

        Assert.Empty(helper.Read().SavedQueries);

        var file = Path.Combine(AppConstants.APP_DATA_FOLDER, AppConstants.SavedQueriesFolderName,
            $"{AppConstants.SavedQueriesFileName}.{AppConstants.SavedQueriesFileExtension}");
        Assert.True(File.Exists(file));
        // Overwriting the file with text that cannot be read back makes the next Read throw
        // InvalidFileContentException instead of returning an empty list.
        File.WriteAllText(file, "not what was written");
        Assert.Throws<InvalidFileContentException>(() => helper.Read());
    }

    [Fact]
    public void ExtractQueryStringKeepsTheWholeQuery()
    {
        // Everything after '?' is expected, with every parameter and not just the first.
        Assert.Equal("_count=20&name=x", ResourceHelper.ExtractQueryString(new Uri("http://127.0.0.1/fhir/Patient?_count=20&name=x")));
    }

    [Fact]
    public void ExtractSkipParameterReadsOnlyItsOwnValue()
    {
        // Only the value of _skip, 40, is returned; the _count value of 20 after it must not be
        // taken in.
        Assert.Equal(40, ResourceHelper.ExtractSkipParameter(new Uri("http://127.0.0.1/fhir/Patient?_skip=40&_count=20")));
    }

    [Fact]
    public void OldServersFileIsMigratedToOauth2()
    {
        // The old file holds one server with AuthenticationType 4 and an OauthParams object
        // carrying a tenant id and a resource.
        File.WriteAllText(TestAppData.PathOf(AppConstants.FhirServersOld),
            "[{\"ID\":\"a1\",\"Url\":\"http://127.0.0.1:9/fhir\",\"AuthenticationType\":4,\"OauthParams\":" +
            "{\"ClientId\":\"cid\",\"ClientSecret\":\"sec\",\"GrantType\":\"client_credentials\",\"TenantId\":\"tenant-1\",\"Resource\":\"https://res.example\"}}]");

        // Conversion gives the server Oauth2Params, builds the token endpoint from the tenant id,
        // moves the old resource value into the custom parameter "resource" and clears
        // OauthParams. Afterwards the old file is gone and a file with its name plus .BAK exists.
        ServerHelper.ConvertServerDetailsToOauth2();

        var server = Assert.Single(ServerHelper.LoadFhirServers());
        Assert.Equal(AuthenticationType.Oauth2BearerToken, server.AuthenticationType);
        Assert.Null(server.OauthParams);
        Assert.Equal("https://login.microsoftonline.com/tenant-1/oauth2/token", server.Oauth2Params.TokenEndpoint);
        Assert.Equal("https://res.example", server.Oauth2Params.CustomParams["resource"]);
        Assert.False(File.Exists(TestAppData.PathOf(AppConstants.FhirServersOld)));
        Assert.True(File.Exists(TestAppData.PathOf(AppConstants.FhirServersOld + ".BAK")));
    }

    [Fact]
    public async System.Threading.Tasks.Task AwsHandlerSignsRequests()
    {
        // The handler is expected to add an AWS Signature Version 4 Authorization header built
        // from these keys, region and service.
        var handler = new CapturingAwsHandler { AWSParams = new AWSParams { AccessKey = "AKIDTEST", SecretKey = "secret", Region = "eu-west-1", ServiceName = "healthlake" } };
        using var client = new HttpClient(handler);

        await client.GetAsync("http://127.0.0.1:1/fhir/Patient");

        var authorization = Assert.Single(handler.Request.Headers.GetValues("Authorization"));
        // The credential scope is the access key, an eight-digit date, the region, the service and
        // aws4_request. The signature is 64 lowercase hex digits, the hex form of a 32-byte
        // HMAC-SHA256.
        Assert.Matches(@"^AWS4-HMAC-SHA256 Credential=AKIDTEST/\d{8}/eu-west-1/healthlake/aws4_request, SignedHeaders=[^,]+, Signature=[0-9a-f]{64}$", authorization);
    }

    /// <summary>
    /// Keeps the request object it was given. The base handler signs that same object, so after the
    /// send its headers include Authorization.
    /// </summary>
    private class CapturingAwsHandler : AWSRequestSignerMessagehandler
    {
        public HttpRequestMessage Request { get; private set; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Request = request;
            try
            {
                return await base.SendAsync(request, cancellationToken);
            }
            catch (HttpRequestException)
            {
                return new HttpResponseMessage(System.Net.HttpStatusCode.ServiceUnavailable);
            }
        }
    }
}
