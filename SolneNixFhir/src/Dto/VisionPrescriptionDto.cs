/*
 * Holds a FHIR VisionPrescription with status and dates as strings; the patient reference is
 * exposed as one display string.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;

namespace SolneNix.Fhir.Dto;

public class VisionPrescriptionDto : BaseDto
{
    public VisionPrescription FhirVisionPrescription { get; set; }
    public string Status { get; set; }
    public string Created { get; set; }
    public string DateWritten { get; set; }

    public ReferenceDetailsDto Patient { get; set; }

    /// <summary>
    /// Recomputed from Patient on each read.
    /// </summary>
    [Display(Name = "Patient")]
    public string PatientStr => Patient.ResourceToCellString();
}
