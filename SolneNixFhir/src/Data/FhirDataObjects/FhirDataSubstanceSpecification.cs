/*
 * Collects SubstanceSpecification resources and turns them into JSON or table rows. AddResource
 * type-tests each incoming resource and stores it only on a match. SerializeData serializes the
 * stored list unchanged, and MapToDto walks it in insertion order, producing one
 * SubstanceSpecificationDto per record.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Holds only SubstanceSpecification resources and maps each to one row.
    /// </summary>
    public class FhirDataSubstanceSpecification : IFhirDataObj
    {
        private List<SubstanceSpecification> SubstanceSpecifications { get; set; }

        public FhirDataSubstanceSpecification()
        {
            SubstanceSpecifications = new();
        }

        /// <summary>
        /// Returns false and keeps nothing when the resource is not a SubstanceSpecification.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is SubstanceSpecification substanceSpecificatioin)
            {
                SubstanceSpecifications.Add(substanceSpecificatioin);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Produces a JSON array of every stored record, or an empty array when none were added.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(SubstanceSpecifications, opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> dtoItems = new();

            SubstanceSpecifications.ForEach(substanceSpecifications =>
            {
                // Identifier on this resource is a single value, so it is wrapped in a one-element
                // list to reuse the list-based identifier formatter. Status is a coded concept
                // here and is formatted like Type and Domain rather than through ToString.
                var dtoItem = new SubstanceSpecificationDto()
                {
                    ID = substanceSpecifications.Id,
                    FhirObjectType = FhirObjectType.SubstanceSpecification,
                    FhirSubstanceSpecification = substanceSpecifications,
                    BaseResource = substanceSpecifications,
                    FhirId = substanceSpecifications.Id,
                    Identifiers = ToStringHelper.IdentifierToString(new List<Identifier> { substanceSpecifications.Identifier }),
                    LastUpdated = substanceSpecifications.Meta?.LastUpdated?.DateTime,
                    Type = ToStringHelper.CodeableConceptToCellString(substanceSpecifications.Type),
                    Status = ToStringHelper.CodeableConceptToCellString(substanceSpecifications.Status),
                    Domain = ToStringHelper.CodeableConceptToCellString(substanceSpecifications.Domain),
                    Description = substanceSpecifications.Description,
                    Comment = substanceSpecifications.Comment
                };

                dtoItems.Add(dtoItem);
            });

            // A new list is built on each call, so callers can change the returned rows list
            // without touching the stored records list.
            return dtoItems;
        }
    }
}
