/*
 * Holds a FHIR VerificationResult with its fields as strings and a list of target references.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace SolneNix.Fhir.Dto;

public class VerificationResultDto : BaseDto
{
    public VerificationResult FhirVerificationResult { get; set; }
    public string Status { get; set; }
    public string Need { get; set; }
    public string ValidationType { get; set; }
    public string Frequency { get; set; }
    public string NextScheduled { get; set; }
    public string FailureAction { get; set; }

    public List<ReferenceDetailsDto> Target { get; set; }

    /// <summary>
    /// Uses the plural helper, which takes the whole Target list and yields one display string.
    /// </summary>
    [Display(Name = "Target")]
    public string TargetStr => Target.ResourcesToCellString();
}
