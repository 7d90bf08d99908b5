using SolneNix.Common.Data;

namespace SolneNix.App.Electron.Models;

public enum PageType
{
    Index,
    Resource,
    Error
}

/// <summary>
/// A page the program shows, kept in the results cache under its CacheId; PreviousCacheId links it
/// to the page before it when paging.
/// </summary>
public class BasePage
{
    public PageType Type { get; set; }
    public List<Alert> Messages { get; set; } = new();
    public int CacheId { get; set; }
    public int PreviousCacheId { get; set; } = -1;
}
