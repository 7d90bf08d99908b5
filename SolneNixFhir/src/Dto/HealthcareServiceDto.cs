/*
 * Wraps one Hl7 FHIR HealthcareService, with Active, Category, Type, Specialty, Name and Comment
 * all held as strings. The ProvidedBy reference is rendered on each read through
 * ToStringHelper.ResourceToCellString under the label "Provided By".
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class HealthcareServiceDto : BaseDto
    {
        public HealthcareService FhirHealthcareService { set; get; }
        /// <summary>
        /// Active is a string here, not a bool, so checks against it compare text.
        /// </summary>
        public string Active { set; get; }
        public string Category { set; get; }
        public string Type { set; get; }
        public string Specialty { set; get; }
        public string Name { set; get; }
        public string Comment { set; get; }

        public ReferenceDetailsDto ProvidedBy { set; get; }

        [Display(Name = "Provided By")]
        public string ProvidedByStr => ToStringHelper.ResourceToCellString(ProvidedBy);
    }
}
