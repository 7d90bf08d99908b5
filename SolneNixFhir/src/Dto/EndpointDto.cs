/*
 * Pairs one Hl7 FHIR Endpoint with string copies of its fields and a ManagingOrganization
 * reference. ManagingOrganizationStr builds that reference's cell text on each read through
 * ToStringHelper.ResourceToCellString, under the label "Managing Organization".
 */
using System.ComponentModel.DataAnnotations;
using SolneNix.Fhir.Data.Helpers;
using Hl7.Fhir.Model;

namespace SolneNix.Fhir.Dto
{
    public class EndpointDto : BaseDto
    {
        public Endpoint FhirEndpoint { set; get; }
        public string Status { set; get; }
        public string ConnectionType { set; get; }
        public string Name { set; get; }
        public string PayloadType { set; get; }
        public string Address { set; get; }
        public ReferenceDetailsDto ManagingOrganization { set; get; }

        [Display(Name = "Managing Organization")]
        public string ManagingOrganizationStr => ToStringHelper.ResourceToCellString(ManagingOrganization);
    }
}
