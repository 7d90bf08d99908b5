/*
 * Keeps every Flag resource passed to AddResource and can emit them as a JSON array or as one
 * FlagDto each. The private list is the only shared state. It is written only by AddResource and
 * read in insertion order by SerializeData and MapToDto, so outputs taken after more additions
 * include the new flags.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataFlag : IFhirDataObj
    {
        #region fields

        /// <summary>
        /// Initialized empty in the constructor. Entries are never removed, and the same Flag added
        /// twice appears twice in both outputs.
        /// </summary>
        private List<Flag> Flags { get; set; }

        #endregion

        #region constructors

        public FhirDataFlag()
        {
            Flags = new List<Flag>();
        }

        #endregion

        #region public methods

        // Add resource to collection
        public bool AddResource(Resource resource)
        {
            // Anything that is not a Flag, null included, returns false and leaves the list
            // unchanged.
            if (resource is Flag flag)
            {
                Flags.Add(flag);
                return true;
            }
            return false;
        }

        public string? SerializeData(JsonSerializerOptions opts)
        {
            // An empty collection serializes as "[]".
            return JsonSerializer.Serialize(Flags, typeof(List<Flag>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> retval = new List<BaseDto>();

            // Code and Period go through the generic data-type stringifier, while Category, being
            // a list, uses the list helper. Status becomes null when it is not set, because of the
            // null-conditional before ToString.
            foreach (var x in Flags)
            {
                // Map FHIR object to dto
                var flagDto = new FlagDto
                {
                    // Standard Fhir
                    ID = x.Id,
                    FhirObjectType = FhirObjectType.Flag,
                    FhirFlag = x,
                    BaseResource = x,
                    FhirId = x.Id,
                    Identifiers = ToStringHelper.IdentifierToString(x.Identifier),
                    LastUpdated = x.Meta?.LastUpdated?.DateTime,
                    Status = x.Status?.ToString(),
                    Code = ToStringHelper.DataTypeObjectToString(x.Code),
                    Category = ToStringHelper.CodeableConceptsListToCellString(x.Category),
                    Period = ToStringHelper.DataTypeObjectToString(x.Period),
                    Subject = FhirResourceHelper.ReferenceDtoFromObject(x.Subject),
                    Encounter = FhirResourceHelper.ReferenceDtoFromObject(x.Encounter),
                    Author = FhirResourceHelper.ReferenceDtoFromObject(x.Author)
                };

                retval.Add(flagDto);
            }

            // One DTO per stored flag; an empty list when there are none.
            return retval;
        }

        #endregion
    }
}
