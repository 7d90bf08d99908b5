/*
 * Collects ChargeItemDefinition resources in a private list and exposes that list in two forms.
 * AddResource fills the list, SerializeData writes the whole list as one JSON array, and MapToDto
 * builds one ChargeItemDefinitionDto per stored resource. Nothing is ever removed, so both outputs
 * cover every resource accepted since construction.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataChargeItemDefinition : IFhirDataObj
{
    /// <summary>
    /// Holds the caller's own resource objects rather than copies, so later changes to them show up
    /// in the next serialization or mapping.
    /// </summary>
    private List<ChargeItemDefinition> ChargeItemDefinitions { get; set; }

    public FhirDataChargeItemDefinition()
    {
        ChargeItemDefinitions = new List<ChargeItemDefinition>();
    }

    public bool AddResource(Resource resource)
    {
        // A type pattern rather than a cast: null or any other resource type returns false and
        // leaves the list untouched. The same instance added twice is stored twice.
        if (resource is ChargeItemDefinition chargeItemDefinition)
        {
            ChargeItemDefinitions.Add(chargeItemDefinition);
            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(ChargeItemDefinitions, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var chargeItemDefinitionDtos = new List<BaseDto>();
        foreach (var chargeItemDefinition in ChargeItemDefinitions)
        {
            // ID and FhirId both take the resource Id. The resource itself is kept twice, typed
            // and as BaseResource. The null-conditional chains leave LastUpdated, Status and
            // Description null when Meta or those elements are absent. Status becomes the enum
            // member name, for example PublicationStatus.Active gives "Active".
            var chargeItemDefinitionDto = new ChargeItemDefinitionDto
            {
                ID = chargeItemDefinition.Id,
                FhirObjectType = FhirObjectType.ChargeItemDefinition,
                FhirChargeItemDefinition = chargeItemDefinition,
                BaseResource = chargeItemDefinition,
                FhirId = chargeItemDefinition.Id,
                Identifiers = ToStringHelper.IdentifierToString(chargeItemDefinition.Identifier),
                LastUpdated = chargeItemDefinition.Meta?.LastUpdated?.DateTime,
                Status = chargeItemDefinition.Status?.ToString(),
                Title = chargeItemDefinition.Title,
                Description = chargeItemDefinition.Description?.ToString(),
                Date = chargeItemDefinition.Date,
                Publisher = chargeItemDefinition.Publisher,
                Code = ToStringHelper.DataTypeObjectToString(chargeItemDefinition.Code)
            };
            chargeItemDefinitionDtos.Add(chargeItemDefinitionDto);
        }

        return chargeItemDefinitionDtos;
    }
}
