/*
 * Holds RiskEvidenceSynthesis resources added one by one and produces JSON or
 * RiskEvidenceSynthesisDto objects from them. The mapping copies identity and summary fields. The
 * whole resource is also attached to each DTO as both FhirRiskEvidenceSynthesis and BaseResource.
 * Both outputs read the same private list that AddResource fills, so results depend on what was
 * added beforehand.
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
    public class FhirDataRiskEvidenceSynthesis : IFhirDataObj
    {
        #region  Properties on Risk evidance synthesis
        private List<RiskEvidenceSynthesis> RiskEvidenceSynthesiss { get; set; }
        #endregion
        public FhirDataRiskEvidenceSynthesis()
        {
            RiskEvidenceSynthesiss = new List<RiskEvidenceSynthesis>();
        }
        #region Add to Risk evidance

        /// <summary>
        /// Returns true only when the resource was stored. Nothing is deduplicated, so adding the
        /// same synthesis twice makes SerializeData emit it twice.
        /// </summary>
        public bool AddResource(Resource resource)
        {
            if (resource is RiskEvidenceSynthesis)
            {
                RiskEvidenceSynthesiss.Add(resource as RiskEvidenceSynthesis);
                return true;
            }
            return false;
        }
        #endregion

        #region Convert into json string
        public string SerializeData(JsonSerializerOptions opts)
        {
            return JsonSerializer.Serialize(RiskEvidenceSynthesiss, opts);
        }
        #endregion

        #region  Map to Dto
        public List<BaseDto> MapToDto()
        {
            List<BaseDto> output = new List<BaseDto>();
            foreach (RiskEvidenceSynthesis riskEvidenceSynthesis in RiskEvidenceSynthesiss)
            {
                // Status goes through ?.ToString(), so an unset status stays null. Name, Version,
                // Publisher and Title are taken as stored on the resource.
                RiskEvidenceSynthesisDto riskEvidenceSynthesisDto = new RiskEvidenceSynthesisDto
                {
                    ID = riskEvidenceSynthesis.Id,
                    FhirObjectType = FhirObjectType.RiskEvidenceSynthesis,
                    FhirRiskEvidenceSynthesis = riskEvidenceSynthesis,
                    BaseResource = riskEvidenceSynthesis,
                    FhirId = riskEvidenceSynthesis.Id,
                    Identifiers = riskEvidenceSynthesis.Identifier.IdentifierToString(),
                    LastUpdated = riskEvidenceSynthesis.Meta?.LastUpdated?.DateTime,
                    Status = riskEvidenceSynthesis.Status?.ToString(),
                    Name = riskEvidenceSynthesis.Name,
                    Version = riskEvidenceSynthesis.Version,
                    Publisher = riskEvidenceSynthesis.Publisher,
                    Title = riskEvidenceSynthesis.Title
                };
                output.Add(riskEvidenceSynthesisDto);
            }
            return output;
        }
        #endregion

    }
}
