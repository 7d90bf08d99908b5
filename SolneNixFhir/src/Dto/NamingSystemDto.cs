/*
 * Carries a naming system resource with name, status, kind, date and Desciption as plain text.
 */
namespace SolneNix.Fhir.Dto;

public class NamingSystemDto : BaseDto
{
    public Hl7.Fhir.Model.NamingSystem? FhirNamingSystem { get; set; }

    public string? Name { get; set; }

    public string? Status { get; set; }

    public string? Kind { get; set; }

    public string? Date { get; set; }

    public string? Desciption { get; set; }
}
