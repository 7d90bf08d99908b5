/*
 * Collects BiologicallyDerivedProduct resources and offers them in two forms: one JSON array
 * through System.Text.Json, or a list of DTOs with flattened display fields. AddResource filters
 * by runtime type and appends to one private list. SerializeData and MapToDto only read that list,
 * so their output covers every resource added before the call.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;


namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataBiologicallyDerivedProduct : IFhirDataObj
{
    private List<Hl7.Fhir.Model.BiologicallyDerivedProduct> BiologicallyDerivedProducts { get; set; }

    public FhirDataBiologicallyDerivedProduct()
    {
        BiologicallyDerivedProducts = new List<Hl7.Fhir.Model.BiologicallyDerivedProduct>();
    }

    public bool AddResource(Resource resource)
    {
        // Any other resource type is rejected with false and nothing is stored.
        if (resource is not Hl7.Fhir.Model.BiologicallyDerivedProduct item)
            return false;

        BiologicallyDerivedProducts.Add(item);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        // An empty list serializes as "[]"; naming and formatting come from the caller's options.
        return JsonSerializer.Serialize(BiologicallyDerivedProducts, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var dtoList = new List<BaseDto>();
        BiologicallyDerivedProductDto? tempObj;
        foreach (var fd in BiologicallyDerivedProducts)
        {
            // ID and FhirId both take the resource id. ProductCode is a single concept, so it is
            // wrapped in a one-element list to reuse the list formatter. LastUpdated stays null
            // when Meta or its timestamp is missing.
            tempObj = new BiologicallyDerivedProductDto()
            {
                ID = fd.Id,
                FhirObjectType = FhirObjectType.BiologicallyDerivedProduct,
                FhirBiologicallyDerivedProduct = fd,
                BaseResource = fd,
                FhirId = fd.Id,
                Identifiers = fd.Identifier.IdentifierToString(),
                LastUpdated = fd.Meta?.LastUpdated?.DateTime,
                Status = fd?.Status.ToString(),
                Code = new List<CodeableConcept> { fd.ProductCode }.CodeableConceptsListToCellString(),
                Category = fd.ProductCategory?.ToString(),
                Request = fd.Request.ReferencesDtoFromObjectList(),
                Parent = fd.Parent.ReferencesDtoFromObjectList(),
            };
            dtoList.Add(tempObj);
        }
        return dtoList;
    }
}
