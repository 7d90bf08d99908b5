/*
 * Gathers DetectedIssue resources offered through AddResource into a private list that starts
 * empty and only grows. SerializeData writes that list as one JSON array. MapToDto walks the same
 * list in insertion order and builds a DetectedIssueDto for each entry, flattening codes,
 * identifiers and references into display values through shared helpers.
 */
using SolneNix.Fhir.Data.Helpers;
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataDetectedIssue : IFhirDataObj
    {
        private List<DetectedIssue> DetectedIssues { get; set; }
        public FhirDataDetectedIssue()
        {
            DetectedIssues = new List<DetectedIssue>();
        }
        /// <summary>
        /// The type check doubles as the filter: a null or differently typed resource yields false
        /// and leaves the list unchanged.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is DetectedIssue detectedIssue)
            {
                DetectedIssues.Add(detectedIssue);
                return true;
            }
            return false;
        }
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(DetectedIssues, opts);
        }

        public List<BaseDto?> MapToDto()
        {
            var ret = new List<BaseDto?>();
            foreach (var rec in DetectedIssues)
            {
                // Status and Severity become enum member names, or null when unset. Detail is
                // copied through as text, and each implicated reference becomes its own reference
                // DTO.
                var newRecord = new DetectedIssueDto()
                {
                    ID = rec.Id,
                    FhirObjectType = FhirObjectType.DetectedIssue,
                    FhirDetectedIssue = rec,
                    BaseResource = rec,
                    FhirId = rec.Id,
                    Identifiers = ToStringHelper.IdentifierToString(rec.Identifier),
                    LastUpdated = rec.Meta?.LastUpdated?.DateTime,
                    Status = rec.Status?.ToString(),
                    Code = ToStringHelper.CodeableConceptToCellString(rec.Code),
                    Severity = rec.Severity?.ToString(),
                    Detail = rec.Detail,
                    Patient = FhirResourceHelper.ReferenceDtoFromObject(rec.Patient),
                    Implicated = FhirResourceHelper.ReferencesDtoFromObjectList(rec.Implicated),
                };
                ret.Add(newRecord);
            }

            return ret;
        }
    }
}
