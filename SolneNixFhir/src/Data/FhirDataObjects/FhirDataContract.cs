/*
 * Accumulates Contract resources and offers them as JSON or as ContractDto rows. AddResource is
 * the only way in, and both output methods read the list unchanged.
 */
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataContract : IFhirDataObj
{
    private List<Contract> Contracts { get; set; }

    public FhirDataContract()
    {
        Contracts = new List<Contract>();
    }
    /// <summary>
    /// Returns true only when the resource is a Contract, which is then appended even if it is
    /// already present.
    /// </summary>
    public bool AddResource(Resource resource)
    {
        if (resource is Contract contract)
        {
            Contracts.Add(contract);
            return true;
        }
        return false;
    }
    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(Contracts, typeof(List<Contract>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> result = new List<BaseDto>();
        foreach (var contract in Contracts)
        {
            // Subject is a list of references on a contract, so it goes through the list variant
            // of the reference helper rather than the single-reference one used for Subject on
            // Condition and Composition.
            var dto = new ContractDto
            {
                ID = contract.Id,
                FhirObjectType = FhirObjectType.Contract,
                FhirContract = contract,
                BaseResource = contract,
                FhirId = contract.Id,
                LastUpdated = contract.Meta?.LastUpdated?.DateTime,
                Identifiers = ToStringHelper.IdentifierToString(contract.Identifier),
                Status = contract.Status?.ToString(),
                Version = contract.Version,
                Applies = ToStringHelper.DataTypeObjectToString(contract.Applies),
                Subject = FhirResourceHelper.ReferencesDtoFromObjectList(contract.Subject)
            };
            result.Add(dto);
        }
        return result;
    }
}
