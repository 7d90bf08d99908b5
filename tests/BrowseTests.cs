using System.Net;
using System.Text.RegularExpressions;
using SolneNix.Common.Constants;
using SolneNix.Common.Helpers;
using Cyvoto.Client.Common.Enums;
using Cyvoto.Client.Fhir.Data.Helpers;
using Cyvoto.Client.Services.Services;
using Xunit;

namespace Cyvoto.Tests;

/// <summary>
/// The seeded server plus a Condition, a Practitioner and a DocumentReference pointing at the Binary.
/// </summary>
public class BrowseFhirServer : SeededFhirServer
{
    public BrowseFhirServer()
    {
        // Added after the base seeding; the DocumentReference's attachment url is built from Url
        // so it points at Binary bin-1 on this same server, which DocumentsAreDownloaded fetches
        // and expects as "hello world" in text/plain. Doubled braces are literal braces in the
        // interpolated string.
        Put("Condition", "cond-1", "{\"resourceType\":\"Condition\",\"id\":\"cond-1\",\"clinicalStatus\":{\"text\":\"active\"},\"code\":{\"text\":\"Asthma\"},\"subject\":{\"reference\":\"Patient/pat-06\"}}");
        Put("Practitioner", "prac-1", "{\"resourceType\":\"Practitioner\",\"id\":\"prac-1\",\"name\":[{\"family\":\"Lister\",\"given\":[\"Joseph\"]}]}");
        Put("DocumentReference", "doc-1", $"{{\"resourceType\":\"DocumentReference\",\"id\":\"doc-1\",\"status\":\"current\",\"description\":\"Scanned referral\",\"content\":[{{\"attachment\":{{\"contentType\":\"text/plain\",\"url\":\"{Url}/Binary/bin-1\"}}}}]}}");
    }
}

public class BrowseTests : IClassFixture<BrowseFhirServer>, IDisposable
{
    private readonly BrowseFhirServer _fhir;
    private readonly CyvotoApp _app = new();
    private readonly string _serverId;

    public BrowseTests(BrowseFhirServer fhir)
    {
        _fhir = fhir;
        // The returned server id is sent with the custom query forms.
        _serverId = _app.Connect("Stand-in", fhir.Url);
    }

    public void Dispose() => _app.Dispose();

    /// <summary>
    /// Takes the first data-cache-id attribute in the page; int.Parse throws a FormatException when
    /// the page has none.
    /// </summary>
    private static int CacheId(string page) => int.Parse(Regex.Match(page, "data-cache-id=\"(\\d+)\"").Groups[1].Value);

    private static List<string> RowKeys(string page) => CyvotoApp.RowKeys(page);

    /// <summary>
    /// Finds the first anchor whose class attribute is exactly css with href right after it;
    /// HtmlDecode turns &amp;amp; back into &amp; so the link can be requested as is.
    /// </summary>
    private static string Link(string page, string css) => WebUtility.HtmlDecode(Regex.Match(page, $"class=\"{css}\" href=\"([^\"]+)\"").Groups[1].Value);

    [Fact]
    public void ATypeIsBrowsedInItsGridAndBecomesRecent()
    {
        var patients = _app.Get("/Home/LoadInitialResource/Patient");
        Assert.Contains("Family07", patients);
        // The grid is wired to the focused-row handler, and opening a type puts it first in the
        // recent resources setting.
        Assert.Contains("\"onFocusedRowChanged\":focusedRow_Change", patients);
        Assert.Contains("id=\"current-selection-tab\"", patients);
        Assert.Equal("Patient", SettingsHelper.GetSettings().RecentResources.First());

        var conditions = _app.Get("/Home/LoadInitialResource/Condition");
        Assert.Equal(new[] { "cond-1" }, RowKeys(conditions));
        Assert.Contains("Clinical Status", conditions);
        Assert.Contains("Asthma", conditions);
        // Singleline lets .*? cross line breaks; the lazy match takes the first
        // LoadInitialResource link after the recent-resources element, so Condition, opened last,
        // must head the menu.
        var recent = Regex.Match(_app.Get("/Home/Index"), "id=\"nav-recent-resources\".*?LoadInitialResource/(\\w+)", RegexOptions.Singleline);
        Assert.Equal("Condition", recent.Groups[1].Value);
    }

    [Theory]
    [InlineData("DocumentReference", "Status", "Current")]
    [InlineData("DocumentReference", "Description", "Scanned referral")]
    [InlineData("Practitioner", "Name", "Lister")]
    public void GridsShowTheMainFieldsOfTheirType(string type, string field, string value)
    {
        var page = _app.Get($"/Home/LoadInitialResource/{type}");
        Assert.Contains($"\"dataField\":\"{field}\"", page);
        // Single demands exactly one row of the type; Contains allows for formatting, as with
        // status "current" shown as "Current".
        Assert.Contains(value, CyvotoApp.GridRows(page).Single().GetProperty(field).GetString());
    }

    [Fact]
    public void PagesAreFollowedBackAndReplayed()
    {
        var first = _app.Get("/Home/LoadInitialResource/Patient");
        // Pages hold 20 rows, so 25 patients make two pages.
        Assert.Equal(20, RowKeys(first).Count);
        Assert.Contains("Patient resources 1-20 of 25", first);

        var second = _app.Get(Link(first, "page-next"));
        // The remaining five rows, in the order the server returns them.
        Assert.Equal(new[] { "pat-06", "pat-05", "pat-04", "pat-03", "pat-02" }, RowKeys(second));
        Assert.Contains("Patient resources 21-25 of 25", second);

        var back = _app.Get(Link(second, "page-previous"));
        Assert.Equal(RowKeys(first), RowKeys(back));
        Assert.Contains("Patient resources 1-20 of 25", back);

        // LoadCachedPage shows a page again from its cache id alone, without following a link.
        var replay = _app.Get($"/Home/LoadCachedPage/{CacheId(second)}");
        Assert.Equal(RowKeys(second), RowKeys(replay));
    }

    [Fact]
    public void LookupsByIdAndIdentifier()
    {
        Assert.Equal(new[] { "pat-07" }, RowKeys(_app.Get("/Home/LookupById?resource=Patient&search=pat-07")));
        // %7C is the '|' of an identifier search written as system|value.
        Assert.Equal(new[] { "pat-08" }, RowKeys(_app.Get("/Home/LookupById?resource=Patient&search=urn:mrn%7Cmrn-08")));
        Assert.Contains("Resource not supported", _app.Get("/Home/LookupById?resource=Nonsense&search=1"));

        var byId = _app.Post("/QueryResource/DefaultQueryById", ("fhirObjectType", "Patient"), ("id", "pat-09"), ("previousCacheId", "-1")).Content.ReadAsStringAsync().Result;
        Assert.Equal(new[] { "pat-09" }, RowKeys(byId));
        Assert.Contains("action=\"/QueryResource/DefaultQueryById\"", byId);
    }

    [Fact]
    public void SingleResourcesAndVersionsAreOpened()
    {
        Assert.Contains("Renamed01", _app.Get("/Home/LoadSingleResource?id=pat-01&type=Patient"));
        // An id with /_history/1 opens version 1, which still carries the name from before the
        // rename.
        var version = _app.Get("/Home/LoadSingleResource?id=pat-01/_history/1&type=Patient");
        Assert.Contains("Family01", version);
        Assert.DoesNotContain("Renamed01", version);
    }

    [Fact]
    public void DetailsAndJsonOfASelectedRow()
    {
        var cacheId = CacheId(_app.Get("/Home/LoadInitialResource/Practitioner")).ToString();
        // The row endpoints take the same form: the cache id from the grid load, the row key and
        // the type.
        var row = new[] { ("cacheId", cacheId), ("key", "prac-1"), ("fhirObjectType", "Practitioner") };

        var details = _app.Post("/Home/GetSelectedResource", row).Content.ReadAsStringAsync().Result;
        Assert.Contains("<h3>Details</h3>", details);
        Assert.Contains("Lister", details);
        // The JSON view comes HTML-encoded (&quot;) and indented, with a space after each colon.
        Assert.Contains("&quot;family&quot;: &quot;Lister&quot;", _app.Post("/Home/GetSelectedResourceJson", row).Content.ReadAsStringAsync().Result);
        Assert.Contains("\"id\": \"prac-1\"", _app.Post("/Home/GetBaseResourceJSON", row).Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void DocumentsAreDownloaded()
    {
        _app.Get("/Home/LoadInitialResource/DocumentReference");

        // The app downloads the attachment url and answers with the Binary's content and content
        // type.
        var file = _app.Client.GetAsync($"/Home/FileDownload?id=doc-1&url={Uri.EscapeDataString(_fhir.Url + "/Binary/bin-1")}").Result;
        Assert.Equal("hello world", file.Content.ReadAsStringAsync().Result);
        Assert.Equal("text/plain", file.Content.Headers.ContentType.MediaType);

        // The answer holds the decoded bytes of base64EncodedData, served as application/pdf.
        var pdf = _app.Client.GetAsync("/Home/FileDownloadPdf?base64EncodedData=JVBERi0xLjQK").Result;
        Assert.Equal("application/pdf", pdf.Content.Headers.ContentType.MediaType);
        Assert.Equal("%PDF-1.4\n", pdf.Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void CustomQueriesWithIncludesAndSavedQueries()
    {
        string Query(params (string, string)[] form) => _app.Post("/QueryResource/NewCustomQuery", form).Content.ReadAsStringAsync().Result;

        // An empty query is refused, and so is a full URL: the query must start with a resource
        // type, since the server comes from serverId.
        Assert.Contains("You need to enter a query", Query(("serverId", _serverId), ("query", "")));
        Assert.Contains("begin your query with a resource type", Query(("serverId", _serverId), ("query", _fhir.Url + "/Patient")));

        var observations = Query(("serverId", _serverId), ("query", "Observation?_include=Observation:subject"));
        // Sorted, because the row order is not fixed; the included patient is not a row, only the
        // two Observations are.
        Assert.Equal(new[] { "obs-1", "obs-2" }, RowKeys(observations).Order());
        // concatenatedKeys joins the included resource's key and its parent row's key with the
        // app's separator, and the type is sent as the enum's integer value.
        var included = _app.Post("/QueryResource/GetIncludedResourcesFromList", ("cacheId", CacheId(observations).ToString()),
            ("concatenatedKeys", $"pat-06{AppConstants.ResourceKeyParentSeparator}obs-1"), ("fhirObjectType", ((int)SolneNix.Fhir.Data.Constants.Enums.FhirObjectType.Patient).ToString()));
        Assert.Contains("Family06", included.Content.ReadAsStringAsync().Result);

        // The saved query node is made through the query collection file directly, outside the
        // app; posting a query with its id must store the query string and server id, and Single
        // requires that node to be the only saved query.
        var saved = new QueryCollectionService(new QueryCollectionFileHelper()).AddNode(null, QueryTreeNodeType.Query);
        _app.Get("/Home/Index");
        Query(("serverId", _serverId), ("query", "Patient?_id=pat-10"), ("savedQueryId", saved.Id.ToString()));
        var node = new QueryCollectionService(new QueryCollectionFileHelper()).ReadQueryCollection().SavedQueries.Single();
        Assert.Equal(("Patient?_id=pat-10", _serverId), (node.QueryString, node.ServerId.ToString()));
    }

    [Fact]
    public void QueriesByUrlDefaultAndHistory()
    {
        // QueryResource takes a full URL rather than a query relative to a saved server.
        var byUrl = _app.Post("/QueryResource/QueryResource", ("url", $"{_fhir.Url}/Patient?_id=pat-11")).Content.ReadAsStringAsync().Result;
        Assert.Equal(new[] { "pat-11" }, RowKeys(byUrl));

        var defaultQuery = _app.Get("/QueryResource/DefaultQuery?fhirObjectType=Patient");
        Assert.Equal(20, RowKeys(defaultQuery).Count);
        Assert.Contains("action=\"/QueryResource/DefaultQueryById\"", defaultQuery);

        // A history query returns every version, so both the renamed and the original family name
        // appear.
        var history = _app.Post("/QueryResource/NewCustomQuery", ("serverId", _serverId), ("query", "Patient/pat-01/_history")).Content.ReadAsStringAsync().Result;
        Assert.Contains("Renamed01", history);
        Assert.Contains("Family01", history);
    }
}
