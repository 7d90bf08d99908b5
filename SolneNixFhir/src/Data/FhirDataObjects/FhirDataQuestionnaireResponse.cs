using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;


namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Collects QuestionnaireResponse resources and maps each one to a QuestionnaireResponseDto row
    /// for the table view.
    /// </summary>
    public class FhirDataQuestionnaireResponse : IFhirDataObj
    {
        private List<QuestionnaireResponse> QuestionnaireResponses { get; set; }

        public FhirDataQuestionnaireResponse()
        {
            QuestionnaireResponses = new List<QuestionnaireResponse>();
        }
        
        /// <summary>
        /// Adds a new resource to the list of resources of this type
        /// </summary>
        /// <param name="resource">Resource in question</param>
        /// <returns>Whether the resource was added</returns>
        public bool AddResource(Resource resource)
        {
            // Non-matching or null resources are rejected with false, so a caller can offer one
            // resource to several collectors in turn.
            if (resource is QuestionnaireResponse res)
            {
                QuestionnaireResponses.Add(res);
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
            // Output is a JSON array of every stored response, in the order they were added.
            return JsonSerializer.Serialize(QuestionnaireResponses, typeof(List<QuestionnaireResponse>), opts);
        }
        
        /// <summary>
        /// MApps the saved questionnaire responses to the format that can be displayed
        /// in the table widget
        /// </summary>
        /// <returns>List of BaseDTOs</returns>
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> qr = new List<BaseDto>();

            // Count falls back to 0 when a response has no items, whereas the Questions text is
            // left null in that case.
            foreach (var q in QuestionnaireResponses)
            {
                // Put questionnaire responses into DTOs
                QuestionnaireResponseDto newQr = new QuestionnaireResponseDto()
                {
                    ID = q.Id,
                    FhirObjectType = FhirObjectType.QuestionnaireResponse,
                    FhirQuestionnaireResponse = q,
                    BaseResource = q,
                   
                    FhirId = q.Id,
                    LastUpdated = q.Meta?.LastUpdated?.DateTime,
                    Identifiers = q.Identifier?.Value,
                    Status = q.Status?.ToString(),
                    Count = q.Item?.Count ?? 0,
                    Questions = q.Item?.Select(a => a.Text?.ToString()).ToList().ListToCellString(),
                    Questionnaire = q.Questionnaire.MakeClickableLink(),
                    BasedOn = q.BasedOn.ReferencesDtoFromObjectList(),
                    PartOf = q.PartOf.ReferencesDtoFromObjectList(),
                    Subject = q.Subject.ReferenceDtoFromObject(),
                    Encounter = q.Encounter.ReferenceDtoFromObject(),
                    Author = q.Author.ReferenceDtoFromObject(),
                    Source = q.Source.ReferenceDtoFromObject(),
                };
                qr.Add(newQr);
            }
            return qr;
        }
    }
}
