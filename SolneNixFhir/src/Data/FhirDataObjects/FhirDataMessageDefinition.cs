/*
 * Holds MessageDefinition resources added via AddResource and produces either a JSON array of them
 * or a list of DTO rows. The private list is the only state, and both outputs reflect it in
 * arrival order.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System.Text.Json;

namespace SolneNix.Fhir.Data.FhirDataObjects
{

    public class FhirDataMessageDefinition : IFhirDataObj
    {



        List<MessageDefinition> MessageDefinitions { get; set; } = new List<MessageDefinition>();

        public FhirDataMessageDefinition()
        {

        }


        /// <summary>
        /// Null or any resource of another type returns false and is not stored.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is MessageDefinition item)
            {
                MessageDefinitions.Add(item);

                return true;
            }

            return false;
        }



        public string SerializeData(JsonSerializerOptions opts)
        {

            return JsonSerializer.Serialize(MessageDefinitions, opts);
        }





        public List<BaseDto> MapToDto()
        {
            var dtoList = new List<BaseDto>();

            foreach (var factObj in MessageDefinitions)

            {
                // Status becomes its enum text through ToString and stays null when unset; Date
                // and Publisher are copied directly, and Description uses a null-conditional
                // ToString so a missing description gives null rather than an exception.
                var recordObj = new MessageDefinitionDto
                {
                    ID = factObj.Id,
                    FhirObjectType = FhirObjectType.MessageDefinition,

                    FhirMessageDefinition = factObj,
                    BaseResource = factObj,
                    FhirId = factObj.Id,

                    Identifiers = ToStringHelper.IdentifierToString(factObj.Identifier),

                    LastUpdated = factObj.Meta?.LastUpdated?.DateTime,

                    Status = factObj.Status?.ToString(),
                    Name = factObj.Name,
                    Title = factObj.Title,

                    Date = factObj.Date,
                    Publisher = factObj.Publisher,
                    Description = factObj.Description?.ToString(),
                    


                };

                dtoList.Add(recordObj);

            }

            return dtoList;

        }

    }
}
