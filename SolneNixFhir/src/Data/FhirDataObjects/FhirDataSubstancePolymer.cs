/*
 * Holds SubstancePolymer resources added one by one and turns them into either JSON of the stored
 * FHIR objects or SubstancePolymerDto rows for display. Each output reflects the list as it is at
 * the time of the call.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataSubstancePolymer : IFhirDataObj
    {
        private List<SubstancePolymer> SubstancePolymers { get; set; }

        public FhirDataSubstancePolymer()
        {
            SubstancePolymers = new();
        }

        /// <summary>
        /// Stores the resource only when it is a SubstancePolymer; otherwise nothing changes and
        /// false is returned.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is SubstancePolymer substancePolymer)
            {
                SubstancePolymers.Add(substancePolymer);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Serializes the FHIR model objects themselves, not the DTOs, so an empty list yields an
        /// empty JSON array.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(SubstancePolymers, opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> dtoItems = new();

            SubstancePolymers.ForEach(substancePolymer =>
            {
                // Only the first Modification entry is kept, as the object itself, and a missing
                // or empty list gives null. ID and FhirId both carry the resource Id.
                var dtoItem = new SubstancePolymerDto()
                {
                    ID = substancePolymer.Id,
                    FhirObjectType = FhirObjectType.SubstancePolymer,
                    FhirSubstancePolymer = substancePolymer,
                    BaseResource = substancePolymer,
                    FhirId = substancePolymer.Id,
                    LastUpdated = substancePolymer.Meta?.LastUpdated?.DateTime,
                    Class = ToStringHelper.CodeableConceptToCellString(substancePolymer.Class),
                    Geometry = ToStringHelper.CodeableConceptToCellString(substancePolymer.Geometry),
                    CopolymerConnectivity = ToStringHelper.CodeableConceptsListToCellString(substancePolymer.CopolymerConnectivity),
                    Modification = substancePolymer.Modification?.FirstOrDefault()
                };

                dtoItems.Add(dtoItem);
            });

            return dtoItems;
        }
    }
}
