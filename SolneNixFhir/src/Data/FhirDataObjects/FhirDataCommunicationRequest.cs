/*
 * Collects CommunicationRequest resources and produces JSON or CommunicationRequestDto objects
 * from them. AddResource filters by type and appends to a private list, and SerializeData and
 * MapToDto both read that list without changing it. When mapped, each request keeps all of its
 * categories and media but only the content of its first payload.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataCommunicationRequest : IFhirDataObj
{
    /// <summary>
    /// Holds the requests in the order they were added, duplicates included.
    /// </summary>
    private List<CommunicationRequest> CommunicationRequests { get; set; }

    public FhirDataCommunicationRequest()
    {
        CommunicationRequests = new List<CommunicationRequest>();
    }

    public bool AddResource(Resource resource)
    {
        // A failed type test, including a null argument, returns false.
        if (resource is CommunicationRequest communicationRequest)
        {
            CommunicationRequests.Add(communicationRequest);
            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(CommunicationRequests, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var communicationRequestDtos = new List<BaseDto>();
        foreach (var communicationRequest in CommunicationRequests)
        {
            // Payload takes only the first payload's Content. A request with payloads [text A,
            // text B] maps to text A alone. A missing or empty payload list gives null before the
            // helper is called. Category and Medium pass every entry to the list helper. Subject
            // becomes a reference DTO through FhirResourceHelper.
            var communicationRequestDto = new CommunicationRequestDto
            {
                ID = communicationRequest.Id,
                FhirObjectType = FhirObjectType.CommunicationRequest,
                FhirCommunicationRequest = communicationRequest,
                BaseResource = communicationRequest,
                FhirId = communicationRequest.Id,
                Identifiers = ToStringHelper.IdentifierToString(communicationRequest.Identifier),
                LastUpdated = communicationRequest.Meta?.LastUpdated?.DateTime,
                Status = communicationRequest.Status?.ToString(),
                Category = ToStringHelper.CodeableConceptsListToCellString(communicationRequest.Category),
                Medium = ToStringHelper.CodeableConceptsListToCellString(communicationRequest.Medium),
                Payload = ToStringHelper.DataTypeObjectToString(communicationRequest.Payload?.FirstOrDefault()?.Content),
                Subject = FhirResourceHelper.ReferenceDtoFromObject(communicationRequest.Subject)
            };
            // Each request yields exactly one DTO, even if most of its fields are null.
            communicationRequestDtos.Add(communicationRequestDto);
        }

        return communicationRequestDtos;
    }
}
