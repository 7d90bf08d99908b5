/*
 * Result of a resource query: the main resource, any operation outcome, the included resources and
 * a count of excluded ones, each starting empty so none starts null.
 */
using SolneNix.Fhir.Data.Dto.Core;

namespace Cyvoto.Client.Fhir.Data.Dto.Common;
public class QueryResourceResponse
{
    public QueryResourceResponse()
    {
        Resource = new ResourceDto();
        OperationOutcome = new ResourceDto();
        IncludedResources = new List<ResourceDto>();
    }

    public ResourceDto Resource { get; set; }
    public ResourceDto OperationOutcome { get; set; }
    public List<ResourceDto> IncludedResources { get; set; }
    public int ExcludedResourcesCount { get; set; }
}
