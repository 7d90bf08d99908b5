/*
 * Tests the service layer directly, without HTTP: AppService built over a ServerManager and a
 * QueryCollectionService, and a QueryService run against the seeded FHIR server fixture. xUnit
 * builds a new instance for every test, so the constructor gives each test a fresh data folder and
 * no active server. SaveServers writes the configuration file directly to set up server lists. The
 * tests cover server listing, connecting and deleting, settings that persist, the call-home file
 * and backups, saved-query tree operations and position renumbering, and querying with failure
 * reporting.
 */
using SolneNix.Common.Constants;
using SolneNix.Common.Data;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data;
using SolneNix.Fhir.Data.Access;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using SolneNix.Services;
using SolneNix.Services.Services;
using Cyvoto.Client.Common.Enums;
using Cyvoto.Client.Fhir.Data.Access;
using Cyvoto.Client.Fhir.Data.Helpers;
using Cyvoto.Client.Services.Logic;
using Cyvoto.Client.Services.Services;
using Xunit;

namespace Cyvoto.Tests;

public class ServicesTests : IClassFixture<SeededFhirServer>
{
    private readonly SeededFhirServer _server;
    private readonly QueryCollectionService _queries = new(new QueryCollectionFileHelper());
    private readonly AppService _app;

    public ServicesTests(SeededFhirServer server)
    {
        TestAppData.Reset();
        ServerProvider.ActiveServer = null;
        _server = server;
        _app = new AppService(new ServerManager(), _queries);
    }

    /// <summary>
    /// Servers get ids s0, s1 and so on in URL order, and all join one "Work" category. For
    /// example, two URLs give s0 and s1. The list is reloaded through ServerHelper, so callers see
    /// it as the app reads it.
    /// </summary>
    private static List<FhirServer> SaveServers(params string[] urls)
    {
        var category = new FhirServerCategory { Id = Guid.NewGuid(), Name = "Work" };
        ServerHelper.WriteConfigurationFile(new FhirServersConfigurationFile
        {
            AllCategories = { category },
            Servers = urls.Select((u, i) => new FhirServer { ID = $"s{i}", Name = $"Server {i}", Url = u, Categories = { category } }).ToList()
        });
        return ServerHelper.LoadFhirServers();
    }

    [Fact]
    public void ServersAreListedConnectedAndDeleted()
    {
        SaveServers("http://127.0.0.1:1/a", "http://127.0.0.1:1/b", "http://127.0.0.1:1/c");

        Assert.Equal(new[] { "s0", "s1", "s2" }, _app.GetServerListFromFile().Select(s => s.ID));
        Assert.Equal("Work", Assert.Single(_app.GetServerCategoryListFromFile()).Name);

        // Connecting to s1 and then to s2 leaves only s2 flagged active in the stored file, so
        // each connect clears the previous flag.
        _app.ConnectToServer(_app.GetServerListFromFile()[1]);
        _app.ConnectToServer(_app.GetServerListFromFile()[2]);
        Assert.Equal(new[] { "s2" }, ServerHelper.LoadFhirServers().Where(s => s.CurrentlyActive).Select(s => s.ID));
        Assert.Equal("s2", ServerProvider.ActiveServer.ID);

        // Deleting s0 keeps the remaining servers in their order.
        _app.DeleteServer("s0");
        Assert.Equal(new[] { "s1", "s2" }, ServerHelper.LoadFhirServers().Select(s => s.ID));
    }

    [Fact]
    public void SettingsSurviveANewRead()
    {
        var tab = Guid.NewGuid();
        _app.SetActiveTab(tab);
        // SetLastPage is asynchronous, so it is waited on before the read-back.
        _app.SetLastPage("http://127.0.0.1:8001/Home/Index").Wait();
        _app.SetLastQueryResource("Patient?name=x");
        _app.SetLeftPanelActiveTabIndex(2);
        SettingsHelper.SetValidationFlag(true);
        SettingsHelper.AddRecentResourceToSettings("Patient");
        SettingsHelper.AddRecentResourceToSettings("Observation");
        // Adding Patient a second time leaves a single Patient entry, and the expected list is
        // Patient then Observation.
        SettingsHelper.AddRecentResourceToSettings("Patient");

        var settings = SettingsHelper.GetSettings();
        Assert.Equal(tab, _app.GetActiveTab());
        Assert.Equal("Patient?name=x", _app.GetLastQueryResource());
        Assert.Equal("http://127.0.0.1:8001/Home/Index", _app.GetAppState().LastPageUrl);
        Assert.Equal(2, _app.GetAppState().LeftPanelIndex);
        Assert.True(settings.ValidateResources);
        Assert.Equal(new[] { "Patient", "Observation" }, settings.RecentResources);
    }

    [Fact]
    public void CallHomeWritesItsFileOncePerDayFlagsExpiryAndMakesBackups()
    {
        SaveServers("http://127.0.0.1:1/a");
        var backups = TestAppData.PathOf(AppConstants.FhirBackupFolderName);
        Directory.CreateDirectory(backups);
        // Twelve old server-file backups with distinct, older write times give the backup pruning
        // something to trim.
        for (var i = 0; i < 12; i++)
        {
            var old = Path.Combine(backups, $"{AppConstants.FhirServersFileName}-2020010100000{i:00}.bak");
            File.WriteAllText(old, "old");
            File.SetLastWriteTimeUtc(old, new DateTime(2020, 1, 1).AddMinutes(i));
        }

        // The first call writes the call-home file: a GUID on the first line and a LastCall= entry
        // on the second.
        _app.CallHomeIfRequired().Wait();
        var callHome = TestAppData.PathOf(AppConstants.CallHomeFile);
        var lines = File.ReadAllLines(callHome);
        Assert.True(Guid.TryParse(lines[0], out _));
        Assert.StartsWith("LastCall=", lines[1]);
        var written = File.ReadAllText(callHome);

        // A second call on the same day leaves the file unchanged.
        _app.CallHomeIfRequired().Wait();
        Assert.Equal(written, File.ReadAllText(callHome));
        Assert.True(_app.IsCurrentVersionExpired());

        var serverBackups = Directory.GetFiles(backups, $"{AppConstants.FhirServersFileName}-*.bak");
        // Twelve old backups plus new ones end up as ten files, eight of them old, so two new
        // backups are among the ten that remain.
        Assert.Equal(10, serverBackups.Length);
        Assert.Equal(8, serverBackups.Count(f => File.ReadAllText(f) == "old"));
        Assert.NotEmpty(Directory.GetFiles(backups, $"{AppConstants.SavedQueriesFileName}-*.bak"));
    }

    [Fact]
    public void SavedQueryTreeOperationsArePersisted()
    {
        // A null parent adds the folder at the top level.
        var folder = _queries.AddNode(null, QueryTreeNodeType.Folder);
        var query = _queries.AddNode(folder.Id, QueryTreeNodeType.Query);
        query.Name = "Weights";
        query.QueryString = "Observation?code=29463-7";
        Assert.True(_queries.EditNode(query));
        Assert.Equal("Observation?code=29463-7", Read(query.Id).QueryString);

        // With a null parent and position, the query moves to the top level at position 1, after
        // the folder at position 0.
        Assert.True(_queries.ChangeNodePosition(query.Id, null, null));
        Assert.Equal(Guid.Empty, Read(query.Id).ParentId);
        Assert.Equal(1, Read(query.Id).Position);

        Assert.True(_queries.ChangeNodePosition(query.Id, folder.Id, 0));
        // Passing true clones descendants, so the folder's copy gets its own copy of "Weights" as
        // a child.
        Assert.True(_queries.DuplicateNode(folder.Id, true));
        var copy = _queries.ReadQueryCollection().SavedQueries.Single(n => n.Name.EndsWith(" Copy"));
        Assert.Equal("Weights", _queries.ReadQueryCollection().SavedQueries.Single(n => n.ParentId == copy.Id).Name);

        _queries.ChangeNodeExpandState(folder.Id, true);
        Assert.True(Read(folder.Id).Expanded);

        // Deleting the folder also removes its child. That leaves two nodes: the copy, which is
        // the only top-level node, and the copy's child.
        _queries.DeleteNode(folder.Id);
        Assert.Equal(new[] { copy.Id }, _queries.ReadQueryCollection().SavedQueries.Where(n => n.ParentId == Guid.Empty).Select(n => n.Id));
        Assert.Equal(2, _queries.ReadQueryCollection().SavedQueries.Count);
    }

    [Fact]
    public void PositionsAreRenumberedOnStart()
    {
        var helper = new QueryCollectionFileHelper();
        helper.Read();
        // Positions 5, 9 and 7 have gaps and are out of order. Renumbering should give 0, 1 and 2
        // in order of the old positions: n5 gets 0, n7 gets 1 and n9 gets 2.
        var nodes = new[] { 5, 9, 7 }.Select(p => new QueryCollectionNode { Id = Guid.NewGuid(), ParentId = Guid.Empty, Name = $"n{p}", Position = p }).ToList();
        helper.Write(new QueryCollection { SavedQueries = nodes });

        _app.EnsureCorrectSavedQueryFileContent();

        Assert.Equal(new[] { "n5", "n7", "n9" }, _queries.ReadQueryCollection().SavedQueries.OrderBy(n => n.Position).Select(n => n.Name));
        Assert.Equal(new[] { 0, 1, 2 }, _queries.ReadQueryCollection().SavedQueries.Select(n => n.Position).OrderBy(p => p));
    }

    [Fact]
    public void QueryServiceQueriesTheServerAndReportsFailures()
    {
        // The second URL is a fresh free port with nothing listening, which makes a server that
        // cannot be reached.
        var servers = SaveServers(_server.Url, $"http://127.0.0.1:{FhirServerFixture.FreePort()}");
        var service = new QueryService(new FhirDataService(new FhirClientProvider()), new ServerManager(), new FhirClientProvider());

        // Queries by server id and query string; _count=5 is expected to return five Patient
        // entries.
        var response = service.QueryResource(servers[0].ID, "Patient?_count=5", null);
        Assert.Equal(5, response.Resource.Entries.OfType<PatientDto>().Count());

        // With the unreachable server active, a query by type goes to the active server, and the
        // failure comes back as a single error message rather than an exception.
        ServerProvider.ActiveServer = servers[1];
        var failed = service.QueryResource(SolneNix.Fhir.Data.Constants.Enums.FhirObjectType.Patient);
        Assert.Equal(AlertType.Error, Assert.Single(failed.Resource.Messages).Type);
    }

    private QueryCollectionNode Read(Guid id) => _queries.ReadQueryCollection().SavedQueries.Single(n => n.Id == id);
}
