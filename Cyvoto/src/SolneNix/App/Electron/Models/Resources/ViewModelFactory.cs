/*
 * Builds resource page models; both overloads create a ResourceViewModel, returned as its
 * BaseResourceViewModel base.
 */
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Dto.Core;
using SolneNix.Fhir.Dto;
using Cyvoto.Client.App.Models.Resources;

namespace SolneNix.App.Electron.Models.Resources;

public static class ViewModelFactory
{
    public static BaseResourceViewModel GetViewModel(FhirObjectType resourceType, ResourceDto dto)
    {
        return new ResourceViewModel(dto, resourceType);
    }

    public static BaseResourceViewModel GetViewModel(FhirObjectType resourceType, ResourceDto dto, List<BaseDto> includedResources)
    {
        // Passes the included resources through so the page can group them under the entries.
        return new ResourceViewModel(dto, resourceType, includedResources);
    }
}
