/*
 * Pairs a Consent resource with status, scope, category and date-time text and one patient
 * reference shown through the helper.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Helpers;
using System.ComponentModel.DataAnnotations;


namespace SolneNix.Fhir.Dto
{

    public class ConsentDto : BaseDto
    {
        public Consent FhirConsent { get; set; }
        public string Status { get; set; }
        public string Scope { get; set; }
        public string Category { get; set; }
        public string DateTime { get; set; }

        /// <summary>
        /// PatientStr is recomputed from this nullable reference on every read.
        /// </summary>
        public ReferenceDetailsDto? Patient { get; set; }
        [Display(Name = "Patient")]
        public string PatientStr { get { return ToStringHelper.ResourceToCellString(Patient); } }

    }

}
