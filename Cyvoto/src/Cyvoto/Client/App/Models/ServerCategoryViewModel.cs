/*
 * Pairs one category with the server view models shown under it.
 */
namespace Cyvoto.Client.App.Models
{
    public class ServerCategoryViewModel
    {
        public CategoryViewModel Category { get; set; }
        public List<ServerEditViewModel> Servers { get; set; }
    }
}
