/*
 * Gathers Claim resources and turns them into JSON or ClaimDto objects. Resources enter through
 * AddResource into the list that SerializeData and MapToDto both read. The order of the output
 * follows the order in which claims were added.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataClaim : IFhirDataObj
{
    private List<Claim> Claims { get; set; }

    public FhirDataClaim()
    {
        Claims = new List<Claim>();
    }

    public bool AddResource(Resource resource)
    {
        // Null or a non-Claim resource returns false. No check for duplicates is made.
        if (resource is Claim claim)
        {
            Claims.Add(claim);
            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        // Serializes the list as a JSON array; with no claims added the result is an empty array.
        return JsonSerializer.Serialize(Claims, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var claimDtos = new List<BaseDto>();
        foreach (var claim in Claims)
        {
            // Each call to MapToDto builds new DTOs, but they point at the same Claim instances
            // held in the list. Payee maps only the payee's Party reference; when Payee is
            // missing, null is handed to the reference helper instead.
            var claimDto = new ClaimDto
            {
                ID = claim.Id,
                FhirObjectType = FhirObjectType.Claim,
                FhirClaim = claim,
                BaseResource = claim,
                FhirId = claim.Id,
                Identifiers = ToStringHelper.IdentifierToString(claim.Identifier),
                LastUpdated = claim.Meta?.LastUpdated?.DateTime,
                Status = claim.Status?.ToString(),
                Type = ToStringHelper.DataTypeObjectToString(claim.Type),
                Use = claim.Use?.ToString(),
                Created = claim.Created,
                Patient = FhirResourceHelper.ReferenceDtoFromObject(claim.Patient),
                Insurer = FhirResourceHelper.ReferenceDtoFromObject(claim.Insurer),
                Payee = FhirResourceHelper.ReferenceDtoFromObject(claim.Payee?.Party)
            };
            
            claimDtos.Add(claimDto);
        }

        return claimDtos;
    }
}
