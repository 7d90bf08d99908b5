/*
 * Accumulates ClaimResponse resources and offers them as a JSON array or as ClaimResponseDto
 * objects. AddResource is the only method here that adds to the private list, and SerializeData
 * and MapToDto read it without changing it. A response with several totals is reduced to its first
 * one when mapped.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataClaimResponse : IFhirDataObj
{
    /// <summary>
    /// Stores accepted ClaimResponse instances in insertion order; only the constructor assigns the
    /// list.
    /// </summary>
    private List<ClaimResponse> ClaimResponses { get; set; }

    public FhirDataClaimResponse()
    {
        ClaimResponses = new List<ClaimResponse>();
    }

    public bool AddResource(Resource resource)
    {
        // Returns false for null or any other resource type, so mixed input can be offered without
        // filtering first.
        if (resource is ClaimResponse claimResponse)
        {
            ClaimResponses.Add(claimResponse);
            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(ClaimResponses, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var claimResponseDtos = new List<BaseDto>();
        foreach (var claimResponse in ClaimResponses)
        {
            // Total takes only the first entry of the Total list. For totals [submitted 100,
            // benefit 80], only the 100 amount is converted. An empty or missing list gives null
            // before the helper is called. Use and Status become enum member names, or null when
            // unset.
            var claimResponseDto = new ClaimResponseDto
            {
                ID = claimResponse.Id,
                FhirObjectType = FhirObjectType.ClaimResponse,
                FhirClaimResponse = claimResponse,
                BaseResource = claimResponse,
                FhirId = claimResponse.Id,
                Identifiers = ToStringHelper.IdentifierToString(claimResponse.Identifier),
                LastUpdated = claimResponse.Meta?.LastUpdated?.DateTime,
                Status = claimResponse.Status?.ToString(),
                Type = ToStringHelper.DataTypeObjectToString(claimResponse.Type),
                Use = claimResponse.Use?.ToString(),
                Created = claimResponse.Created,
                Total = ToStringHelper.DataTypeObjectToString(claimResponse.Total?.FirstOrDefault()?.Amount),
                Patient = FhirResourceHelper.ReferenceDtoFromObject(claimResponse.Patient),
                Insurer = FhirResourceHelper.ReferenceDtoFromObject(claimResponse.Insurer)
            };
            
            // Added even when most fields are null; no DTO is skipped.
            claimResponseDtos.Add(claimResponseDto);
        }

        return claimResponseDtos;
    }
}
