/*
 * Renders a Practitioner's qualifications as one HTML block. Each qualification contributes its
 * code, period, identifiers, issuer and extensions through FhirRenderingHelper, and a
 * Qualifications heading is prepended after the body is built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;

namespace Cyvoto.Client.App.Helpers;

public static class FhirPractitionerRenderingHelper
{
    public static HtmlString Qualifications(List<Practitioner.QualificationComponent> qualifications)
    {
        var returnVal = new StringBuilder();

        // A null or empty list returns an empty HtmlString without calling TidyUpNewLines.
        if (qualifications != null && qualifications.Any())
        {
            // Entries are dereferenced without a null check, so the list must not contain null.
            foreach (var data in qualifications)
            {
                if (data.Code != null)
                    returnVal.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Code)}").Append("<br/>");

                if (data.Period != null)
                    returnVal.Append($"<span class='label'>Period:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Period)}").Append("<br/>");

                if (data.Identifier != null && data.Identifier.Any())
                {
                    // Each identifier is preceded by a break, so every identifier starts on its
                    // own line.
                    foreach (var item in data.Identifier)
                    {
                        returnVal.Append("<br/>");
                        returnVal.Append(FhirRenderingHelper.IdentifierAsString(item));
                    }
                }

                if (data.Issuer != null)
                    returnVal.Append(FhirRenderingHelper.ResourceAsString(data.Issuer));

                returnVal.Append(FhirRenderingHelper.AddAnyExtensions(data.Extension)).Append("<br/>");
            }

            // Every qualification appends at least a trailing break, so a non-empty list always
            // gets the heading. The heading is inserted at index 0, and a final break closes the
            // block.
            if (returnVal.Length > 0)
                returnVal.Insert(0, $"<h3>Qualifications</h3>").Append("<br/>");

            FhirRenderingHelper.TidyUpNewLines(returnVal);
        }

        return new HtmlString(returnVal.ToString());
    }
}
