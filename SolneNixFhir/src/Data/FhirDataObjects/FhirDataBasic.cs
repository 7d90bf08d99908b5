/*
 * Stores Basic resources and renders them as JSON or as BasicDto rows. AddResource accepts only
 * Basic instances, and both outputs read the list in insertion order.
 */
using System.Text.Json;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using Hl7.Fhir.Model;
using Task = System.Threading.Tasks.Task;
using Hl7.Fhir.Serialization;
namespace SolneNix.Fhir.Data.FhirDataObjects;
public class FhirDataBasic: IFhirDataObj

{

    private List<Basic> Basics { get; set; }

    public FhirDataBasic()
    {
        Basics = new();
    }

    public bool AddResource(Resource? resource)
    {
        // Returns false for null or any other resource type, leaving the list unchanged.
        if (resource is Basic basic)
        {
            Basics.Add(basic);

            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {

        return JsonSerializer.Serialize(Basics, opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> retLst = new();

        foreach (Basic basic in Basics)
        {
            // Created is copied as given. Subject and Author each go through
            // ReferenceDtoFromObject as single references, and Code goes through the shared
            // data-type formatter.
            BasicDto basicDto = new()
            {
                ID = basic.Id,
                FhirObjectType = FhirObjectType.Basic,
                FhirBasic = basic,
                BaseResource = basic,
                FhirId = basic.Id,
                Identifiers = basic.Identifier.IdentifierToString(),
                LastUpdated = basic.Meta?.LastUpdated?.DateTime,
                Code = basic.Code.DataTypeObjectToString(),
                Created = basic.Created,
                Subject = basic.Subject.ReferenceDtoFromObject(),
                Author = basic.Author.ReferenceDtoFromObject()
            };

            retLst.Add(basicDto);
        }

        return retLst;
    }

}
