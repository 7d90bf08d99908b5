/*
 * Gathers InsurancePlan resources and exposes them as JSON or as display DTOs, one per stored
 * plan. AddResource accepts only InsurancePlan instances into a private list and ignores other
 * types. SerializeData and MapToDto both read that list in insertion order, so they must be called
 * after the resources have been added.
 */
using Enums = SolneNix.Fhir.Data.Constants.Enums;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataInsurancePlan : IFhirDataObj
    {
        private List<InsurancePlan> InsurancePlans { get; set; }

        public FhirDataInsurancePlan()
        {
            InsurancePlans = new List<InsurancePlan>();
        }

        /// <summary>
        /// A non-matching resource gets false and is not stored. A plan added twice is kept twice.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is InsurancePlan ip)
            {
                InsurancePlans.Add(ip);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(InsurancePlans, opts);
        }

        /// <summary>
        /// Builds a new DTO list on each call. Each DTO holds the stored InsurancePlan object
        /// itself in FhirInsurancePlan and BaseResource, so changes made through a DTO show up in
        /// later serialization.
        /// </summary>
        public List<BaseDto> MapToDto()
        {
            var retVal = new List<BaseDto>();

            foreach (var fip in InsurancePlans)
            {
                // Meta and Status are guarded with ?., but Identifier, Period, Type, OwnedBy and
                // CoverageArea go to the helpers unchecked, so any null handling for them rests
                // with those helpers.
                var ip = new InsurancePlanDto
                {
                    ID = fip.Id,
                    FhirObjectType = Enums.FhirObjectType.InsurancePlan,
                    FhirInsurancePlan = fip,
                    BaseResource = fip,
                    FhirId = fip.Id,
                    LastUpdated = fip.Meta?.LastUpdated?.DateTime,
                    Status = fip.Status?.ToString(),
                    Name = fip.Name,
                    Identifiers = fip.Identifier.IdentifierToString(),
                    Period = fip.Period.DataTypeObjectToString(),
                    Type = fip.Type.CodeableConceptsListToCellString(),
                    OwnedBy = fip.OwnedBy.ReferenceDtoFromObject(),
                    CoverageArea = fip.CoverageArea.ReferencesDtoFromObjectList()
                };

                retVal.Add(ip);
            }

            return retVal;
        }
    }
}
