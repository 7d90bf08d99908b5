/*
 * Collects AllergyIntolerance resources one at a time and later turns the whole set into either a
 * JSON string or a list of DTOs for display. Callers can pass any resource to AddResource. It
 * keeps only the matching type, so the same resource can be offered to several collectors of this
 * kind. The private list is the only state. SerializeData and MapToDto both read it in insertion
 * order, so anything added after a call shows up only in later calls.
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
public class FhirDataAllergyIntolerance: IFhirDataObj

{

    /// <summary>
    /// Only AddResource fills this list, and nothing here removes entries. Adding the same instance
    /// twice keeps it twice, so the JSON and the DTO list will both contain it twice.
    /// </summary>
    private List<AllergyIntolerance> AllergyIntolerances { get; set; }

    public FhirDataAllergyIntolerance()
    {
        AllergyIntolerances = new();
    }

    public bool AddResource(Resource? resource)
    {
        // A null resource or any other resource type fails the pattern match. It is skipped, and
        // false tells the caller it was not taken.
        if (resource is AllergyIntolerance allergyIntolerance)
        {
            AllergyIntolerances.Add(allergyIntolerance);

            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {

        return JsonSerializer.Serialize(AllergyIntolerances, opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> retLst = new();

        foreach (AllergyIntolerance allergyIntolerance in AllergyIntolerances)
        {
            // A null-conditional chain such as Category?.Select(...).ToList().ListToCellString()
            // short-circuits as a whole. A null Category therefore gives a null Category string,
            // and ListToCellString is never called. LastUpdated keeps only the clock time of the
            // DateTimeOffset and drops its offset.
            AllergyIntoleranceDto allergyIntoleranceDto = new()
            {
                ID = allergyIntolerance.Id,
                FhirObjectType = FhirObjectType.AllergyIntolerance,
                FhirAllergyIntolerance = allergyIntolerance,
                BaseResource = allergyIntolerance,
                FhirId = allergyIntolerance.Id,
                Identifiers = allergyIntolerance.Identifier.IdentifierToString(),
                Status = allergyIntolerance.ClinicalStatus.DataTypeObjectToString(),
                Type = allergyIntolerance.Type?.ToString(),
                Category = allergyIntolerance.Category?.Select(a=>a.ToString()).ToList().ListToCellString(),
                Code = allergyIntolerance.Code.DataTypeObjectToString(),
                Criticality = allergyIntolerance.Criticality?.ToString(),
                Onset = allergyIntolerance.Onset.DataTypeObjectToString(),
                ReactionDescription = allergyIntolerance.Reaction?
                                                        .Select(a=>a.Description?.ToString())
                                                        .ToList().ListToCellString(),
                Note = allergyIntolerance.Note?.Select(a => a.Text?.ToString()).ToList().ListToCellString(),
                Patient = allergyIntolerance.Patient.ReferenceDtoFromObject(),
                Asserter = allergyIntolerance.Asserter.ReferenceDtoFromObject(),
                LastUpdated = allergyIntolerance.Meta?.LastUpdated?.DateTime
            };

            retLst.Add(allergyIntoleranceDto);
        }

        return retLst;
    }

}
