/*
 * Collects CoverageEligibilityResponse resources one at a time and later turns the whole
 * collection into either a JSON array through SerializeData or one display DTO per resource
 * through MapToDto. The private list is the only state. The constructor creates it empty and
 * nothing removes from it, so both outputs reflect every resource accepted so far, in the order it
 * was added.
 */
using SolneNix.Fhir.Data.Helpers;
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataCoverageEligibilityResponse : IFhirDataObj
    {
        private List<CoverageEligibilityResponse> CoverageEligibilityResponses { get; set; }
        public FhirDataCoverageEligibilityResponse()
        {
            CoverageEligibilityResponses = new List<CoverageEligibilityResponse>();
        }
        /// <summary>
        /// Stores the resource only when it is a CoverageEligibilityResponse and returns true. Any
        /// other type, or null, is rejected with false. Nothing checks for duplicates, so the same
        /// instance offered twice is stored and mapped twice.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is CoverageEligibilityResponse coverageEligibilityResponse)
            {
                CoverageEligibilityResponses.Add(coverageEligibilityResponse);
                return true;
            }
            return false;
        }
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(CoverageEligibilityResponses, opts);
        }

        public List<BaseDto?> MapToDto()
        {
            var ret = new List<BaseDto?>();
            foreach (var rec in CoverageEligibilityResponses)
            {
                // LastUpdated stays null when Meta or its LastUpdated is absent. Status becomes
                // the enum member name, or null when unset. Purpose values are joined with ", ":
                // two purposes give "A, B", and none gives an empty string.
                var newRecord = new CoverageEligibilityResponseDto()
                {
                    ID = rec.Id,
                    FhirObjectType = FhirObjectType.CoverageEligibilityResponse,
                    FhirCoverageEligibilityResponse = rec,
                    BaseResource = rec,
                    FhirId = rec.Id,
                    Identifiers = ToStringHelper.IdentifierToString(rec.Identifier),
                    LastUpdated = rec.Meta?.LastUpdated?.DateTime,
                    Status = rec.Status?.ToString(),
                    Purpose = string.Join(", ", rec.Purpose.Select(a => a.ToString())),
                    Serviced = ToStringHelper.DataTypeObjectToString(rec.Serviced),
                    Created = rec.Created,
                    Patient = FhirResourceHelper.ReferenceDtoFromObject(rec.Patient),
                    Request = FhirResourceHelper.ReferenceDtoFromObject(rec.Request),

                };
                // One DTO is added per stored resource, so the result is empty when nothing was
                // added.
                ret.Add(newRecord);
            }

            return ret;
        }
    }
}
