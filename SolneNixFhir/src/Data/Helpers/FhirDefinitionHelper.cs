/*
 * Maps a lowercase resource identifier string to the FhirObjectType enum, falling back to
 * NotSpecified.
 */
using Hl7.Fhir.Model;
using SolneNix.Fhir.Data.Constants.Enums;

namespace SolneNix.Fhir.Data.Helpers;

public static class FhirDefinitionHelper
{
    public static FhirObjectType MapToFhirObject(string id)
    {
        // Matching is case-sensitive, so "Patient" yields NotSpecified.
        switch (id)
        {
            case "patient":
                return FhirObjectType.Patient;
            case "organization":
                return FhirObjectType.Organization;
            default:
                return FhirObjectType.NotSpecified;
        }        
    }
}
