/*
 * Outcome of the call-home check; the constructor starts ShowResult as false.
 */
namespace SolneNix.Services.Models;

public class CallHomeResult
{
    public string Message { get; set; }
    public string ReferUrl { get; set; }
    public bool ShowResult { get; set; }

    public CallHomeResult()
    {
        ShowResult = false;
    }
}
