/*
 * Updates a results-page view model for paging, based on a direction string and the cache id of
 * another page. It first sets vm.PreviousCacheId, then, if url is non-null, looks up a cached page
 * by that id through ResultsCache. From that page it copies offsets, the previous and next URLs
 * and the total count according to direction. The same vm is returned, mutated in place.
 */
using SolneNix.App.Electron.Cache;
using SolneNix.App.Electron.Models;

namespace Cyvoto.Client.App.Helpers
{
  public static class PaginationHelper
  {
    #region Pagination

    public static BaseResourceViewModel AddPagination(string url, string direction, BaseResourceViewModel vm, int? previousCacheId)
    {
      BaseResourceViewModel workingVm = null;

      // Only "previous" maps to LinkType.Previous and is resolved through PreviousPageCacheId.
      // "next", "forward" and any other non-backward value keep the passed id; for example,
      // "forward" with id 7 sets PreviousCacheId to 7. A null id leaves vm.PreviousCacheId
      // unchanged.
      if (direction != "backward")
      {
        if (previousCacheId != null)
        {
          var TYPE = direction == "previous" ? ResultsCache.LinkType.Previous : ResultsCache.LinkType.Next;

          if (TYPE == ResultsCache.LinkType.Next)
          {
            vm.PreviousCacheId = (int)previousCacheId;
          }
          else
          {
            vm.PreviousCacheId = ResultsCache.PreviousPageCacheId(TYPE, (int)previousCacheId);
          }
        }
      }
      else
      {
        if (previousCacheId != null)
        {
          vm.PreviousCacheId = (int)previousCacheId;
        }
      }

      // If url is null, or no cached page is found for the id, the stats are not touched and vm is
      // returned with only PreviousCacheId possibly changed.
      if (url != null)
      {
        // Get the details of the next page
        workingVm = ResultsCache.PageByPreviousID(vm.PreviousCacheId);

        if (workingVm != null)
        {
          switch (direction)
          {
            case "next":
              // For "next", the offset moves by a fixed step of 20 from the cached page, so 40
              // becomes 60. PreviousUrl is set to that page's own URL.
              vm.Stats.CurrentOffset = workingVm.Stats.CurrentOffset + 20;
              vm.Stats.PreviousUrl = workingVm.Stats.SelfUrl;

              break;

            case "previous":
              vm.Stats.CurrentOffset = workingVm.Stats.CurrentOffset;
              vm.Stats.PreviousUrl = workingVm.Stats.PreviousUrl;

              vm.PreviousCacheId = workingVm.PreviousCacheId;

              break;

            case "forward":
              // For "forward", the offset resets to 1, the cached page's own id becomes the link
              // back, and the page is flagged so "backward" can skip it later.
              vm.Stats.CurrentOffset = 1;
              vm.PreviousCacheId = workingVm.CacheId;

              vm.Stats.IsForwardPage = true;

              break;

            case "backward":
              // From a forward page, the code walks back through PreviousCacheId links while pages
              // are flagged IsForwardPage. It stops at the first unflagged page or at a missing
              // one. If none is found, both URLs become null and PreviousCacheId becomes -1.
              if (workingVm.Stats.IsForwardPage)
              {
                var prevPage = ResultsCache.PageByPreviousID(workingVm.PreviousCacheId);
                while (prevPage != null && prevPage.Stats.IsForwardPage)
                {
                  prevPage = ResultsCache.PageByPreviousID(prevPage.PreviousCacheId);
                }

                vm.Stats.PreviousUrl = prevPage?.Stats.PreviousUrl;
                vm.Stats.NextUrl = prevPage?.Stats.NextUrl;

                vm.PreviousCacheId = prevPage?.PreviousCacheId ?? -1;
              }
              else
              {
                vm.Stats.PreviousUrl = workingVm?.Stats.PreviousUrl;
                vm.Stats.NextUrl = workingVm?.Stats.NextUrl;
                vm.Stats.CurrentOffset = workingVm.Stats.CurrentOffset;

                vm.PreviousCacheId = workingVm.PreviousCacheId;
              }

              break;
          }

          // These offsets act as flags: 1 when the matching URL exists, -1 when it is null.
          // Unknown directions arrive here with the URLs left unchanged.
          vm.Stats.NextOffset = vm.Stats.NextUrl == null ? -1 : 1;
          vm.Stats.PreviousOffset = vm.Stats.PreviousUrl == null ? -1 : 1;

          // "forward" skips this copy, so vm keeps whatever TotalCount it already had.
          if (direction != "forward")
          {
            // Carry the total count through
            vm.Stats.TotalCount = workingVm.Stats.TotalCount;
          }
        }
      }

      return vm;
    }

    #endregion Pagination
  }
}
