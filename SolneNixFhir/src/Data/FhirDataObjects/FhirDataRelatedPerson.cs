using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;


namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Collects RelatedPerson resources and maps each one to a RelatedPersonDto row with name,
    /// address, phone and patient reference.
    /// </summary>
    public class FhirDataRelatedPerson : IFhirDataObj
    {
        private List<RelatedPerson> RelatedPersons { get; set; }
        
        public FhirDataRelatedPerson()
        {
            RelatedPersons = new List<RelatedPerson>();
        }
        
        /// <summary>
        /// Adds a new resource to the list of resources of this type
        /// </summary>
        /// <param name="resource">Resource in question</param>
        /// <returns>Whether the resource was added</returns>
        public bool AddResource(Resource resource)
        {
            // Only RelatedPerson instances are stored; anything else returns false.
            if (resource is RelatedPerson res)
            {
                RelatedPersons.Add(res);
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
            // Serializes all stored related persons as a single JSON array using the given
            // options.
            return JsonSerializer.Serialize(RelatedPersons, typeof(List<RelatedPerson>), opts);
        }
        
        /// <summary>
        /// MApps the saved related persons to the format that can be displayed
        /// in the table widget
        /// </summary>
        /// <returns>List of BaseDTOs</returns>
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> qr = new List<BaseDto>();

            // Phone takes the first telecom entry whose system is phone, so later numbers and
            // other contact kinds such as email are not shown.
            foreach (var r in RelatedPersons)
            {
                // Put related persons into DTOs
                RelatedPersonDto newR = new RelatedPersonDto()
                {
                    ID = r.Id,
                    FhirObjectType = FhirObjectType.RelatedPerson,
                    FhirRelatedPerson = r,
                    BaseResource = r,
                    
                    FhirId = r.Id,
                    LastUpdated = r.Meta?.LastUpdated?.DateTime,
                    Identifiers = r.Identifier.IdentifierToString(),
                    Active = r.Active?.ToString(),
                    Relationship = r.Relationship.CodeableConceptsListToCellString(),
                    Name = r.Name.HumanNamesToCellString(),
                    Address = r.Address.AddressToString(null),
                    Phone = r.Telecom?.FirstOrDefault(a => a.System == ContactPoint.ContactPointSystem.Phone)?.Value,
                    Patient = r.Patient.ReferenceDtoFromObject(),
                };
                qr.Add(newR);
            }
            return qr;
        }
    }
}
