using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;


namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Collects Provenance resources and turns each one into a ProvenanceDto row for the table
    /// widget; resources of any other type are refused by AddResource.
    /// </summary>
    public class FhirDataProvenance : IFhirDataObj
    {
        private List<Provenance> Provenances { get; set; }
        
        public FhirDataProvenance()
        {
            Provenances = new List<Provenance>();
        }
        
        /// <summary>
        /// Adds a new resource to the list of resources of this type
        /// </summary>
        /// <param name="resource">Resource in question</param>
        /// <returns>Whether the resource was added</returns>
        public bool AddResource(Resource resource)
        {
            // The type test both filters and casts, so a null or non-Provenance resource is never
            // stored and the caller gets false instead of an exception.
            if (resource is Provenance res)
            {
                Provenances.Add(res);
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
            // Passing the list type explicitly makes the output a JSON array of the stored items
            // in the order they were added.
            return JsonSerializer.Serialize(Provenances, typeof(List<Provenance>), opts);
        }
        
        /// <summary>
        /// MApps the saved provenances to the format that can be displayed
        /// in the table widget
        /// </summary>
        /// <returns>List of BaseDTOs</returns>
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> apt = new List<BaseDto>();

            // Yields one row per stored provenance in insertion order; with nothing stored the
            // result is an empty list, not null.
            foreach (var prov in Provenances)
            {
                // Put provenances into DTOs
                ProvenanceDto newProv = new ProvenanceDto()
                {
                    ID = prov.Id,
                    FhirObjectType = FhirObjectType.Provenance,
                    FhirProvenance = prov,
                    BaseResource = prov,
                    
                    FhirId = prov.Id,
                    LastUpdated = prov.Meta?.LastUpdated?.DateTime,
                    Occurred = prov.Occurred.DataTypeObjectToString(),
                    Recorded = prov.Recorded?.DateTime.ToShortDateString(),
                    Policy = prov.Policy?.ToList().ListToCellString(),
                    Reason = prov.Reason.CodeableConceptsListToCellString(),
                    Activity = prov.Activity.DataTypeObjectToString(),
                    Location = prov.Location.ReferenceDtoFromObject(),
                    Target = prov.Target.ReferencesDtoFromObjectList(),
                    Entities = prov.Entity?
                        .Select(a => a.What).ToList().ReferencesDtoFromObjectList(),
                    Agents = prov.Agent?
                        .Select(a => a.Who).ToList().ReferencesDtoFromObjectList(),
                };
                apt.Add(newProv);
            }
            return apt;
        }
    }
}
