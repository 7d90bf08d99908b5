/*
 * Stores Communication resources and renders them as JSON or as CommunicationDto objects.
 * AddResource appends matching resources to a private list, which SerializeData serializes whole
 * and MapToDto walks to build one DTO per communication. Repeating elements such as Category and
 * Medium are passed to the string helper as whole lists, not reduced to their first entry.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataCommunication : IFhirDataObj
{
    /// <summary>
    /// The list shares its objects with the caller and with each DTO built from it.
    /// </summary>
    private List<Communication> Communications { get; set; }

    public FhirDataCommunication()
    {
        Communications = new List<Communication>();
    }

    public bool AddResource(Resource resource)
    {
        // Returns true only for a Communication; null and other types give false.
        if (resource is Communication communication)
        {
            Communications.Add(communication);
            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        // Uses the options passed in by the caller, so naming and formatting depend on them.
        return JsonSerializer.Serialize(Communications, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var communicationDtos = new List<BaseDto>();
        foreach (var communication in Communications)
        {
            // Category and Medium each hand the full list to CodeableConceptsListToCellString, so
            // a communication with two categories contributes both. Sent and Received go through
            // DataTypeObjectToString instead of being copied. Status stays null when it is unset.
            var communicationDto = new CommunicationDto
            {
                ID = communication.Id,
                FhirObjectType = FhirObjectType.Communication,
                FhirCommunication = communication,
                BaseResource = communication,
                FhirId = communication.Id,
                Identifiers = ToStringHelper.IdentifierToString(communication.Identifier),
                LastUpdated = communication.Meta?.LastUpdated?.DateTime,
                Status = communication.Status?.ToString(),
                Category = ToStringHelper.CodeableConceptsListToCellString(communication.Category),
                Medium = ToStringHelper.CodeableConceptsListToCellString(communication.Medium),
                Sent = ToStringHelper.DataTypeObjectToString(communication.Sent),
                Received = ToStringHelper.DataTypeObjectToString(communication.Received),
                Subject = FhirResourceHelper.ReferenceDtoFromObject(communication.Subject)
            };
            communicationDtos.Add(communicationDto);
        }

        return communicationDtos;
    }
}
