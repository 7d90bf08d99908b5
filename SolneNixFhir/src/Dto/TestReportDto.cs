/*
 * Holds a FHIR TestReport with its fields as strings; the referenced TestScript is rendered as one
 * display string.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;

namespace SolneNix.Fhir.Dto;

public class TestReportDto : BaseDto
{
    public TestReport FhirTestReport { get; set; }
    public string Name { get; set; }
    public string Status { get; set; }
    public string Result { get; set; }
    public string Score { get; set; }
    public string Tester { get; set; }

    public ReferenceDetailsDto TestScript { get; set; }

    /// <summary>
    /// Computed on each read, following any change to TestScript.
    /// </summary>
    [Display(Name = "TestScript")]
    public string TestScriptStr => TestScript.ResourceToCellString();
}
