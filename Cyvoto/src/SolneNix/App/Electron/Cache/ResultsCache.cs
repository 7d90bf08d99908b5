using System.Collections.Concurrent;
using System.Threading;
using SolneNix.App.Electron.Models;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Dto.Common;
using SolneNix.Fhir.Dto;

namespace SolneNix.App.Electron.Cache;

/// <summary>
/// The pages shown since the last new query, by cache id, so that rows, documents and earlier pages
/// can be found again.
/// </summary>
public static class ResultsCache
{
    public enum LinkType
    {
        Current,
        Previous,
        Next
    }

    private static readonly ConcurrentDictionary<int, BasePage> Pages = new();
    private static int _lastId;
    private static int _currentId = -1;

    /// <summary>
    /// Stores the page under a new cache id, which it is given.
    /// </summary>
    public static void Add(BasePage page)
    {
        page.CacheId = Interlocked.Increment(ref _lastId);
        Pages[page.CacheId] = page;
    }

    public static void ClearCache()
    {
        Pages.Clear();
        _currentId = -1;
    }

    /// <summary>
    /// The cached page, or null; with setCurrent it becomes the page the user is on.
    /// </summary>
    public static BasePage Get(int id, bool setCurrent)
    {
        Pages.TryGetValue(id, out var page);
        if (setCurrent && page != null)
        {
            _currentId = id;
        }

        return page;
    }

    /// <summary>
    /// A row of a cached page, or one of the resources included with its rows, by key and type.
    /// </summary>
    public static BaseDto GetResourceFromPage(int cacheId, string key, FhirObjectType fhirObjectType)
    {
        if (Get(cacheId, false) is not BaseResourceViewModel page)
        {
            return null;
        }

        return AllResources(page).FirstOrDefault(r => r.Key == key && r.FhirObjectType == fhirObjectType);
    }

    public static void UpdateSelectedResourceForPage(int cacheId, string key)
    {
        if (Get(cacheId, false) is BaseResourceViewModel page)
        {
            page.SelectedResource = page.GetResource(key) ?? page.SelectedResource;
        }
    }

    /// <summary>
    /// An attached document of a cached row, by its resource id and address.
    /// </summary>
    public static DocumentDto GetDocument(string id, string url)
    {
        return Pages.Values.OfType<BaseResourceViewModel>()
            .SelectMany(AllResources)
            .SelectMany(r => r.GetType().GetProperty("Documents")?.GetValue(r) as List<DocumentDto> ?? new List<DocumentDto>())
            .FirstOrDefault(d => d.ParentId == id && d.Url == url);
    }

    /// <summary>
    /// The page the user is on: the one whose link was followed.
    /// </summary>
    public static BaseResourceViewModel PageByLink()
    {
        return Get(_currentId, false) as BaseResourceViewModel;
    }

    public static BaseResourceViewModel PageByPreviousID(int previousCacheId)
    {
        return Get(previousCacheId, false) as BaseResourceViewModel;
    }

    /// <summary>
    /// The cache id of the page before a new one: the page itself when following its link, else
    /// the page before it.
    /// </summary>
    public static int PreviousPageCacheId(LinkType linkType, int cacheId)
    {
        if (linkType == LinkType.Previous)
        {
            return Get(cacheId, false)?.PreviousCacheId ?? -1;
        }

        _currentId = cacheId;
        return cacheId;
    }

    private static IEnumerable<BaseDto> AllResources(BaseResourceViewModel page)
    {
        return page.Resources
            .Concat(page.Resources.Where(r => r.IncludedDtosGroupedByType != null).SelectMany(r => r.IncludedDtosGroupedByType.SelectMany(g => g)))
            .Concat(page.EntryIncludedResources?.Values.SelectMany(v => v) ?? Enumerable.Empty<BaseDto>());
    }
}
