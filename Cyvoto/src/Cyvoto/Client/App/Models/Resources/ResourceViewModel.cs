/*
 * Subclass of BaseResourceViewModel that adds no members; both constructors hand the resource type
 * and DTO to the base, one passing null for included resources and one passing the given list.
 */
using SolneNix.App.Electron.Models;

namespace Cyvoto.Client.App.Models.Resources
{
    public class ResourceViewModel : BaseResourceViewModel
    {
        public ResourceViewModel(SolneNix.Fhir.Data.Dto.Core.ResourceDto dto,
            SolneNix.Fhir.Data.Constants.Enums.FhirObjectType resourceType)
            : base(resourceType, dto, null)
        {
        }

        public ResourceViewModel(SolneNix.Fhir.Data.Dto.Core.ResourceDto dto,
            SolneNix.Fhir.Data.Constants.Enums.FhirObjectType resourceType, List<SolneNix.Fhir.Dto.BaseDto> includedResources)
            : base(resourceType, dto, includedResources)
        {
        }
    }
}
