/*
 * Holds ImmunizationEvaluation resources added one by one and renders them as JSON or as a list of
 * DTOs. AddResource keeps only ImmunizationEvaluation instances, and the two output methods read
 * that same list without changing it.
 */
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataImmunizationEvaluation : IFhirDataObj
{
    private List<ImmunizationEvaluation> ImmunizationEvaluations { get; set; }

    public FhirDataImmunizationEvaluation()
    {
        ImmunizationEvaluations = new List<ImmunizationEvaluation>();
    }

    public bool AddResource(Resource resource)
    {
        if (resource is ImmunizationEvaluation t)
        {
            ImmunizationEvaluations.Add(t);
            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(ImmunizationEvaluations, typeof(List<ImmunizationEvaluation>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> result = new List<BaseDto>();
        // One DTO is built per stored evaluation, so an empty store returns an empty list.
        foreach (ImmunizationEvaluation evalItem in ImmunizationEvaluations)
        {
            // TargetDisease and DoseStatus are single coded values here, so the single-concept
            // helper is used rather than the list one. ID and FhirId both carry the resource Id.
            // BaseResource and FhirImmunizationEvaluation refer to the same resource object, not
            // to copies.
            ImmunizationEvaluationDto dtoObj = new ImmunizationEvaluationDto
            {
                ID = evalItem.Id,
                FhirObjectType = FhirObjectType.ImmunizationEvaluation,
                LastUpdated = evalItem.Meta?.LastUpdated?.DateTime,
                FhirImmunizationEvaluation = evalItem,
                BaseResource = evalItem,
                FhirId = evalItem.Id,
                Identifiers = evalItem.Identifier.IdentifierToString(),
                Status = evalItem.Status?.ToString(),
                Date = evalItem.Date,
                TargetDisease = evalItem.TargetDisease.CodeableConceptToCellString(),
                DoseStatus = evalItem.DoseStatus.CodeableConceptToCellString(),
                Patient = evalItem.Patient.ReferenceDtoFromObject(),
                ImmunizationEvent = evalItem.ImmunizationEvent.ReferenceDtoFromObject(),
            };
            result.Add(dtoObj);
        }

        return result;
    }
}
