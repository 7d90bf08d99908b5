/*
 * Collects Group resources and exposes them as a JSON array or as GroupDto rows. The private list
 * is appended to only by AddResource, which takes only Group instances. Both output methods read
 * it in arrival order without changing it.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataGroup : IFhirDataObj
    {
        #region fields

        /// <summary>
        /// Initialized empty; every accepted group is appended, repeats included.
        /// </summary>
        private List<Group> Groups { get; set; }

        #endregion

        #region constructors

        public FhirDataGroup()
        {
            Groups = new List<Group>();
        }

        #endregion

        #region public methods

        // Add resource to collection
        public bool AddResource(Resource resource)
        {
            // Returns false, and stores nothing, for null or any other resource type.
            if (resource is Group group)
            {
                Groups.Add(group);
                return true;
            }
            return false;
        }

        public string? SerializeData(JsonSerializerOptions opts)
        {
            // Serializes to "[]" when the list is empty.
            return JsonSerializer.Serialize(Groups, typeof(List<Group>), opts);
        }

        public List<BaseDto> MapToDto()
        {
            List<BaseDto> retval = new List<BaseDto>();

            // Active and Quantity are nullable values turned into text: an Active of true becomes
            // "True" and a Quantity of 12 becomes "12". Either stays null when unset.
            foreach (var x in Groups)
            {
                // Map FHIR object to dto
                var groupDto = new GroupDto
                {
                    // Standard Fhir
                    ID = x.Id,
                    FhirObjectType = FhirObjectType.Group,
                    FhirGroup = x,
                    BaseResource = x,
                    FhirId = x.Id,
                    Identifiers = ToStringHelper.IdentifierToString(x.Identifier),
                    LastUpdated = x.Meta?.LastUpdated?.DateTime,
                    Type = x.Type?.ToString(),
                    Active = x.Active?.ToString(),
                    Name = x.Name,
                    Quantity = x.Quantity?.ToString(),
                    ManagingEntity = FhirResourceHelper.ReferenceDtoFromObject(x.ManagingEntity)
                };

                retval.Add(groupDto);
            }

            // An empty list, not null, when no groups were added.
            return retval;
        }

        #endregion
    }
}
