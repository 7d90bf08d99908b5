/*
 * Page model holding the server view models and the Guid of the active tab.
 */
namespace Cyvoto.Client.App.Models;
public class ServerListViewModel
{
    public List<ServerEditViewModel> Servers { get; set; }
    public Guid ActiveTab { get; set; }
}
