/*
 * Keeps CarePlan resources in a private list and converts them either to a JSON array or to
 * CarePlanDto rows in insertion order. Status, intent, period and category are flattened into
 * strings.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataCarePlan : IFhirDataObj
{
    private List<Hl7.Fhir.Model.CarePlan> CarePlans { get; set; }

    public FhirDataCarePlan()
    {
        CarePlans = new List<Hl7.Fhir.Model.CarePlan>();
    }

    public bool AddResource(Resource resource)
    {
        // The type test both filters and casts; false means the plan was not stored.
        if (resource is not Hl7.Fhir.Model.CarePlan item)
            return false;

        CarePlans.Add(item);
        return true;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(CarePlans, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var dtoList = new List<BaseDto>();
        CarePlanDto? tempObj;
        foreach (var fd in CarePlans)
        {
            // Status and Intent use a null-conditional ToString, so absent codes stay null.
            // Description is copied to the DTO property spelled Desciption. Category is already a
            // list and goes to the list formatter directly.
            tempObj = new CarePlanDto()
            {
                ID = fd.Id,
                FhirObjectType = FhirObjectType.CarePlan,
                FhirCarePlan = fd,
                BaseResource = fd,
                FhirId = fd.Id,
                Identifiers = fd.Identifier.IdentifierToString(),
                LastUpdated = fd.Meta?.LastUpdated?.DateTime,
                Status = fd.Status?.ToString(),
                Intent = fd.Intent?.ToString(),
                Title = fd.Title,
                Desciption = fd.Description,
                Period = fd.Period.DataTypeObjectToString(),
                Category = fd.Category.CodeableConceptsListToCellString(),
            };
            dtoList.Add(tempObj);
        }
        return dtoList;
    }
}
