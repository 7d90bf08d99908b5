/*
 * Collects SubstanceProtein resources through AddResource, which rejects other types with false.
 * It exposes them two ways: SerializeData writes the whole list as a JSON array, and MapToDto
 * yields one SubstanceProteinDto per record in insertion order. Both outputs reflect whatever has
 * been added so far, so no call order is needed.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Holds only SubstanceProtein resources; each becomes one row in MapToDto.
    /// </summary>
    public class FhirDataSubstanceProtein : IFhirDataObj
    {
        /// <summary>
        /// Never cleared or replaced after construction, so repeated AddResource calls keep
        /// accumulating records.
        /// </summary>
        private List<SubstanceProtein> SubstanceProteins { get; set; }

        public FhirDataSubstanceProtein()
        {
            SubstanceProteins = new();
        }

        /// <summary>
        /// Returns false for any other resource type so it is not stored here.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is SubstanceProtein substanceProtein)
            {
                SubstanceProteins.Add(substanceProtein);
                return true;
            }
            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(SubstanceProteins, opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> dtoItems = new();

            SubstanceProteins.ForEach(substanceProtein =>
            {
                // DisulfideLinkage entries are joined with a bare comma, so "A" and "B" give "A,B"
                // and an empty list gives an empty string; NumberOfSubUnits stays null when the
                // resource has no subunit count.
                var dtoItem = new SubstanceProteinDto()
                {
                    ID = substanceProtein.Id,
                    FhirObjectType = FhirObjectType.SubstanceProtein,
                    FhirSubstanceProtein = substanceProtein,
                    BaseResource = substanceProtein,
                    FhirId = substanceProtein.Id,
                    LastUpdated = substanceProtein.Meta?.LastUpdated?.DateTime,
                    SequenceType = ToStringHelper.DataTypeObjectToString(substanceProtein.SequenceType),
                    NumberOfSubUnits = substanceProtein.NumberOfSubunits?.ToString(),
                    DisulfideLinkage = string.Join(',', substanceProtein.DisulfideLinkage),
                };

                dtoItems.Add(dtoItem);
            });

            return dtoItems;
        }
    }
}
