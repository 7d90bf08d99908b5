/*
 * Renders the substitution and dispense-request parts of a MedicationRequest as HTML fragments.
 * Both methods add labelled lines only for fields that are present and append extensions from
 * FhirRenderingHelper.AddAnyExtensions. They then prefix an h3 heading once the builder has
 * content and let TidyUpNewLines work on the builder before it becomes an HtmlString. A null
 * component gives an empty HtmlString.
 */
using Microsoft.AspNetCore.Html;
using System.Linq;
using System.Text;
using Hl7.Fhir.Model;

namespace Cyvoto.Client.App.Helpers {
    public static class FhirMedicationRequestRenderingHelper {

        public static HtmlString Substitution(MedicationRequest.SubstitutionComponent sub) {
            StringBuilder strResults = new StringBuilder();
            if (sub != null) {
                if (sub.Allowed != null) {
                    strResults.Append($"<span class='label'>Allowed:</span> {FhirRenderingHelper.DataTypeObjectToString(sub.Allowed)}").Append("<br/>");
                }
                // When the Allowed line was already written, an extra break goes in before the
                // reason, so with both fields set there are two breaks between the Allowed value
                // and the reason; with Allowed absent the reason starts the section.
                if (sub.Reason != null) {
                    if (strResults.Length > 0) {
                        strResults.Append("<br/>");
                    }
                    strResults.Append(FhirRenderingHelper.CodingListToString(sub.Reason, null)).Append("<br/>");
                }
                // The unconditional break means the heading below is added for every non-null
                // substitution, even one with no fields set.
                strResults.Append(FhirRenderingHelper.AddAnyExtensions(sub.Extension)).Append("<br/>");
                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Substitution</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        public static HtmlString DispenseRequest(MedicationRequest.DispenseRequestComponent dispense) {
            StringBuilder strResults = new StringBuilder();
            if (dispense != null) {
                // The quantity and duration of the initial fill are only read when InitialFill
                // exists. They are labelled with an Initial Fill prefix to keep them apart from
                // the top-level Quantity below.
                if (dispense.InitialFill != null) {
                    if (dispense.InitialFill.Quantity != null) {
                        strResults.Append($"<span class='label'>Initial Fill Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(dispense.InitialFill.Quantity)}").Append("<br/>");
                    }
                    if (dispense.InitialFill.Duration != null) {
                        strResults.Append($"<span class='label'>Initial Fill Duration:</span> {FhirRenderingHelper.DataTypeObjectToString(dispense.InitialFill.Duration)}").Append("<br/>");
                    }
                }
                if (dispense.Performer != null) {
                    // The performer reference is written without a label or trailing break, so its
                    // layout depends on what ResourceAsString returns.
                    strResults.Append(FhirRenderingHelper.ResourceAsString(dispense.Performer, null));
                }
                if (dispense.ExpectedSupplyDuration != null) {
                    strResults.Append($"<span class='label'>Expected Supply Duration:</span> {FhirRenderingHelper.DataTypeObjectToString(dispense.ExpectedSupplyDuration)}").Append("<br/>");
                }
                if (dispense.Quantity != null) {
                    strResults.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(dispense.Quantity)}").Append("<br/>");
                }
                if (dispense.NumberOfRepeatsAllowed != null) {
                    strResults.Append($"<span class='label'>Number of Repeats Allowed:</span> {FhirRenderingHelper.DataTypeObjectToString(dispense.NumberOfRepeatsAllowed)}").Append("<br/>");
                }
                if (dispense.ValidityPeriod != null) {
                    strResults.Append($"<span class='label'>Validity Period:</span> {FhirRenderingHelper.DataTypeObjectToString(dispense.ValidityPeriod)}").Append("<br/>");
                }
                if (dispense.DispenseInterval != null) {
                    strResults.Append($"<span class='label'>Dispense Interval:</span> {FhirRenderingHelper.DataTypeObjectToString(dispense.DispenseInterval)}").Append("<br/>");
                }
                strResults.Append(FhirRenderingHelper.AddAnyExtensions(dispense.Extension)).Append("<br/>");
                // As in Substitution, the preceding break makes this check pass whenever dispense
                // is non-null, so the Dispense Request heading is always added.
                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Dispense Request</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }
    }
}
