/*
 * Gathers EvidenceVariable resources, and AddResource accepts only that type. They are exposed as
 * a JSON array or as EvidenceVariableDto rows. Each output walks the same private list in
 * insertion order and does not change it, so repeated calls give matching results until more
 * resources are added.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Collects EvidenceVariable resources; no Date is mapped here, unlike Evidence.
    /// </summary>
    public class FhirDataEvidenceVariable : IFhirDataObj
    {
        /// <summary>
        /// Only ever appended to; with no removal, it grows for as long as the collector lives.
        /// </summary>
        private List<EvidenceVariable> EvidenceVariables { get; set; }

        public FhirDataEvidenceVariable()
        {
            EvidenceVariables = new List<EvidenceVariable>();
        }

        public bool AddResource(Resource resource)
        {

            // Adding the same instance twice stores it twice and later maps it twice.
            if (resource is EvidenceVariable obj)
            {
                EvidenceVariables.Add(obj);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // Produces the current list as one JSON array; an empty collector gives an empty
            // array.
            return JsonSerializer.Serialize(EvidenceVariables, typeof(List<EvidenceVariable>), opts);
        }

        public List<BaseDto> MapToDto()
        {

            var returnList = new List<BaseDto>();

            // Description is assigned directly, without the ToString call used in the Evidence
            // mapping. A missing Status becomes null rather than an empty string.
            foreach (var evidenceVariables in EvidenceVariables)
            {

                // Meta is optional, so LastUpdated is reached through null-conditional access.
                var fhirDataEvidenceVariableDto = new EvidenceVariableDto

                {
                    ID = evidenceVariables.Id,
                    FhirObjectType = FhirObjectType.EvidenceVariable,
                    FhirEvidenceVariable = evidenceVariables,
                    BaseResource = evidenceVariables,
                    FhirId = evidenceVariables.Id,
                    Identifiers = ToStringHelper.IdentifierToString(evidenceVariables.Identifier),
                    LastUpdated = evidenceVariables.Meta?.LastUpdated?.DateTime,
                    Name = evidenceVariables.Name,
                    Title = evidenceVariables.Title,
                    Status = evidenceVariables.Status?.ToString(),
                    Publisher = evidenceVariables.Publisher,
                    Description = evidenceVariables.Description,


                };


                returnList.Add(fhirDataEvidenceVariableDto);

            }

            // Each call builds fresh DTOs, but they point at the same stored resources.
            return returnList;
        }

    }
}
