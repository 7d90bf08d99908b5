/*
 * Collects Coverage resources and emits them as JSON or as CoverageDto rows, and only AddResource
 * changes the list.
 */
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataCoverage : IFhirDataObj
{
    private List<Coverage> Coverages { get; set; }

    public FhirDataCoverage()
    {
        Coverages = new List<Coverage>();
    }
    public bool AddResource(Resource resource)
    {
        if (resource is Coverage coverage)
        {
            Coverages.Add(coverage);
            return true;
        }
        return false;
    }
    /// <summary>
    /// The declared type List&lt;Coverage&gt; is passed explicitly, so the serializer works from
    /// that type together with the caller-supplied options, which control naming and formatting of
    /// the output.
    /// </summary>
    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(Coverages, typeof(List<Coverage>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> result = new List<BaseDto>();
        foreach (var coverage in Coverages)
        {
            // Type is one CodeableConcept and goes through the single-concept formatter. Payor is
            // a list of references and uses the list reference helper, while PolicyHolder and
            // Beneficiary are single references.
            var dto = new CoverageDto
            {
                ID = coverage.Id,
                FhirObjectType = FhirObjectType.Coverage,
                FhirCoverage = coverage,
                BaseResource = coverage,
                FhirId = coverage.Id,
                LastUpdated = coverage.Meta?.LastUpdated?.DateTime,
                Identifiers = ToStringHelper.IdentifierToString(coverage.Identifier),
                Status = coverage.Status?.ToString(),
                Type = ToStringHelper.CodeableConceptToCellString(coverage.Type),
                Period = ToStringHelper.DataTypeObjectToString(coverage.Period),
                PolicyHolder = FhirResourceHelper.ReferenceDtoFromObject(coverage.PolicyHolder),
                Beneficiary = FhirResourceHelper.ReferenceDtoFromObject(coverage.Beneficiary),
                Payor = FhirResourceHelper.ReferencesDtoFromObjectList(coverage.Payor),
            };
            result.Add(dto);
        }
        return result;
    }
}
