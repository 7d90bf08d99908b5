/*
 * Collects FHIR ServiceRequest resources and turns them into either a JSON string or table-ready
 * DTOs. Callers feed resources through AddResource, which keeps only ServiceRequests and reports
 * whether each one was accepted. SerializeData and MapToDto both read the same private list, so a
 * resource appears in their output only if it was added before the call. Nothing removes entries,
 * so adding the same resource twice stores it twice.
 */
using System.Text.Json;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataServiceRequest : IFhirDataObj
{
    /// <summary>
    /// Holds the accepted resources in the order they were added; the constructor creates it empty,
    /// so the other methods never see null.
    /// </summary>
    private List<ServiceRequest> ServiceRequests { get; set; }

    public FhirDataServiceRequest()
    {
        ServiceRequests = new List<ServiceRequest>();
    }

    public bool AddResource(Resource resource)
    {
        // A null resource or any other resource type fails the pattern, so the method returns
        // false and leaves the list unchanged.
        if (resource is not ServiceRequest serviceRequest) return false;
        
        ServiceRequests.Add(serviceRequest);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(ServiceRequests, opts);
    }
    
    public List<BaseDto> MapToDto()
    {
        var listToReturn = new List<BaseDto>();

        // Builds one DTO per stored resource, in insertion order; an empty list gives an empty
        // result.
        foreach (var entry in ServiceRequests)
        {
            // ID and FhirId both take the resource id, and LastUpdated is null when Meta or its
            // timestamp is missing. Code is a single concept, so it is wrapped in a one-item list
            // to reuse the list formatter.
            var dtoToAdd = new ServiceRequestDto
            {
                ID = entry.Id,
                FhirObjectType = FhirObjectType.ServiceRequest,
                FhirServiceRequest = entry,
                BaseResource = entry,
                FhirId = entry.Id,
                LastUpdated = entry.Meta?.LastUpdated?.DateTime,
                Identifiers = ToStringHelper.IdentifierToString(entry.Identifier),
                Status = entry.Status?.ToString(),
                Intent = entry.Intent?.ToString(),
                Category = ToStringHelper.CodeableConceptsListToCellString(entry.Category),
                Occurrence = ToStringHelper.DataTypeObjectToString(entry.Occurrence),
                Code = ToStringHelper.CodeableConceptsListToCellString(new List<CodeableConcept> { entry.Code }),
                Subject = FhirResourceHelper.ReferenceDtoFromObject(entry.Subject),
                Performer = FhirResourceHelper.ReferencesDtoFromObjectList(entry.Performer)
            };
            
            listToReturn.Add(dtoToAdd);
        }
        
        return listToReturn;
    }
}
