/*
 * Collects OperationOutcome resources and exposes them as a JSON array or as OperationOutcomeDto
 * rows. Each row summarizes one outcome by its first issue plus the total issue count. Both
 * outputs read one private list that only AddResource fills, in insertion order.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataOperationOutcome : IFhirDataObj
    {
        private List<OperationOutcome> OperationOutcomes { get; set; }

        public FhirDataOperationOutcome()
        {
            OperationOutcomes = new List<OperationOutcome>();
        }

        /// <summary>
        /// Only an OperationOutcome is stored and true returned; any other type returns false and
        /// is not kept. No duplicate check is made.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is OperationOutcome ns)
            {
                OperationOutcomes.Add(ns);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Serializes the fhir data into JSON file string.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            // Serializing with the runtime list type writes every stored outcome as one JSON
            // array.
            return JsonSerializer.Serialize(OperationOutcomes, OperationOutcomes.GetType(), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> returnData = new List<BaseDto>();

            foreach (var item in OperationOutcomes)
            {
                // Only the first issue is shown, and only its first location. With three issues,
                // the row shows the first issue's severity, code, details and diagnostics, and
                // Count is "3". An empty Issue list leaves those fields null with Count "0"; a
                // null Issue list leaves Count null too.
                OperationOutcomeDto curDto = new OperationOutcomeDto
                {
                    ID = item.Id,
                    FhirObjectType = FhirObjectType.OperationOutcome,
                    FhirOperationOutcome = item,
                    BaseResource = item,
                    FhirId = item.Id,
                    LastUpdated = item.Meta?.LastUpdated?.DateTime,
                    Severity = item.Issue?.FirstOrDefault()?.Severity?.ToString(),
                    Code = item.Issue?.FirstOrDefault()?.Code?.ToString(),
                    Details = ToStringHelper.DataTypeObjectToString(item.Issue?.FirstOrDefault()?.Details),
                    Diagnostic = item.Issue?.FirstOrDefault()?.Diagnostics,
                    Location = item.Issue?.FirstOrDefault()?.Location?.FirstOrDefault(),
                    Count = item.Issue?.Count.ToString()
                };

                returnData.Add(curDto);
            }

            return returnData;
        }
    }
}
