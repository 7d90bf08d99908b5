/*
 * Collects FHIR EffectEvidenceSynthesis resources and emits them as JSON or as DTOs. AddResource
 * keeps a resource only when it is an EffectEvidenceSynthesis and returns false otherwise. Both
 * output methods read whatever has been added so far.
 */
namespace SolneNix.Fhir.Data.FhirDataObjects;

using SolneNix.Fhir.Dto;

public class FhirDataEffectEvidenceSynthesis : IFhirDataObj
{
    #region Props

    private List<EffectEvidenceSynthesis> EffectEvidenceSynthesiss { get; set; }
    #endregion

    #region Constructors

    public FhirDataEffectEvidenceSynthesis()
    {
        EffectEvidenceSynthesiss = new List<EffectEvidenceSynthesis>();
    }

    #endregion

    #region IFhirDataObjImplementation

    public bool AddResource(Resource resource)
    {
        if (resource is not EffectEvidenceSynthesis effectEvidenceSynthesis) return false;
        EffectEvidenceSynthesiss.Add(effectEvidenceSynthesis);
        return true;

    }

    public string SerializeData(JsonSerializerOptions opts)
    {
        // Serializes with the declared list type, so with no resources added the output is an
        // empty JSON array.
        return JsonSerializer.Serialize(EffectEvidenceSynthesiss,typeof(List<EffectEvidenceSynthesis>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> results = new();
        foreach (EffectEvidenceSynthesis effectEvidenceSynthesis in EffectEvidenceSynthesiss)
        {
            // Only summary fields are copied: version, name, title, status and date, plus the
            // shared identity fields. Status and LastUpdated stay null when the source lacks them,
            // and the full resource is carried along in both FhirEffectEvidenceSynthesis and
            // BaseResource.
            EffectEvidenceSynthesisDto effectEvidenceSynthesisDto = new()
            {
                ID = effectEvidenceSynthesis.Id,
                LastUpdated = effectEvidenceSynthesis.Meta?.LastUpdated?.DateTime,
                FhirObjectType = FhirObjectType.EffectEvidenceSynthesis,
                FhirEffectEvidenceSynthesis = effectEvidenceSynthesis,
                BaseResource = effectEvidenceSynthesis,
                FhirId = effectEvidenceSynthesis.Id,
                Identifiers = ToStringHelper.IdentifierToString(effectEvidenceSynthesis.Identifier),
                Version = effectEvidenceSynthesis.Version,
                Name = effectEvidenceSynthesis.Name,
                Title = effectEvidenceSynthesis.Title,
                Status = effectEvidenceSynthesis.Status?.ToString(),
                Date = effectEvidenceSynthesis.Date
            };
            results.Add(effectEvidenceSynthesisDto);
        }

        return results;
    }

    #endregion
}
