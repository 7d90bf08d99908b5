/*
 * Gathers FHIR EpisodeOfCare resources and turns them into JSON or EpisodeOfCareDto objects. It
 * works the same way as the Endpoint collector: AddResource filters by type and appends.
 * SerializeData and MapToDto then both walk the resulting list.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataEpisodeOfCare : IFhirDataObj
    {
        /// <summary>
        /// Created empty in the constructor, so neither output method meets a null list.
        /// </summary>
        private List<EpisodeOfCare> EpisodeOfCares { get; set; }

        public FhirDataEpisodeOfCare()
        {
            EpisodeOfCares = new List<EpisodeOfCare>();
        }

        public bool AddResource(Resource resource)
        {

            // Only an EpisodeOfCare is stored; any other resource, or null, is rejected with a
            // false return.
            if (resource is EpisodeOfCare obj)
            {
                EpisodeOfCares.Add(obj);
                return true;
            }

            return false;
        }

        public string SerializeData(JsonSerializerOptions opts)
        {
            // Serializes against List<EpisodeOfCare> using the caller's options, so naming and
            // formatting depend on opts.
            return JsonSerializer.Serialize(EpisodeOfCares, typeof(List<EpisodeOfCare>), opts);
        }

        public List<BaseDto> MapToDto()
        {

            var returnList = new List<BaseDto>();

            foreach (var episodeOfCare in EpisodeOfCares)
            {

                // The Id is copied into both ID and FhirId. Period is flattened to one string and
                // the Type codeable concepts to a cell string. Patient becomes a reference DTO,
                // and a missing Meta, LastUpdated or Status yields null.
                var fhirDataEpisodeOfCareDto = new EpisodeOfCareDto

                {
                    ID = episodeOfCare.Id,
                    FhirObjectType = FhirObjectType.EpisodeOfCare,
                    FhirEpisodeOfCare = episodeOfCare,
                    BaseResource = episodeOfCare,
                    FhirId = episodeOfCare.Id,
                    Identifiers = ToStringHelper.IdentifierToString(episodeOfCare.Identifier),
                    LastUpdated = episodeOfCare.Meta?.LastUpdated?.DateTime,
                    Status = episodeOfCare.Status?.ToString(),
                    Period = ToStringHelper.DataTypeObjectToString(episodeOfCare.Period),
                    Type = ToStringHelper.CodeableConceptsListToCellString(episodeOfCare.Type),
                    Patient = FhirResourceHelper.ReferenceDtoFromObject(episodeOfCare.Patient),
                };


                returnList.Add(fhirDataEpisodeOfCareDto);

            }

            // One DTO for each stored episode, in the order added.
            return returnList;
        }

    }
}
