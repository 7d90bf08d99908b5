/*
 * Collects Binary resources and emits them as JSON or as BinaryDto rows. AddResource filters by
 * type, and the two output methods read the accumulated list in insertion order.
 */
using System.Text.Json;
using SolneNix.Fhir.Data.Constants;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using Hl7.Fhir.Model;
using Task = System.Threading.Tasks.Task;
using Hl7.Fhir.Serialization;
using SolneNix.Common.Helpers;
namespace SolneNix.Fhir.Data.FhirDataObjects;
public class FhirDataBinary: IFhirDataObj

{

    private List<Binary> Binarys { get; set; }

    public FhirDataBinary()
    {
        Binarys = new();
    }

    public bool AddResource(Resource? resource)
    {
        // Null or non-Binary resources are refused with false.
        if (resource is Binary binary)
        {
            Binarys.Add(binary);

            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {

        return JsonSerializer.Serialize(Binarys, opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> retLst = new();

        foreach (Binary binary in Binarys)
        {
            // ConvertByteArrayToString from the common helpers turns the raw Data bytes into text,
            // so the DTO carries a string rather than the byte array. The full Binary, bytes
            // included, is still reachable through FhirBinary and BaseResource.
            BinaryDto binaryDto = new()
            {
                ID = binary.Id,
                FhirObjectType = FhirObjectType.Binary,
                FhirBinary = binary,
                BaseResource = binary,
                FhirId = binary.Id,
                LastUpdated = binary.Meta?.LastUpdated?.DateTime,
                ContentType = binary.ContentType,
                SecurityContext = binary.SecurityContext.ReferenceDtoFromObject(),
                Data = binary.Data.ConvertByteArrayToString()
            };

            retLst.Add(binaryDto);
        }

        return retLst;
    }

}
