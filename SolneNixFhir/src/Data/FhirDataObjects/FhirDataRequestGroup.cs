using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;


namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Collects RequestGroup resources and maps each one to a RequestGroupDto row with status,
    /// intent, code and subject.
    /// </summary>
    public class FhirDataRequestGroup : IFhirDataObj
    {
        private List<RequestGroup> RequestGroups { get; set; }
        
        public FhirDataRequestGroup()
        {
            RequestGroups = new List<RequestGroup>();
        }
        
        /// <summary>
        /// Adds a new resource to the list of resources of this type
        /// </summary>
        /// <param name="resource">Resource in question</param>
        /// <returns>Whether the resource was added</returns>
        public bool AddResource(Resource resource)
        {
            // Only RequestGroup instances are stored; any other resource returns false and is not
            // kept.
            if (resource is RequestGroup res)
            {
                RequestGroups.Add(res);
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
            // Writes all stored request groups as one JSON array, in the order they were added.
            return JsonSerializer.Serialize(RequestGroups, typeof(List<RequestGroup>), opts);
        }
        
        /// <summary>
        /// MApps the saved request groups to the format that can be displayed
        /// in the table widget
        /// </summary>
        /// <returns>List of BaseDTOs</returns>
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> pt = new List<BaseDto>();

            // One row per stored request group; an empty collection gives an empty list.
            foreach (var protocol in RequestGroups)
            {
                // Put request groups into DTOs
                RequestGroupDto newP = new RequestGroupDto()
                {
                    ID = protocol.Id,
                    FhirObjectType = FhirObjectType.RequestGroup,
                    FhirRequestGroup = protocol,
                    BaseResource = protocol,
                    
                    FhirId = protocol.Id,
                    LastUpdated = protocol.Meta?.LastUpdated?.DateTime,
                    Identifiers = protocol.Identifier.IdentifierToString(),
                    Status = protocol.Status?.ToString(),
                    Intent = protocol.Intent?.ToString(),
                    Code = protocol.Code.CodeableConceptToCellString(),
                    Subject = protocol.Subject.ReferenceDtoFromObject(),
                };
                pt.Add(newP);
            }
            return pt;
        }
    }
}
