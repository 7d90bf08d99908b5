/*
 * Guid and display name of a server category, paired with a flag in ServerEditViewModel.
 */
namespace Cyvoto.Client.App.Models
{
    public class CategoryViewModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
