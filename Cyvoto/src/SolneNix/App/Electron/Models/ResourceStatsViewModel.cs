/*
 * Turns paging numbers into display text for a result page: TotalCountStr formats the total or
 * shows "(Unknown)", and Description picks a summary from RecordsFound, IsCustomQuery, the offsets
 * and the total. All values are plain settable properties, so the text follows whatever was last
 * assigned; the base resource view model fills them from the result dto and sets CurrentOffset to
 * 1.
 */
using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.App.Electron.Models;

/// <summary>
/// Paging state and summary text for a result page.
/// </summary>
public class ResourceStatsViewModel
{
    public string TotalCountStr
    {
        get
        {
            // -1 marks an unknown total.
            if (TotalCount == -1)
            {
                return "(Unknown)";
            }

            // N0 adds group separators with no decimals, so 12345 reads "12,345" under an English
            // culture.
            return TotalCount.ToString("N0");
        }
    }

    public bool IsCustomQuery { get; set; }
    public int TotalCount { get; set; }
    public int NextOffset { get; set; }
    public int CurrentOffset { get; set; }
    public int PreviousOffset { get; set; }
    public string NextUrl { get; set; }
    public string PreviousUrl { get; set; }
    public string SelfUrl { get; set; }
    public bool RecordsFound { get; set; }
    public string Version { get; set; }
    public FhirObjectType ResourceType { get; set; }
    public bool IncludeSearch { get; set; }
    public bool IsForwardPage { get; set; }

    public string Description
    {
        get
        {
            if (RecordsFound)
            {
                // A custom query shows only the total and the type, with no offset range.
                if (IsCustomQuery)
                {
                    if (TotalCount == 0)
                    {
                        return string.Empty;
                    }

                    var str = TotalCount > 1 ? "resources" : "resource";
                    // A total of 3 gives "3 {type} resources"; a total of 1 gives the singular
                    // "resource".
                    return string.Format("{0} {1} {2}", TotalCountStr, ResourceType.ToString(), str);
                }

                if (TotalCount == 0)
                {
                    return string.Empty;
                }

                // NextOffset -1 means there is no next page; otherwise the upper bound assumes 20
                // per page, e.g. offset 21 of 35 shows "21-35", of 100 shows "21-40".
                if (NextOffset != -1)
                {
                    var upper = TotalCount < CurrentOffset + 20 - 1 ? TotalCount : CurrentOffset + 20 - 1;
                    return string.Format("{3} resources {0}-{1} of {2}",
                        CurrentOffset.ToString("N0"),
                        upper.ToString("N0"),
                        TotalCountStr,
                        ResourceType.ToString());
                }

                // With no next page, the upper bound is the total itself, so offset 41 of 45 gives
                // "41-45 of 45".
                return string.Format("{3} resources {0}-{1} of {2}",
                    CurrentOffset.ToString("N0"),
                    TotalCount, TotalCountStr,
                    ResourceType.ToString());
            }

            // Without records found, a count is still shown only when above 1.
            if (TotalCount > 1)
            {
                var str = TotalCount > 1 ? "resources" : "resource";
                return string.Format("{0} {1} {2}", TotalCountStr, ResourceType.ToString(), str);
            }

            return "No resources found";
        }
    }
}
