using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Data.Constants;

/// <summary>
/// Resource types whose grids show only part of the resource; their grid pages carry the
/// incomplete-resource message.
/// </summary>
public static class IncompleteResources
{
    private static readonly HashSet<FhirObjectType> Types = new()
    {
        FhirObjectType.ClinicalImpression, FhirObjectType.CodeSystem, FhirObjectType.Communication,
        FhirObjectType.CommunicationRequest, FhirObjectType.CompartmentDefinition, FhirObjectType.Composition,
        FhirObjectType.ConceptMap, FhirObjectType.Condition, FhirObjectType.ResearchElementDefinition,
        FhirObjectType.ResearchStudy, FhirObjectType.ResearchSubject, FhirObjectType.RiskAssessment,
        FhirObjectType.SupplyDelivery, FhirObjectType.SupplyRequest, FhirObjectType.Task,
        FhirObjectType.TerminologyCapabilities
    };

    public static bool Contains(FhirObjectType type) => Types.Contains(type);
}
