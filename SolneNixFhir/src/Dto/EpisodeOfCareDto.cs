/*
 * Wraps one Hl7 FHIR EpisodeOfCare with its status, type and period as strings and a Patient
 * reference. PatientStr renders that reference on each read through
 * ToStringHelper.ResourceToCellString.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class EpisodeOfCareDto : BaseDto
    {
        public EpisodeOfCare FhirEpisodeOfCare { set; get; }
        public string Status { set; get; }
        public string Type { set; get; }
        public string Period { set; get; }
        public ReferenceDetailsDto Patient { set; get; }

        [Display(Name = "Patient")]
        public string PatientStr => ToStringHelper.ResourceToCellString(Patient);
    }
}
