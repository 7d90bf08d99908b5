namespace Cyvoto.Client.Services.Models
{
    /// <summary>
    /// Where the user left the program: the last page and the left panel's tab.
    /// </summary>
    public class AppState
    {
        public string LastPageUrl { get; set; }
        public int LeftPanelIndex { get; set; }
    }
}
