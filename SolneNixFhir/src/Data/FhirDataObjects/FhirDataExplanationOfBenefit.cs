/*
 * Collects ExplanationOfBenefit resources and hands them out in two forms: one JSON array, or a
 * list of DTOs with the main fields flattened to strings and reference DTOs. AddResource is the
 * only way in and keeps just this resource type. The private list it fills is the only state that
 * SerializeData and MapToDto read, so both reflect every resource accepted so far, in the order it
 * arrived.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataExplanationOfBenefit : IFhirDataObj
    {
        #region fields

        /// <summary>
        /// Set to an empty list by the constructor and only ever appended to. Nothing here removes
        /// or deduplicates entries, so adding the same resource twice gives two JSON elements and
        /// two DTOs.
        /// </summary>
        private List<ExplanationOfBenefit> ExplanationOfBenefits { get; set; }

        #endregion

        #region constructors

        public FhirDataExplanationOfBenefit()
        {
            ExplanationOfBenefits = new List<ExplanationOfBenefit>();
        }

        #endregion

        #region public methods

        // Add resource to collection
        public bool AddResource(Resource resource)
        {
            // The type pattern is false for null and for every other resource type, so those calls
            // return false and leave the list as it was.
            if (resource is ExplanationOfBenefit explanationOfBenefit)
            {
                ExplanationOfBenefits.Add(explanationOfBenefit);
                return true;
            }
            return false;
        }

        public string? SerializeData(JsonSerializerOptions opts)
        {
            // Serializes the whole list in one call, so the result is a JSON array, or "[]" when
            // nothing was added. Naming and formatting come from the caller's options.
            return JsonSerializer.Serialize(ExplanationOfBenefits, typeof(List<ExplanationOfBenefit>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            // Builds one DTO per stored resource, in list order. An empty collection gives an
            // empty list, never null.
            List<BaseDto> retval = new List<BaseDto>();

            foreach (var x in ExplanationOfBenefits)
            {
                // Map FHIR object to dto
                var explanationOfBenefitDto = new ExplanationOfBenefitDto
                {
                    // Standard Fhir
                    ID = x.Id,
                    FhirObjectType = FhirObjectType.ExplanationOfBenefit,
                    FhirExplanationOfBenefit = x,
                    BaseResource = x,
                    FhirId = x.Id,
                    Identifiers = ToStringHelper.IdentifierToString(x.Identifier),
                    LastUpdated = x.Meta?.LastUpdated?.DateTime,
                    Status = x.Status?.ToString(),
                    Type = ToStringHelper.CodeableConceptToCellString(x.Type),
                    Use = x.Use?.ToString(),
                    SubType = ToStringHelper.CodeableConceptToCellString(x.SubType),
                    Patient = FhirResourceHelper.ReferenceDtoFromObject(x.Patient),
                    Claim = FhirResourceHelper.ReferenceDtoFromObject(x.Claim),
                    Insurer = FhirResourceHelper.ReferenceDtoFromObject(x.Insurer),
                    Provider = FhirResourceHelper.ReferenceDtoFromObject(x.Provider)
                };

                retval.Add(explanationOfBenefitDto);
            }

            return retval;
        }

        #endregion
    }
}
