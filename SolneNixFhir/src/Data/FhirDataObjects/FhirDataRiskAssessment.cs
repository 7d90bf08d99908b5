/*
 * Stores RiskAssessment resources and turns them into either a JSON array or RiskAssessmentDto
 * objects. AddResource type-checks each incoming resource and appends matches to the private list.
 * SerializeData and MapToDto both walk that list as it stands at call time. The mapping flattens
 * coded fields into cell strings and subject and encounter links into reference DTOs.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataRiskAssessment : IFhirDataObj
    {
        #region Properties on Riskassessment

        private List<RiskAssessment> RiskAssessments { get; set; }
        #endregion
        /// <summary>
        /// The list is created here so that AddResource, SerializeData and MapToDto can all run
        /// without a null check.
        /// </summary>
        public FhirDataRiskAssessment()
        {
            RiskAssessments = new List<RiskAssessment>();
        }
        #region Add to Riskassessment
        public bool AddResource(Resource resource)
        {
            if (resource is RiskAssessment)
            {
                RiskAssessments.Add(resource as RiskAssessment);
                return true;
            }
            return false;
        }
        #endregion
        #region  Convert to json string
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(RiskAssessments, opts);
        }
        #endregion
        #region  Map to dto
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> output = new List<BaseDto>();
            foreach (RiskAssessment riskAssessment in RiskAssessments)
            {
                // Method and Code are single CodeableConcepts turned into cell strings, and
                // Occurrence goes through DataTypeObjectToString. Subject and Encounter become
                // reference DTOs. Identifiers is built from the whole Identifier list in one call.
                RiskAssessmentDto riskAssessmentDto = new RiskAssessmentDto
                {
                    ID = riskAssessment.Id,
                    FhirObjectType = FhirObjectType.RiskAssessment,
                    FhirRiskAssessment = riskAssessment,
                    BaseResource = riskAssessment,
                    FhirId = riskAssessment.Id,
                    Identifiers = riskAssessment.Identifier.IdentifierToString(),
                    LastUpdated = riskAssessment.Meta?.LastUpdated?.DateTime,
                    Status = riskAssessment.Status?.ToString(),
                    Method = riskAssessment.Method.CodeableConceptToCellString(),
                    Code = riskAssessment.Code.CodeableConceptToCellString(),
                    Occurrence = riskAssessment.Occurrence.DataTypeObjectToString(),
                    Subject = riskAssessment.Subject.ReferenceDtoFromObject(),
                    Encounter = riskAssessment.Encounter.ReferenceDtoFromObject()
                };
                output.Add(riskAssessmentDto);
            }
            return output;
        }
        #endregion

    }
}
