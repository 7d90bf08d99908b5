/*
 * Exercises saved-query folders and server categories through the running app's HTTP endpoints,
 * then reads the results back from the stored query collection and from the rendered pages. The
 * tree test is one ordered sequence in which each step uses nodes that earlier steps created, so
 * its steps cannot be reordered. The category test checks that each category section lists only
 * its own servers.
 */
using System.Net;
using System.Text.Json;
using SolneNix.Fhir.Data.Helpers;
using Cyvoto.Client.Fhir.Data.Access;
using Cyvoto.Client.Fhir.Data.Helpers;
using Xunit;

namespace Cyvoto.Tests;

public class SavedQueriesAndCategoriesTests
{
    /// <summary>
    /// Creates a new helper and reads the file on every call, so each assertion sees the state
    /// after the latest request.
    /// </summary>
    private static List<QueryCollectionNode> Saved() => new QueryCollectionFileHelper().Read().SavedQueries;

    [Fact]
    public void TheSavedQueryTreeIsEditedThroughItsEndpoints()
    {
        using var app = new CyvotoApp();
        // Every tree-editing endpoint must answer 200 with JSON, and the parsed root is returned
        // for the steps that inspect the tree.
        JsonElement Tree(HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement;
        }

        // With no parentId the folder goes to the top level, and it is the only node, hence Single
        // below.
        Tree(app.Post("/QueryCollection/AddNode", ("nodeType", "Folder")));
        var folder = Saved().Single();
        var tree = Tree(app.Post("/QueryCollection/AddNode", ("parentId", folder.Id.ToString()), ("nodeType", "Query")));
        // The returned tree holds both nodes: the folder and the new query.
        Assert.Equal(2, tree.GetArrayLength());
        var query = Saved().Single(n => n.ParentId == folder.Id);

        Tree(app.Post("/QueryCollection/EditNode", ("Id", query.Id.ToString()), ("Name", "Weights"), ("ParentId", folder.Id.ToString()),
            ("Position", "0"), ("QueryString", "Observation?code=29463-7")));
        Assert.Equal("Weights", Saved().Single(n => n.Id == query.Id).Name);
        Assert.Contains($"\"id\":\"{query.Id}\"", app.Get("/Home/Index"));
        Assert.Contains("\"name\":\"Weights\"", app.Get("/Home/Index"));

        // With only nodeId posted, the node moves to the top level, so its ParentId becomes
        // Guid.Empty.
        Tree(app.Post("/QueryCollection/ChangeNodePosition", ("nodeId", query.Id.ToString())));
        Assert.Equal(Guid.Empty, Saved().Single(n => n.Id == query.Id).ParentId);

        // With cloneDescendents false, only the node is copied, and the copy's name has " Copy"
        // appended.
        Tree(app.Post("/QueryCollection/DuplicateNode", ("nodeId", query.Id.ToString()), ("cloneDescendents", "false")));
        Assert.Contains(Saved(), n => n.Name == "Weights Copy");
        Assert.Contains("\"name\":\"Weights Copy\"", app.Get("/Home/Index"));

        // The flag is set both ways, showing that it follows the posted value rather than toggling
        // or keeping a default.
        Tree(app.Post("/QueryCollection/ChangeNodeExpandState", ("nodeId", folder.Id.ToString()), ("isExpanded", "false")));
        Assert.False(Saved().Single(n => n.Id == folder.Id).Expanded);
        Tree(app.Post("/QueryCollection/ChangeNodeExpandState", ("nodeId", folder.Id.ToString()), ("isExpanded", "true")));
        Assert.True(Saved().Single(n => n.Id == folder.Id).Expanded);

        Tree(app.Post("/QueryCollection/DeleteNode", ("nodeId", query.Id.ToString())));
        Assert.DoesNotContain(Saved(), n => n.Id == query.Id);
        // After deletion, the home page's tree data no longer carries the id.
        Assert.DoesNotContain($"\"id\":\"{query.Id}\"", app.Get("/Home/Index"));

        // A parent id that matches no node is refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, app.Post("/QueryCollection/AddNode", ("parentId", Guid.NewGuid().ToString()), ("nodeType", "Query")).StatusCode);
    }

    [Fact]
    public void TheCategoryPageListsCategoriesWithTheirServers()
    {
        using var app = new CyvotoApp();
        CyvotoApp.SaveCategories("Labs", "Imaging");
        var labs = ServerHelper.LoadFhirServerCategories().Single(c => c.Name == "Labs").Id;
        app.AddServer("Lab server", "http://127.0.0.1:1/lab", ("ServerCategoriesIds", labs.ToString()));

        var page = app.Get("/ServerCategory/Index");

        // A category's section runs from its heading text to the next closing section tag. The
        // Imaging check shows that a server is not listed under every category.
        var labsSection = page.Substring(page.IndexOf(">Labs<", StringComparison.Ordinal));
        Assert.Contains("Lab server", labsSection.Substring(0, labsSection.IndexOf("</section>", StringComparison.Ordinal)));
        var imaging = page.Substring(page.IndexOf(">Imaging<", StringComparison.Ordinal));
        Assert.DoesNotContain("Lab server", imaging.Substring(0, imaging.IndexOf("</section>", StringComparison.Ordinal)));
    }
}
