/*
 * Collects ResearchDefinition resources handed to it one at a time. It can then serialize the
 * whole collection to JSON or turn each resource into a ResearchDefinitionDto. AddResource is the
 * only method that writes the private list, and SerializeData and MapToDto only read it. Both
 * outputs therefore include every resource added before the call, in the order it was added.
 * AddResource refuses resources of any other type and returns false for them.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects
{
    public class FhirDataResearchDefinition : IFhirDataObj
    {
        #region Properties on Researchdefination

        /// <summary>
        /// Holds every accepted resource. The constructor creates it, so it is never null, and no
        /// code here removes entries, so it only grows.
        /// </summary>
        private List<ResearchDefinition> ResearchDefinitions
        {
            get;
            set;
        }

        #endregion

        public FhirDataResearchDefinition()
        {
            ResearchDefinitions = new List<ResearchDefinition>();
        }

        #region  Add to Researchdefination list
        public bool AddResource(Resource resource)
        {
            // A null resource fails the type test, so it returns false and is not added. Adding
            // the same resource twice stores it twice, and MapToDto then yields two DTOs for it.
            if (resource is ResearchDefinition)
            {
                ResearchDefinitions.Add(resource as ResearchDefinition);
                return true;
            }
            return false;
        }
        #endregion
        #region  Convert into json string with opetions

        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(ResearchDefinitions, opts);
        }
        #endregion
        #region map  to dto
        public  List<BaseDto> MapToDto()
        {
            List<BaseDto> output = new List<BaseDto>();
            foreach (ResearchDefinition researchDef in ResearchDefinitions)
            {
                ResearchDefinitionDto researchDefinitionDto = new ResearchDefinitionDto
                {
                    ID = researchDef.Id,
                    FhirObjectType = FhirObjectType.ResearchDefinition,
                    FhirResearchDefinition = researchDef,
                    BaseResource = researchDef,
                    FhirId = researchDef.Id,
                    Identifiers = researchDef.Identifier.IdentifierToString(),
                    LastUpdated = researchDef.Meta?.LastUpdated?.DateTime,
                    Status = researchDef.Status?.ToString(),
                    Name = researchDef.Name,
                    Version = researchDef.Version,
                    Publisher = researchDef.Publisher,
                    Title = researchDef.Title,

                };
                output.Add(researchDefinitionDto);
            }
            return output;
        }
        #endregion


    }
}
