/*
 * A resource name with its 1-based position in a navigation list as Id.
 */
namespace Cyvoto.Client.App.Models.Common
{
    public class NavResourceViewModel
    {
        public string Name { get; set; }
        public int Id { get; set; }
    }

    
}
