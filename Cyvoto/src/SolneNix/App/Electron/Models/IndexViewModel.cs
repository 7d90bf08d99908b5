/*
 * Start page model holding the server list, a model for adding a new server and the category list.
 */
using Cyvoto.Client.App.Models;

namespace SolneNix.App.Electron.Models;

public class IndexViewModel : BasePage
{
    public ServerListViewModel ServerList { get; set; }
    public ServerEditViewModel NewServer { get ; }
    public List<CategoryViewModel> AllCategories { get; set; }
    public bool IsVersionExpiredRedirect { get; set; }


    public IndexViewModel()
    {
        ServerList = new ServerListViewModel();
        NewServer = new ServerEditViewModel { ID = "new" };
        // The category list always begins with a single "All" entry.
        this.AllCategories = new List<CategoryViewModel>
        {
            new CategoryViewModel{Id = Guid.Empty, Name = "All"}
        };
    }
}
