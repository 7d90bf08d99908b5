/*
 * Gathers FamilyMemberHistory resources and exposes them either as serialized JSON or as display
 * DTOs. AddResource fills a private list and rejects any other type. SerializeData and MapToDto
 * only read that list, so they can be called repeatedly and in any order, and each reflects all
 * resources added before the call.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataFamilyMemberHistory : IFhirDataObj
    {
        #region fields

        /// <summary>
        /// Starts empty in the constructor. Each accepted resource is appended, including repeats
        /// of one already held.
        /// </summary>
        private List<FamilyMemberHistory> FamilyMemberHistorys { get; set; }

        #endregion

        #region constructors

        public FhirDataFamilyMemberHistory()
        {
            FamilyMemberHistorys = new List<FamilyMemberHistory>();
        }

        #endregion

        #region public methods

        // Add resource to collection
        public bool AddResource(Resource resource)
        {
            // A null argument or any other resource type fails this pattern, so the method returns
            // false and adds nothing.
            if (resource is FamilyMemberHistory familyMemberHistory)
            {
                FamilyMemberHistorys.Add(familyMemberHistory);
                return true;
            }
            return false;
        }

        public string? SerializeData(JsonSerializerOptions opts)
        {
            // The output is always a JSON array of the collected resources, "[]" when the list is
            // empty.
            return JsonSerializer.Serialize(FamilyMemberHistorys, typeof(List<FamilyMemberHistory>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> retval = new List<BaseDto>();

            // For each resource, only each condition entry's Code reaches the DTO. If Condition is
            // null, the null-conditional makes the whole argument null instead of throwing.
            // LastUpdated is likewise null when either Meta or its LastUpdated is missing.
            foreach (var x in FamilyMemberHistorys)
            {
                // Map FHIR object to dto
                var familyMemberHistoryDto = new FamilyMemberHistoryDto
                {
                    // Standard Fhir
                    ID = x.Id,
                    FhirObjectType = FhirObjectType.FamilyMemberHistory,
                    FhirFamilyMemberHistory = x,
                    BaseResource = x,
                    FhirId = x.Id,
                    Identifiers = ToStringHelper.IdentifierToString(x.Identifier),
                    LastUpdated = x.Meta?.LastUpdated?.DateTime,
                    Status = x.Status?.ToString(),
                    Name = x.Name,
                    Relationship = ToStringHelper.DataTypeObjectToString(x.Relationship),
                    Condition = ToStringHelper.CodeableConceptsListToCellString(x.Condition?.Select(a => a.Code).ToList()),
                    Age = ToStringHelper.DataTypeObjectToString(x.Age),
                    Patient = FhirResourceHelper.ReferenceDtoFromObject(x.Patient)
                };

                retval.Add(familyMemberHistoryDto);
            }

            // Returns an empty list rather than null when no resources were added.
            return retval;
        }

        #endregion
    }
}
