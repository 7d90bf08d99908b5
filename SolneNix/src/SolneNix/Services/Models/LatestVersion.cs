/*
 * Version details deserialized from the JSON fetched during the call-home check.
 */
namespace SolneNix.Services.Models;

public class LatestVersion
{
    public string CurrentVersion { get; set; }
    public string NewsUrl { get; set; }
    public string DownloadPage { get; set; }
    public string DownloadLink { get; set; }
}
