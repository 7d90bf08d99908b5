/*
 * Process-wide mutable state for the left panel's active tab and the last visited page, starting
 * at the query resource route.
 */
namespace Cyvoto.Client.App.Models;
public static class AppStateViewModel
{
    public static int LeftPanelActiveTabIndex = 0;
    private static string _lastPage = "http://localhost:8001/QueryResource/Index/"; // default starting query resource route
    public static string LastPage
    {
        get { return _lastPage; }
        set { _lastPage = value; }
    }
}
