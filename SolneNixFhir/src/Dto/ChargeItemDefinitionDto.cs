/*
 * Keeps the full ChargeItemDefinition next to its columns, so details not shown in the grid stay
 * reachable; all columns, the code and date included, are text.
 */
namespace SolneNix.Fhir.Dto
{
    /// <summary>
    /// Grid row for a ChargeItemDefinition.
    /// </summary>
    public class ChargeItemDefinitionDto : BaseDto
    {
        public Hl7.Fhir.Model.ChargeItemDefinition FhirChargeItemDefinition { get; set; }
        public string Status { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Date { get; set; }
        public string Publisher { get; set; }
        public string Code { get; set; }
    }
}
