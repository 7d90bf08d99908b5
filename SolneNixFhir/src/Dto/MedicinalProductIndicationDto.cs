/*
 * Holds a medicinal product indication resource with disease, status, comorbidity and intended
 * effect as plain text.
 */
namespace SolneNix.Fhir.Dto;

public class MedicinalProductIndicationDto : BaseDto
{
    public Hl7.Fhir.Model.MedicinalProductIndication? FhirMedicinalProductIndication { get; set; }

    public string? DiseaseSymptomProcedure { get; set; }

    public string? DiseaseStatus { get; set; }

    public string? Comorbidity { get; set; }

    public string? IntendedEffect { get; set; }
}
