/*
 * Holds Condition resources and turns them into JSON or into ConditionDto rows whose fields are
 * mostly flattened to display strings. MapToDto uses ToStringHelper for coded and choice-type
 * fields and FhirResourceHelper for references, with one call per field. It reads the list without
 * altering it.
 */
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataCondition : IFhirDataObj
{
    /// <summary>
    /// Filled only by AddResource, and the order of additions is the order of both the serialized
    /// array and the mapped DTOs.
    /// </summary>
    private List<Condition> Conditions { get; set; }

    public FhirDataCondition()
    {
        Conditions = new List<Condition>();
    }
    public bool AddResource(Resource resource)
    {
        if (resource is Condition condition) 
        {
            Conditions.Add(condition);
            return true;
        }
        return false;
    }
    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(Conditions, typeof(List<Condition>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> result = new List<BaseDto>();
        // Each condition yields exactly one DTO, and ID and FhirId both carry the resource Id.
        foreach (var condition in Conditions)
        {
            // Stage is reduced to each stage's Summary, and Evidence is flattened with SelectMany.
            // Two evidence entries holding two codes and one code give a list of three concepts,
            // formatted into one cell. A null Stage or Evidence list passes null to the helper.
            var dto = new ConditionDto
            {
                ID = condition.Id,
                FhirObjectType = FhirObjectType.Condition,
                FhirCondition = condition,
                BaseResource = condition,
                FhirId = condition.Id,
                LastUpdated = condition.Meta?.LastUpdated?.DateTime,
                Identifiers = ToStringHelper.IdentifierToString(condition.Identifier),
                ClinicalStatus = ToStringHelper.DataTypeObjectToString(condition.ClinicalStatus),
                VerificationStatus = ToStringHelper.DataTypeObjectToString(condition.VerificationStatus),
                Category = ToStringHelper.CodeableConceptsListToCellString(condition.Category),
                Severity = ToStringHelper.DataTypeObjectToString(condition.Severity),
                Code = ToStringHelper.DataTypeObjectToString(condition.Code),
                BodySite = ToStringHelper.CodeableConceptsListToCellString(condition.BodySite),
                Onset = ToStringHelper.DataTypeObjectToString(condition.Onset),
                Abatement = ToStringHelper.DataTypeObjectToString(condition.Abatement),
                
                Stage = ToStringHelper.CodeableConceptsListToCellString(condition.Stage?.Select(a=> a.Summary).ToList()),
                Evidence = ToStringHelper.CodeableConceptsListToCellString(condition.Evidence?.SelectMany(a=>a.Code).ToList()),
                Encounter = FhirResourceHelper.ReferenceDtoFromObject(condition.Encounter),
                Subject = FhirResourceHelper.ReferenceDtoFromObject(condition.Subject),
                Recorder = FhirResourceHelper.ReferenceDtoFromObject(condition.Recorder),
                Asserter = FhirResourceHelper.ReferenceDtoFromObject(condition.Asserter)
            };
            result.Add(dto);
        }
        return result;
    }
}
