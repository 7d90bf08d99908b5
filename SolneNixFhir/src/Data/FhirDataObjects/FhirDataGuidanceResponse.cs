/*
 * Holds GuidanceResponse resources received through AddResource and offers them as serialized JSON
 * or as GuidanceResponseDto rows. The private list is the single piece of shared state. Only
 * AddResource writes to it, and only for this resource type. SerializeData and MapToDto read every
 * stored response in insertion order.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataGuidanceResponse : IFhirDataObj
    {
        #region fields

        /// <summary>
        /// Starts empty in the constructor and only grows; the same response added twice is held
        /// twice.
        /// </summary>
        private List<GuidanceResponse> GuidanceResponses { get; set; }

        #endregion

        #region constructors

        public FhirDataGuidanceResponse()
        {
            GuidanceResponses = new List<GuidanceResponse>();
        }

        #endregion

        #region public methods

        // Add resource to collection
        public bool AddResource(Resource resource)
        {
            // Null or a resource of another type fails the pattern, so the call returns false
            // without touching the list.
            if (resource is GuidanceResponse guidanceResponse)
            {
                GuidanceResponses.Add(guidanceResponse);
                return true;
            }
            return false;
        }

        public string? SerializeData(JsonSerializerOptions opts)
        {
            // The JSON is an array of all stored responses, "[]" when there are none.
            return JsonSerializer.Serialize(GuidanceResponses, typeof(List<GuidanceResponse>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> retval = new List<BaseDto>();

            // OccurrenceDateTime is passed to the DTO as is, with no helper. Subject and Encounter
            // become reference DTOs, and LastUpdated is null when Meta or its timestamp is absent.
            foreach (var x in GuidanceResponses)
            {
                // Map FHIR object to dto
                var guidanceResponseDto = new GuidanceResponseDto
                {
                    // Standard Fhir
                    ID = x.Id,
                    FhirObjectType = FhirObjectType.GuidanceResponse,
                    FhirGuidanceResponse = x,
                    BaseResource = x,
                    FhirId = x.Id,
                    Identifiers = ToStringHelper.IdentifierToString(x.Identifier),
                    LastUpdated = x.Meta?.LastUpdated?.DateTime,
                    Status = x.Status?.ToString(),
                    OccurrenceDateTime = x.OccurrenceDateTime,
                    Subject = FhirResourceHelper.ReferenceDtoFromObject(x.Subject),
                    Encounter = FhirResourceHelper.ReferenceDtoFromObject(x.Encounter)
                };

                retval.Add(guidanceResponseDto);
            }

            // Empty list when nothing was added.
            return retval;
        }

        #endregion
    }
}
