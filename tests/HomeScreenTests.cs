/*
 * Renders the home page after saving one server in a category and one without a category. It
 * checks that only the first server appears in that category's tab, and that the page still lists
 * the other server and the expected resource navigation links.
 */
using SolneNix.Fhir.Data.Helpers;
using Xunit;

namespace Cyvoto.Tests;

public class HomeScreenTests
{
    [Fact]
    public void HomeListsSavedServersByCategoryWithTheNavigation()
    {
        using var app = new CyvotoApp();
        CyvotoApp.SaveCategories("Labs");
        var labs = ServerHelper.LoadFhirServerCategories().Single().Id;
        app.AddServer("Lab server", "http://127.0.0.1:1/lab", ("ServerCategoriesIds", labs.ToString()));
        app.AddServer("Plain server", "http://127.0.0.1:1/plain");

        var page = app.Get("/Home/Index");

        var labsTab = CyvotoApp.CategoryTab(page, labs);
        Assert.Contains("Lab server", labsTab);
        Assert.DoesNotContain("Plain server", labsTab);
        Assert.Contains("Plain server", page);
        Assert.Contains("/Home/LoadInitialResource/Patient", page);
        Assert.Contains("/Home/LoadInitialResource/VisionPrescription", page);
        // Pins the set of resource types the navigation offers: this type must not get a link.
        Assert.DoesNotContain("/Home/LoadInitialResource/SubstanceNucleicAcid", page);
    }
}
