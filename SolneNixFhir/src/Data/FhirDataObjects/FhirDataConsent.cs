/*
 * Stores Consent resources and produces JSON or ConsentDto rows. MapToDto tries a full mapping for
 * each consent. When that throws InvalidCastException, it falls back to a mapping without Status.
 * The fallback also clears Status on the stored resource, so it changes what later SerializeData
 * calls write.
 */
using System.Text.Json;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;

namespace SolneNix.Fhir.Data.FhirDataObjects;

public class FhirDataConsent : IFhirDataObj
{
    private List<Consent> Consents { get; set; }

    public FhirDataConsent()
    {
        Consents = new List<Consent>();
    }
    public bool AddResource(Resource resource)
    {
        if (resource is Consent consent) 
        {
            Consents.Add(consent);
            return true;
        }
        return false;
    }
    public string SerializeData(JsonSerializerOptions opts)
    {
        return JsonSerializer.Serialize(Consents, typeof(List<Consent>), opts);
    }

    public List<BaseDto> MapToDto()
    {
        List<BaseDto> result = new List<BaseDto>();
        foreach (var consent in Consents)
        {
            try
            {
                // Scope is a single CodeableConcept, so it is wrapped in a one-element list to
                // reuse the list formatter that Category also goes through.
                var dto = new ConsentDto
                {
                    ID = consent.Id,
                    FhirObjectType = FhirObjectType.Consent,
                    FhirConsent = consent,
                    BaseResource = consent,
                    FhirId = consent.Id,
                    LastUpdated = consent.Meta?.LastUpdated?.DateTime,
                    Identifiers = ToStringHelper.IdentifierToString(consent.Identifier),
                    Status = consent.Status?.ToString(),
                    Scope = ToStringHelper.CodeableConceptsListToCellString(new List<CodeableConcept>(){consent.Scope}),
                    Category = ToStringHelper.CodeableConceptsListToCellString(consent.Category),
                    DateTime = consent.DateTime,
                    Patient = FhirResourceHelper.ReferenceDtoFromObject(consent.Patient)
                };
                result.Add(dto);
            }
            catch (InvalidCastException)
            {
                // Same fields as the first attempt except Status. An InvalidCastException raised
                // here is not caught and leaves MapToDto.
                var dto = new ConsentDto
                {
                    ID = consent.Id,
                    FhirObjectType = FhirObjectType.Consent,
                    FhirConsent = consent,
                    BaseResource = consent,
                    FhirId = consent.Id,
                    LastUpdated = consent.Meta?.LastUpdated?.DateTime,
                    Identifiers = ToStringHelper.IdentifierToString(consent.Identifier),
                    Scope = ToStringHelper.CodeableConceptsListToCellString(new List<CodeableConcept>(){consent.Scope}),
                    Category = ToStringHelper.CodeableConceptsListToCellString(consent.Category),
                    DateTime = consent.DateTime,
                    Patient = FhirResourceHelper.ReferenceDtoFromObject(consent.Patient)
                };
                // The consent is the same object held in Consents and referenced by the DTO.
                // Clearing Status here is therefore seen through FhirConsent, BaseResource and any
                // later SerializeData call. A later MapToDto call reads a null Status for this
                // consent.
                consent.Status = null;
                result.Add(dto);
            }
        }
        return result;
    }
}
