/*
 * Collects Substance resources in a list and exposes them in two ways: as JSON of the stored FHIR
 * objects, or as a list of DTOs with display strings. AddResource fills the list, so serializing
 * or mapping reflects only what was added before the call.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataSubstance : IFhirDataObj
    {
        private List<Substance> Substances { get; set; }
        public FhirDataSubstance()
        {
            Substances = new();
        }

        /// <summary>
        /// Accepts only Substance resources; any other type is not stored, and the method returns
        /// false.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is Substance substance)
            {
                Substances.Add(substance);
                return true;
            }
            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(Substances, opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> dtoItems = new();

            Substances.ForEach(substance =>
            {
                // Instances and Ingredients show a count only when there are two or more entries:
                // 3 instances give "3", while one, none or a missing list give an empty string.
                // Status and LastUpdated stay null when the resource lacks them.
                var dtoItem = new SubstanceDto()
                {
                    ID = substance.Id,
                    FhirObjectType = FhirObjectType.Substance,
                    FhirSubstance = substance,
                    BaseResource = substance,
                    FhirId = substance.Id,
                    Identifiers = ToStringHelper.IdentifierToString(substance.Identifier),
                    LastUpdated = substance.Meta?.LastUpdated?.DateTime,
                    Status = substance.Status?.ToString(),
                    Code = ToStringHelper.DataTypeObjectToString(substance.Code),
                    Category = ToStringHelper.CodeableConceptsListToCellString(substance.Category),
                    Instances = substance.Instance?.Count() > 1 ? substance.Instance?.Count().ToString() : string.Empty,
                    Ingredients = substance.Ingredient?.Count() > 1 ? substance.Ingredient?.Count().ToString() : string.Empty
                };

                dtoItems.Add(dtoItem);
            });

            return dtoItems;
        }
    }
}
