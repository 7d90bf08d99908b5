/*
 * Accumulates ImmunizationRecommendation resources and outputs them as JSON or as DTOs, one entry
 * per resource. AddResource filters by type and appends, and SerializeData writes the whole list
 * with the caller's options. MapToDto condenses all recommendation entries of a resource into a
 * few cell strings.
 */
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataImmunizationRecommendation : IFhirDataObj
{
    private List<ImmunizationRecommendation> ImmunizationRecommendations { get; set; }

    public FhirDataImmunizationRecommendation()
    {
        ImmunizationRecommendations = new List<ImmunizationRecommendation>();
    }

    /// <summary>
    /// Returns true only when the resource was appended. Other resource types are left out and
    /// reported with false.
    /// </summary>
    public bool AddResource(Resource resource)
    {
        if (resource is ImmunizationRecommendation t)
        {
            ImmunizationRecommendations.Add(t);
            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(ImmunizationRecommendations, typeof(List<ImmunizationRecommendation>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> result = new List<BaseDto>();
        foreach (ImmunizationRecommendation immunizationRecItem in ImmunizationRecommendations)
        {
            // A resource can hold several recommendation entries. VaccineCode is itself a list in
            // each entry, so SelectMany flattens all the codes, while TargetDisease and
            // ForecastStatus are taken once per entry with Select. For example, two entries with
            // two vaccine codes each give four vaccine codes but only two target diseases and two
            // forecast statuses. Date is passed through unchanged.
            ImmunizationRecommendationDto dtoObj = new ImmunizationRecommendationDto
            {
                ID = immunizationRecItem.Id,
                FhirObjectType = FhirObjectType.ImmunizationRecommendation,
                LastUpdated = immunizationRecItem.Meta?.LastUpdated?.DateTime,
                FhirImmunizationRecommendation = immunizationRecItem,
                BaseResource = immunizationRecItem,
                FhirId = immunizationRecItem.Id,
                Identifiers = immunizationRecItem.Identifier.IdentifierToString(),
                Date = immunizationRecItem.Date,
                VaccineCodes = immunizationRecItem.Recommendation.SelectMany(a => a.VaccineCode)
                                         .ToList()
                                         .CodeableConceptsListToCellString(),
                TargetDisease = immunizationRecItem.Recommendation.Select(a => a.TargetDisease)
                                          .ToList()
                                          .CodeableConceptsListToCellString(),
                ForecastStatus = immunizationRecItem.Recommendation.Select(a => a.ForecastStatus)
                                           .ToList()
                                           .CodeableConceptsListToCellString(),
                Patient = immunizationRecItem.Patient.ReferenceDtoFromObject(),
                Authority = immunizationRecItem.Authority.ReferenceDtoFromObject(),
            };
            result.Add(dtoObj);
        }

        return result;
    }
}
