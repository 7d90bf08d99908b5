/*
 * Gathers HealthcareService resources and presents them as a JSON array or as HealthcareServiceDto
 * rows. AddResource appends to a private list and turns away every other type. SerializeData and
 * MapToDto only read that list, in order of addition, so their results include everything accepted
 * before the call.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataHealthcareService : IFhirDataObj
    {
        #region fields

        /// <summary>
        /// Set to an empty list by the constructor. No removal or duplicate check happens anywhere
        /// here.
        /// </summary>
        private List<HealthcareService> HealthcareServices { get; set; }

        #endregion

        #region constructors

        public FhirDataHealthcareService()
        {
            HealthcareServices = new List<HealthcareService>();
        }

        #endregion

        #region public methods

        // Add resource to collection
        public bool AddResource(Resource resource)
        {
            // The type pattern is false for null and for non-HealthcareService resources, so those
            // return false and are not kept.
            if (resource is HealthcareService healthcareService)
            {
                HealthcareServices.Add(healthcareService);
                return true;
            }
            return false;
        }

        public string? SerializeData(JsonSerializerOptions opts)
        {
            // Gives "[]" for an empty collection.
            return JsonSerializer.Serialize(HealthcareServices, typeof(List<HealthcareService>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> retval = new List<BaseDto>();

            // Category, Type and Specialty are all lists of concepts, so each goes through the
            // list helper rather than the single-concept one. Name and Comment are copied
            // unchanged, and Active becomes "True", "False" or null.
            foreach (var x in HealthcareServices)
            {
                // Map FHIR object to dto
                var healthcareServiceDto = new HealthcareServiceDto
                {
                    // Standard Fhir
                    ID = x.Id,
                    FhirObjectType = FhirObjectType.HealthcareService,
                    FhirHealthcareService = x,
                    BaseResource = x,
                    FhirId = x.Id,
                    Identifiers = ToStringHelper.IdentifierToString(x.Identifier),
                    LastUpdated = x.Meta?.LastUpdated?.DateTime,
                    Active = x.Active?.ToString(),
                    Category = ToStringHelper.CodeableConceptsListToCellString(x.Category),
                    Type = ToStringHelper.CodeableConceptsListToCellString(x.Type),
                    Specialty = ToStringHelper.CodeableConceptsListToCellString(x.Specialty),
                    Name = x.Name,
                    Comment = x.Comment,
                    ProvidedBy = FhirResourceHelper.ReferenceDtoFromObject(x.ProvidedBy)
                };

                retval.Add(healthcareServiceDto);
            }

            // One DTO per stored service, or an empty list when none were added.
            return retval;
        }

        #endregion
    }
}
