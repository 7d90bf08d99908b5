/*
 * Holds the Evidence resources added through AddResource and offers them as one JSON array or as a
 * list of EvidenceDto rows. The two output methods only read the private list. Their results
 * depend on what was added and in what order, not on which output is asked for first.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Collects Evidence resources; the mapping matches EventDefinition field for field.
    /// </summary>
    public class FhirDataEvidence : IFhirDataObj
    {
        /// <summary>
        /// Set in the constructor and only ever appended to; nothing here removes or clears
        /// entries.
        /// </summary>
        private List<Evidence> Evidences { get; set; }

        public FhirDataEvidence()
        {
            Evidences = new List<Evidence>();
        }

        public bool AddResource(Resource resource)
        {

            // Any resource not of type Evidence, null included, is left for other collectors.
            if (resource is Evidence obj)
            {
                Evidences.Add(obj);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // Serializes against the declared List<Evidence> type with the caller's options, so
            // output order is insertion order.
            return JsonSerializer.Serialize(Evidences, typeof(List<Evidence>), opts);
        }

        public List<BaseDto> MapToDto()
        {

            var returnList = new List<BaseDto>();

            // Status is optional and maps to null when missing, and Date is copied as the resource
            // holds it. LastUpdated drops the timestamp's offset, so 09:00+02:00 becomes 09:00.
            foreach (var evidences in Evidences)
            {

                // One DTO per resource; an empty collection gives an empty list, not null.
                var fhirDataEvidenceDto = new EvidenceDto

                {
                    ID = evidences.Id,
                    FhirObjectType = FhirObjectType.Evidence,
                    FhirEvidence = evidences,
                    BaseResource = evidences,
                    FhirId = evidences.Id,
                    Identifiers = ToStringHelper.IdentifierToString(evidences.Identifier),
                    LastUpdated = evidences.Meta?.LastUpdated?.DateTime,
                    Name = evidences.Name,
                    Title = evidences.Title,
                    Status = evidences.Status?.ToString(),
                    Publisher = evidences.Publisher,
                    Description = evidences.Description?.ToString(),
                    Date = evidences.Date


                };


                returnList.Add(fhirDataEvidenceDto);

            }

            return returnList;
        }

    }
}
