/*
 * Collects SubstanceSourceMaterial resources and presents them either as one JSON array or as
 * table rows. AddResource is the only writer of the private list, while SerializeData and MapToDto
 * only read it. Each output therefore covers every record added before the call, and calling them
 * again gives the same set of rows.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    /// <summary>
    /// Holds only SubstanceSourceMaterial resources; each yields one table row.
    /// </summary>
    public class FhirDataSubstanceSourceMaterial : IFhirDataObj
    {
        /// <summary>
        /// Grows only through AddResource and nothing removes entries, so a resource added twice
        /// appears twice in both outputs.
        /// </summary>
        private List<SubstanceSourceMaterial> SubstanceSourceMaterials { get; set; }

        public FhirDataSubstanceSourceMaterial()
        {
            SubstanceSourceMaterials = new();
        }

        /// <summary>
        /// Returns false for other resource types so the caller can route them elsewhere.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is SubstanceSourceMaterial substanceSourceMaterial)
            {
                SubstanceSourceMaterials.Add(substanceSourceMaterial);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Serializes the whole list; with nothing added the result is an empty JSON array.
        /// </summary>
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(SubstanceSourceMaterials, opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> dtoItems = new();

            SubstanceSourceMaterials.ForEach(substanceSourceMaterial =>
            {
                // The resource's Id fills both ID and FhirId, and the resource object itself is
                // kept in FhirSubstanceSourceMaterial and BaseResource so the row can reach the
                // full record. The three coded fields go through the same single-concept cell
                // formatter, while OrganismName is copied as plain text.
                var dtoItem = new SubstanceSourceMaterialDto()
                {
                    ID = substanceSourceMaterial.Id,
                    FhirObjectType = FhirObjectType.SubstanceSourceMaterial,
                    FhirSubstanceSourceMaterial = substanceSourceMaterial,
                    BaseResource = substanceSourceMaterial,
                    FhirId = substanceSourceMaterial.Id,
                    LastUpdated = substanceSourceMaterial.Meta?.LastUpdated?.DateTime,
                    SourceMaterialClass = ToStringHelper.CodeableConceptToCellString(substanceSourceMaterial.SourceMaterialClass),
                    SourceMaterialType = ToStringHelper.CodeableConceptToCellString(substanceSourceMaterial.SourceMaterialType),
                    SourceMaterialState = ToStringHelper.CodeableConceptToCellString(substanceSourceMaterial.SourceMaterialState),
                    OrganismName = substanceSourceMaterial.OrganismName
                };

                dtoItems.Add(dtoItem);
            });

            return dtoItems;
        }
    }
}
