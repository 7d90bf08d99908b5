/*
 * Holds a medicinal product undesirable effect with symptom, classification and frequency of
 * occurrence as plain text.
 */
namespace SolneNix.Fhir.Dto;

public class MedicinalProductUndesirableEffectDto : BaseDto
{
    public Hl7.Fhir.Model.MedicinalProductUndesirableEffect? FhirMedicinalProductUndesirableEffect { get; set; }

    public string? SymptomConditionEffect { get; set; }

    public string? Classification { get; set; }

    public string? FrequencyOfOccurrence { get; set; }
}
