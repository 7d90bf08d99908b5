/*
 * Gathers CoverageEligibilityRequest resources for JSON output or for mapping into
 * CoverageEligibilityRequestDto rows. MapToDto formats coded fields through ToStringHelper and
 * references through FhirResourceHelper, and builds the purpose cell itself.
 */
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataCoverageEligibilityRequest : IFhirDataObj
{
    /// <summary>
    /// Insertion order is kept, so the JSON array and the DTO list hold requests in the order
    /// AddResource accepted them.
    /// </summary>
    private List<CoverageEligibilityRequest> CoverageEligibilityRequests { get; set; }

    public FhirDataCoverageEligibilityRequest()
    {
        CoverageEligibilityRequests = new List<CoverageEligibilityRequest>();
    }
    public bool AddResource(Resource resource)
    {
        if (resource is CoverageEligibilityRequest coverageEligibilityRequest)
        {
            CoverageEligibilityRequests.Add(coverageEligibilityRequest);
            return true;
        }
        return false;
    }
    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(CoverageEligibilityRequests, typeof(List<CoverageEligibilityRequest>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> result = new List<BaseDto>();
        foreach (var coverageEligibilityRequest in CoverageEligibilityRequests)
        {
            // Purpose is joined directly rather than through a helper. Each entry's ToString text
            // is joined with a bare comma, so two entries give their texts separated by "," with
            // no space, and an empty list gives an empty string. Created is copied as it stands.
            var dto = new CoverageEligibilityRequestDto
            {
                ID = coverageEligibilityRequest.Id,
                FhirObjectType = FhirObjectType.CoverageEligibilityRequest,
                FhirCoverageEligibilityRequest = coverageEligibilityRequest,
                BaseResource = coverageEligibilityRequest,
                FhirId = coverageEligibilityRequest.Id,
                LastUpdated = coverageEligibilityRequest.Meta?.LastUpdated?.DateTime,
                Identifiers = ToStringHelper.IdentifierToString(coverageEligibilityRequest.Identifier),
                Status = coverageEligibilityRequest.Status?.ToString(),
                Purpose = string.Join(',', coverageEligibilityRequest.Purpose.Select(a => a.ToString())),
                Priority = ToStringHelper.CodeableConceptToCellString(coverageEligibilityRequest.Priority),
                Created = coverageEligibilityRequest.Created,
                Patient = FhirResourceHelper.ReferenceDtoFromObject(coverageEligibilityRequest.Patient),
                Insurer = FhirResourceHelper.ReferenceDtoFromObject(coverageEligibilityRequest.Insurer),
                Provider = FhirResourceHelper.ReferenceDtoFromObject(coverageEligibilityRequest.Provider)
            };
            result.Add(dto);
        }
        return result;
    }
}
