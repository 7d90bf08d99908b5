/*
 * Keeps ResearchSubject resources added through AddResource in a private list. It serializes that
 * list to JSON or maps each entry to a ResearchSubjectDto. In the DTO, the Study, Individual and
 * Consent links become reference DTOs, and the Period is flattened by a helper. Any resource that
 * is not a ResearchSubject is turned away with false.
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
    public class FhirDataResearchSubject : IFhirDataObj
    {
        #region Properties on ResearchSubjects
        private List<ResearchSubject> ResearchSubjects { get; set; }

        #endregion

        public FhirDataResearchSubject()
        {
            ResearchSubjects = new List<ResearchSubject>();
        }
        #region Add to ResearchSubjects
        public bool AddResource(Resource resource)
        {
            if (resource is ResearchSubject)
            {
                ResearchSubjects.Add(resource as ResearchSubject);
                return true;
            }
            return false;
        }
        #endregion
        #region  Convert to json string with options
        public string SerializeData(JsonSerializerOptions opts)
        {
            // Serializes the typed ResearchSubject list, not the DTOs from MapToDto. The JSON
            // shape therefore depends on opts and on the resource classes.
            return JsonSerializer.Serialize(ResearchSubjects, opts);
        }
        #endregion
        #region Map to dto
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> output = new List<BaseDto>();
            foreach (ResearchSubject researchSubject in ResearchSubjects)
            {
                // Period is converted with DataTypeObjectToString. Study, Individual and Consent
                // each pass through ReferenceDtoFromObject, so the DTO holds values built from the
                // references rather than the Reference objects themselves.
                ResearchSubjectDto researchSubjectDto = new ResearchSubjectDto
                {
                    ID = researchSubject.Id,
                    FhirObjectType = FhirObjectType.ResearchSubject,
                    FhirResearchSubject = researchSubject,
                    BaseResource = researchSubject,
                    FhirId = researchSubject.Id,
                    Identifiers = researchSubject.Identifier.IdentifierToString(),
                    LastUpdated = researchSubject.Meta?.LastUpdated?.DateTime,
                    Status = researchSubject.Status?.ToString(),
                    Period = researchSubject.Period.DataTypeObjectToString(),
                    Study = researchSubject.Study.ReferenceDtoFromObject(),
                    Individual = researchSubject.Individual.ReferenceDtoFromObject(),
                    Consent = researchSubject.Consent.ReferenceDtoFromObject()
                };
                output.Add(researchSubjectDto);
            }
            return output;
        }
        #endregion
    }
}
