/*
 * Page model holding a resource name as a plain string.
 */
namespace SolneNix.App.Electron.Models.Errors;

public class UnknownResourceErrorViewModel : BasePage
{
    public string Resource { get; set; }
}
