/*
 * Holds a medicinal product contraindication resource with disease, disease status and comorbidity
 * as plain text.
 */
namespace SolneNix.Fhir.Dto;

public class MedicinalProductContraindicationDto : BaseDto
{
    public Hl7.Fhir.Model.MedicinalProductContraindication? FhirMedicinalProductContraindication { get; set; }

    public string? Disease { get; set; }

    public string? DiseaseStatus { get; set; }

    public string? Comorbidity { get; set; }
}
