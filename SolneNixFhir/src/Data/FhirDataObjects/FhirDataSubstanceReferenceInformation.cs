/*
 * Keeps SubstanceReferenceInformation resources in a list, serializes that list to JSON with
 * caller-supplied options, and maps each entry to a SubstanceReferenceInformationDto. Each DTO
 * keeps a reference to the original resource alongside a few copied fields.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataSubstanceReferenceInformation : IFhirDataObj
    {
        private List<SubstanceReferenceInformation> SubstanceReferenceInformations { get; set; }

        public FhirDataSubstanceReferenceInformation()
        {
            SubstanceReferenceInformations = new();
        }

        /// <summary>
        /// Resources of any other type are rejected with false and are not stored.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is SubstanceReferenceInformation substanceReferenceInformation)
            {
                SubstanceReferenceInformations.Add(substanceReferenceInformation);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Serializes the stored FHIR objects with the given options, rather than the mapped DTOs.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(SubstanceReferenceInformations, opts);
        }

        public List<BaseDto> MapToDto()
        {
            // Returns an empty list when nothing has been added.
            List<BaseDto> dtoItems = new();

            SubstanceReferenceInformations.ForEach(substanceReferenceInformation =>
            {
                // Comment is copied as is, without any helper formatting; LastUpdated is null when
                // Meta or its LastUpdated is absent.
                var dtoItem = new SubstanceReferenceInformationDto()
                {
                    ID = substanceReferenceInformation.Id,
                    FhirObjectType = FhirObjectType.SubstanceReferenceInformation,
                    FhirSubstanceReferenceInformation = substanceReferenceInformation,
                    BaseResource = substanceReferenceInformation,
                    FhirId = substanceReferenceInformation.Id,
                    LastUpdated = substanceReferenceInformation.Meta?.LastUpdated?.DateTime,
                    Comment = substanceReferenceInformation.Comment,
                };

                dtoItems.Add(dtoItem);
            });

            return dtoItems;
        }
    }
}
