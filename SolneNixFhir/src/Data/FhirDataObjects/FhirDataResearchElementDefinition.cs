/*
 * Accumulates ResearchElementDefinition resources in one list and offers two read-only views of
 * that list. One is a JSON string built with serializer options the caller passes in. The other is
 * a list of ResearchElementDefinitionDto objects typed as BaseDto. Resources must be added before
 * serializing or mapping. An empty container serializes to an empty JSON array and maps to an
 * empty list.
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
    public class FhirDataResearchElementDefinition : IFhirDataObj
    {
        #region Properties on ResearchElementDefinations

        private List<ResearchElementDefinition> ResearchElementDefinitions { get; set; }
        #endregion
        public FhirDataResearchElementDefinition()
        {
            ResearchElementDefinitions = new List<ResearchElementDefinition>();
        }
        #region Add To ResearchElementDefinations
        public bool AddResource(Resource resource)
        {
            // The is test is false both for null and for any other resource type. Only matching
            // resources reach the list, and the return value tells the caller whether this
            // container took the resource.
            if (resource is ResearchElementDefinition)
            {
                ResearchElementDefinitions.Add(resource as ResearchElementDefinition);
                return true;
            }
            return false;
        }
        #endregion
        #region Convert To Json string
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(ResearchElementDefinitions, opts);
        }
        #endregion
        #region  Map To Dto
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> output = new List<BaseDto>();
            foreach (ResearchElementDefinition researchElementDef in ResearchElementDefinitions)
            {
                // ID and FhirId both take the resource Id. LastUpdated and Status go through ?.,
                // so a missing Meta, LastUpdated or Status gives null instead of throwing. For
                // example, a resource without Meta gets LastUpdated null.
                ResearchElementDefinitionDto researchElementDefinitionDto = new ResearchElementDefinitionDto
                {
                    ID = researchElementDef.Id,
                    FhirObjectType = FhirObjectType.ResearchElementDefinition,
                    FhirResearchElementDefinition = researchElementDef,
                    BaseResource = researchElementDef,
                    FhirId = researchElementDef.Id,
                    Identifiers = researchElementDef.Identifier.IdentifierToString(),
                    LastUpdated = researchElementDef.Meta?.LastUpdated?.DateTime,
                    Status = researchElementDef.Status?.ToString(),
                    Name = researchElementDef.Name,
                    Version = researchElementDef.Version,
                    Publisher = researchElementDef.Publisher,
                    Title = researchElementDef.Title,
                };
                output.Add(researchElementDefinitionDto);
            }
            return output;
        }
        #endregion

    }
}
