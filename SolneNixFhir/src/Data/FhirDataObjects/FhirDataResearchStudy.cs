/*
 * Gathers ResearchStudy resources and exposes them either as one JSON array or as ResearchStudyDto
 * objects. Some DTO text fields are built by helper conversions. AddResource is the only writer of
 * the private list, while SerializeData and MapToDto read it without changing it. Those two can
 * therefore be called repeatedly and in either order.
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
    public class FhirDataResearchStudy : IFhirDataObj
    {
        #region Properties on Researchstudy

        private List<ResearchStudy> ResearchStudys { get; set; }

        #endregion

        public FhirDataResearchStudy()
        {
            ResearchStudys = new List<ResearchStudy>();
        }

        #region add resource to research study
        public bool AddResource(Resource resource)
        {
            if (resource is ResearchStudy)
            {
                ResearchStudys.Add(resource as ResearchStudy);
                return true;
            }
            return false;
        }
        #endregion

        #region Convert to json string
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(ResearchStudys, opts);
        }
        #endregion

        #region map to dto
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> output = new List<BaseDto>();
            // Produces one DTO per stored study, in the order AddResource received them.
            foreach (ResearchStudy researchStudy in ResearchStudys)
            {
                // PrimaryPurposeType and Phase are coded values rather than plain text, so they
                // pass through DataTypeObjectToString. Title and Description are taken as they
                // are. The study itself is set as both FhirResearchStudy and BaseResource.
                ResearchStudyDto researchStudyDto = new ResearchStudyDto
                {
                    ID = researchStudy.Id,
                    FhirObjectType = FhirObjectType.ResearchStudy,
                    FhirResearchStudy = researchStudy,
                    BaseResource = researchStudy,
                    FhirId = researchStudy.Id,
                    Identifiers = researchStudy.Identifier.IdentifierToString(),
                    LastUpdated = researchStudy.Meta?.LastUpdated?.DateTime,
                    Title = researchStudy.Title,
                    Status = researchStudy.Status?.ToString(),
                    PrimaryPurpose = researchStudy.PrimaryPurposeType.DataTypeObjectToString(),
                    Phase = researchStudy.Phase.DataTypeObjectToString(),
                    Description = researchStudy.Description
                };
                output.Add(researchStudyDto);
            }
            return output;
        }
        #endregion


    }
}
