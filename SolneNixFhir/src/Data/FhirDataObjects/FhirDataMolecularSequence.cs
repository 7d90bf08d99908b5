/*
 * Collects MolecularSequence resources and turns them into a JSON array or into DTO rows where
 * referenced resources become reference DTOs. AddResource is the only writer to the private list,
 * and the outputs read it in the order resources were accepted.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{

    public class FhirDataMolecularSequence : IFhirDataObj
    {



        List<MolecularSequence> MolecularSequences { get; set; } = new List<MolecularSequence>();

        public FhirDataMolecularSequence()
        {

        }


        /// <summary>
        /// A type pattern match: null and other resource types give false and leave the list
        /// untouched; repeated adds are kept as separate entries.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is MolecularSequence item)
            {
                MolecularSequences.Add(item);

                return true;
            }

            return false;
        }



        public string SerializeData(JsonSerializerOptions opts)
        {

            return JsonSerializer.Serialize(MolecularSequences, opts);
        }





        public List<BaseDto> MapToDto()
        {
            var dtoList = new List<BaseDto>();

            foreach (var factObj in MolecularSequences)

            {
                // Type and Quantity use the generic data-type helper, while Patient, Specimen,
                // Device and Performer each map one reference to a reference DTO; LastUpdated
                // keeps the timestamp's clock time without its offset, or null if Meta or the
                // timestamp is missing.
                var recordObj = new MolecularSequenceDto
                {
                    ID = factObj.Id,
                    FhirObjectType = FhirObjectType.MolecularSequence,

                    FhirMolecularSequence = factObj,
                    BaseResource = factObj,
                    FhirId = factObj.Id,

                    Identifiers = ToStringHelper.IdentifierToString(factObj.Identifier),

                    LastUpdated = factObj.Meta?.LastUpdated?.DateTime,

                    Type = ToStringHelper.DataTypeObjectToString(factObj.Type),
                    Quantity = ToStringHelper.DataTypeObjectToString(factObj.Quantity),
                    Patient = FhirResourceHelper.ReferenceDtoFromObject(factObj.Patient),
                    Specimen = FhirResourceHelper.ReferenceDtoFromObject(factObj.Specimen),
                    Device = FhirResourceHelper.ReferenceDtoFromObject(factObj.Device),
                    Performer = FhirResourceHelper.ReferenceDtoFromObject(factObj.Performer),


                };

                dtoList.Add(recordObj);

            }

            return dtoList;

        }

    }
}
