/*
 * Stores MessageHeader resources and maps them to JSON or to DTO rows that flatten endpoints and
 * references. AddResource appends to the private list, and MapToDto reads it in insertion order,
 * producing one row per header.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{

    public class FhirDataMessageHeader : IFhirDataObj
    {



        List<MessageHeader> MessageHeaders { get; set; } = new List<MessageHeader>();

        public FhirDataMessageHeader()
        {

        }


        public bool AddResource(Resource resource)
        {
            if (resource is MessageHeader item)
            {
                MessageHeaders.Add(item);

                return true;
            }

            return false;
        }



        public string SerializeData(JsonSerializerOptions opts)
        {

            return JsonSerializer.Serialize(MessageHeaders, opts);
        }





        /// <summary>
        /// The returned list is new on each call, but each DTO still references the stored resource
        /// object.
        /// </summary>
        public List<BaseDto> MapToDto()
        {
            var dtoList = new List<BaseDto>();

            foreach (var factObj in MessageHeaders)

            {
                // Only the first destination's Name is kept, so a header with three destinations
                // shows just one, and an empty or null destination list gives null; Source
                // likewise yields its Name or null, and Sender and Author each become a single
                // reference DTO.
                var recordObj = new MessageHeaderDto
                {
                    ID = factObj.Id,
                    FhirObjectType = FhirObjectType.MessageHeader,

                    FhirMessageHeader = factObj,
                    BaseResource = factObj,
                    FhirId = factObj.Id,

                    LastUpdated = factObj.Meta?.LastUpdated?.DateTime,

                    Destination = factObj.Destination?.FirstOrDefault()?.Name,
                    Reason = ToStringHelper.DataTypeObjectToString(factObj.Reason),
                    Source = factObj.Source?.Name,
                    Sender = FhirResourceHelper.ReferenceDtoFromObject(factObj.Sender),
                    Author = FhirResourceHelper.ReferenceDtoFromObject(factObj.Author),

                };

                dtoList.Add(recordObj);

            }

            return dtoList;

        }

    }
}
