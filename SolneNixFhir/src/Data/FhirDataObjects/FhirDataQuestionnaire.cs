using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;


namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Collects Questionnaire resources and maps each one to a QuestionnaireDto row; only
    /// Questionnaire instances are accepted.
    /// </summary>
    public class FhirDataQuestionnaire : IFhirDataObj
    {
        private List<Questionnaire> Questionnaires { get; set; }
        
        public FhirDataQuestionnaire()
        {
            Questionnaires = new List<Questionnaire>();
        }
        
        /// <summary>
        /// Adds a new resource to the list of resources of this type
        /// </summary>
        /// <param name="resource">Resource in question</param>
        /// <returns>Whether the resource was added</returns>
        public bool AddResource(Resource resource)
        {
            // Only Questionnaire instances are stored; any other resource, including null, returns
            // false and leaves the list unchanged.
            if (resource is Questionnaire res)
            {
                Questionnaires.Add(res);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Serialize resources to JSON
        /// </summary>
        /// <returns>JSON serialized string</returns>
        public string SerializeData(JsonSerializerOptions opts)
        {
            // Serializes the whole collection as one JSON array using the caller's options, so the
            // options decide naming and formatting.
            return JsonSerializer.Serialize(Questionnaires, typeof(List<Questionnaire>), opts);
        }
        
        /// <summary>
        /// MApps the saved questionnaires to the format that can be displayed
        /// in the table widget
        /// </summary>
        /// <returns>List of BaseDTOs</returns>
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> qr = new List<BaseDto>();

            // One row per stored questionnaire; the raw resource is kept on the row next to the
            // text columns derived from it.
            foreach (var q in Questionnaires)
            {
                // Put questionnaires into DTOs
                QuestionnaireDto newQ = new QuestionnaireDto()
                {
                    ID = q.Id,
                    FhirObjectType = FhirObjectType.Questionnaire,
                    FhirQuestionnaire = q,
                    BaseResource = q,
                    
                    FhirId = q.Id,
                    LastUpdated = q.Meta?.LastUpdated?.DateTime,
                    Identifiers = q.Identifier.IdentifierToString(),
                    Url = q.Url.MakeClickableLink(),
                    Name = q.Name,
                    Title = q.Title,
                    Status = q.Status?.ToString(),
                    Code = q.Code.CodingListToCellString(),
                    SubjectType = q.SubjectType?.Select(a => a.ToString()).ToList().ListToCellString(),
                    Publisher = q.Publisher,
                    Contact = q.Contact?.Select(a => a.Name?.ToString()).ToList().ListToCellString(),
                    Description = q.Description?.ToString(),
                    Purpose = q.Purpose?.ToString(),
                    Questions = q.Item?.Count,
                    QuestionsText = q.Item?.Select(a => a.Text?.ToString()).ToList().ListToCellString(),
                };
                qr.Add(newQ);
            }
            return qr;
        }
    }
}
