/*
 * Holds ClinicalImpression resources added one by one and turns them into JSON or
 * ClinicalImpressionDto objects. AddResource fills the private list that SerializeData and
 * MapToDto both read. The mapping flattens nested data: it keeps the code of the first
 * investigation only and turns the encounter and subject references into reference DTOs.
 */
using Hl7.Fhir.Model;
using System.Text.Json;
using SolneNix.Fhir.Dto;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataClinicalImpression : IFhirDataObj
{
    /// <summary>
    /// Keeps the resources by reference; the DTOs built later share these same instances.
    /// </summary>
    private List<ClinicalImpression> ClinicalImpressions { get; set; }

    public FhirDataClinicalImpression()
    {
        ClinicalImpressions = new List<ClinicalImpression>();
    }

    public bool AddResource(Resource resource)
    {
        // A null resource fails the type test and yields false, as does any other resource type.
        if (resource is ClinicalImpression clinicalImpression)
        {
            ClinicalImpressions.Add(clinicalImpression);
            return true;
        }

        return false;
    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(ClinicalImpressions, opts);
    }

    public List<BaseDto> MapToDto()
    {
        var clinicalImpressionDtos = new List<BaseDto>();
        foreach (var clinicalImpression in ClinicalImpressions)
        {
            // Investigation uses only the first investigation's Code. With two investigations, the
            // second is dropped from the DTO. An empty or null list passes null to the helper.
            // Description is copied as is, while Status is converted with ToString and stays null
            // when unset.
            var clinicalImpressionDto = new ClinicalImpressionDto
            {
                ID = clinicalImpression.Id,
                FhirObjectType = FhirObjectType.ClinicalImpression,
                FhirClinicalImpression = clinicalImpression,
                BaseResource = clinicalImpression,
                FhirId = clinicalImpression.Id,
                Identifiers = ToStringHelper.IdentifierToString(clinicalImpression.Identifier),
                LastUpdated = clinicalImpression.Meta?.LastUpdated?.DateTime,
                Status = clinicalImpression.Status?.ToString(),
                Code = ToStringHelper.DataTypeObjectToString(clinicalImpression.Code),
                Description = clinicalImpression.Description,
                Investigation = ToStringHelper.DataTypeObjectToString(clinicalImpression.Investigation?.FirstOrDefault()?.Code),
                Encounter = FhirResourceHelper.ReferenceDtoFromObject(clinicalImpression.Encounter),
                Subject = FhirResourceHelper.ReferenceDtoFromObject(clinicalImpression.Subject)
            };
            
            // One DTO per stored impression, in the order they were added.
            clinicalImpressionDtos.Add(clinicalImpressionDto);
        }

        return clinicalImpressionDtos;
    }
}
