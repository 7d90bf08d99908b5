/*
 * Collects FHIR Encounter resources and turns them into JSON or into flat DTOs for display.
 * AddResource accepts only Encounter instances and returns false for any other resource. MapToDto
 * emits one DTO per stored encounter in insertion order. It flattens codes into text through
 * ToStringHelper and turns nested participant, location and diagnosis entries into reference lists
 * through FhirResourceHelper.
 */
namespace SolneNix.Fhir.Data.FhirDataObjects;

using SolneNix.Fhir.Dto;

public class FhirDataEncounter : IFhirDataObj
{
    #region Props

    private List<Encounter> Encounters { get; set; }

    #endregion

    #region Constructors

    public FhirDataEncounter()
    {
        Encounters = new List<Encounter>();
    }

    #endregion

    #region IFhirDataObjImplementation

    public bool AddResource(Resource resource)
    {
        if (resource is not Encounter encounter) return false;
        Encounters.Add(encounter);
        return true;

    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        // Uses the declared list type, so an empty collection serializes as an empty JSON array.
        return JsonSerializer.Serialize(Encounters,typeof(List<Encounter>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> results = new List<BaseDto>();
        foreach (Encounter encounter in Encounters)
        {
            // Class is a single Coding, so it is wrapped in a one-item list to reuse the list
            // formatter; if Class is null, that list holds one null element. For StatusHistory,
            // Diagnosis, Participant and Location, a null collection makes the ?. skip the whole
            // Select(...).ToList() chain and pass null on. An encounter with two participants
            // yields a two-item list of their Individual references.
            EncounterDto encounterDto = new()
            {
                ID = encounter.Id,
                FhirObjectType = FhirObjectType.Encounter,
                FhirEncounter = encounter,
                BaseResource = encounter,
                FhirId = encounter.Id,
                Identifiers = ToStringHelper.IdentifierToString(encounter.Identifier),
                Status = encounter.Status?.ToString(),
                StatusHistory = ToStringHelper.ListToCellString(encounter.StatusHistory?.Select(a=>a.Status.ToString()).ToList()),
                Class = ToStringHelper.CodingListToCellString(new List<Coding>(){encounter.Class}),
                Type = ToStringHelper.CodeableConceptsListToCellString(encounter.Type),
                ServiceType = ToStringHelper.DataTypeObjectToString(encounter.ServiceType),
                Priority = ToStringHelper.DataTypeObjectToString(encounter.Priority),
                Period = ToStringHelper.DataTypeObjectToString(encounter.Period),
                Length = ToStringHelper.DataTypeObjectToString(encounter.Length),
                ReasonCode = ToStringHelper.CodeableConceptsListToCellString(encounter.ReasonCode),
                Diagnosis = FhirResourceHelper.ReferencesDtoFromObjectList(encounter.Diagnosis?.Select(a=>a.Condition).ToList()),
                Reason =
                    FhirResourceHelper.ReferencesDtoFromObjectList(encounter.ReasonReference),
                Appointment =
                    FhirResourceHelper.ReferencesDtoFromObjectList(encounter.Appointment),
                ServiceProvider = FhirResourceHelper.ReferenceDtoFromObject(encounter.ServiceProvider),
                Participants =
                    FhirResourceHelper.ReferencesDtoFromObjectList(encounter.Participant?.Select(a=>a.Individual).ToList()),
                Locations =
                    FhirResourceHelper.ReferencesDtoFromObjectList(encounter.Location?.Select(a=>a.Location).ToList()),
                Subject = FhirResourceHelper.ReferenceDtoFromObject(encounter.Subject),
                LastUpdated = encounter.Meta?.LastUpdated?.DateTime
            };
            results.Add(encounterDto);
        }

        return results;
    }

    #endregion
}
