/*
 * Holds one Hl7 FHIR EnrollmentResponse with Status, Outcome, Disposition and Created as strings,
 * plus references to the request, the organization and the request provider. Each reference's Str
 * property builds its cell text on every read through ToStringHelper.ResourceToCellString.
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class EnrollmentResponseDto : BaseDto
    {
        public EnrollmentResponse FhirEnrollmentResponse { set; get; }
        public string Status { set; get; }
        public string Outcome { set; get; }
        public string Disposition { set; get; }
        public string Created { set; get; }
        /// <summary>
        /// The Str twins store nothing, so replacing a reference object changes the displayed text
        /// the next time it is read.
        /// </summary>
        public ReferenceDetailsDto Request { set; get; }

        [Display(Name = "Request")]
        public string RequestStr => ToStringHelper.ResourceToCellString(Request);

        public ReferenceDetailsDto Organization { set; get; }

        [Display(Name = "Organization")]
        public string OrganizationStr => ToStringHelper.ResourceToCellString(Organization);

        public ReferenceDetailsDto RequestProvider { set; get; }

        [Display(Name = "RequestProvider")]
        public string RequestProviderStr => ToStringHelper.ResourceToCellString(RequestProvider);
    }
}
