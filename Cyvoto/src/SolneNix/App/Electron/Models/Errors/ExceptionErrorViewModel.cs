/*
 * Page model that carries an exception for display.
 */
namespace SolneNix.App.Electron.Models.Errors;

public class ExceptionErrorViewModel : BasePage
{
    public Exception Exception { get; set; }
}
