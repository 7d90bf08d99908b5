/*
 * Holds the resource grid's selection and sort state, and the search result it shows, with its
 * operation outcome and the count of included resources left out of the display.
 */
using SolneNix.App.Electron.Models;
using SolneNix.Fhir.Data.Dto.Core;
using DevExtreme.AspNet.Mvc;
using SolneNix.Fhir.Data.Constants.Enums;

namespace Cyvoto.Client.App.Models.Common;

public class ResourceDataGridState
{
    public string SelectedResourceKey { get; set; }
    public int SelectedResourceFhirObjectType { get; set; }
    public int? SelectedResourceKeyIndex { get; set; }
    public string SortDataField { get; set; }
    public string SortOrder { get; set; }
}

public class ResourceDataGridViewModel
{
    public SolneNix.App.Electron.Models.BaseResourceViewModel Resource { get; set; }
    public BaseResourceViewModel OperationOutcome { get; set; }
    public int ExcludedResourcesCount { get; set; }
    public string ExcludedResourcesCountStr
    {
        get
        {
            // Singular only for exactly 1: a count of 1 gives "1 resource of search mode ‘include’
            // not displayed", while 0 or 3 give "resources".
            var resourceWord = ExcludedResourcesCount == 1 ? "resource" : "resources";
            return $"{ExcludedResourcesCount} {resourceWord} of search mode ‘include’ not displayed";
        }
    }
    public bool IncludeIdSearch { get; set; }

}
