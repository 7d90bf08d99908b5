/*
 * Accumulates CatalogEntry resources and exposes them either as a JSON array or as CatalogEntryDto
 * rows, one per entry in the order added.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataCatalogEntry : IFhirDataObj
{
    private List<Hl7.Fhir.Model.CatalogEntry> CatalogEntrys { get; set; }

    public FhirDataCatalogEntry()
    {
        CatalogEntrys = new List<Hl7.Fhir.Model.CatalogEntry>();
    }

    public bool AddResource(Resource resource)
    {
        // Returns false on any input that is not a CatalogEntry, without storing it.
        if (resource is not Hl7.Fhir.Model.CatalogEntry item)
            return false;

        CatalogEntrys.Add(item);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(CatalogEntrys, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var dtoList = new List<BaseDto>();
        CatalogEntryDto? tempObj;
        foreach (var fd in CatalogEntrys)
        {
            // Type is a single concept and goes through the generic data-type formatter, while
            // Classification is a list and uses the list formatter. ReferencedItem becomes a
            // single reference DTO.
            tempObj = new CatalogEntryDto()
            {
                ID = fd.Id,
                FhirObjectType = FhirObjectType.CatalogEntry,
                FhirCatalogEntry = fd,
                BaseResource = fd,
                FhirId = fd.Id,
                Identifiers = fd.Identifier.IdentifierToString(),
                LastUpdated = fd.Meta?.LastUpdated?.DateTime,
                Status = fd.Status?.ToString(),
                Type = fd.Type.DataTypeObjectToString(),
                Classification = fd.Classification.CodeableConceptsListToCellString(),
                ValidityPeriod = fd.ValidityPeriod.DataTypeObjectToString(),
                ReferencedItem = fd.ReferencedItem.ReferenceDtoFromObject(),
            };
            dtoList.Add(tempObj);
        }
        return dtoList;
    }
}
