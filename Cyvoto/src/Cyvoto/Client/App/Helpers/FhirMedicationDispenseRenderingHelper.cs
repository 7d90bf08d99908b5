/*
 * Builds HTML fragments for the substitution and performer parts of a MedicationDispense. It
 * follows the pattern of the other rendering helpers: labelled lines for populated fields,
 * references through FhirRenderingHelper.ResourceAsString, and then extensions. After that, a
 * heading is prefixed once the builder has text, and a final pass goes through TidyUpNewLines.
 */
using System;
using Microsoft.AspNetCore.Html;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Hl7.Fhir.Model;

namespace Cyvoto.Client.App.Helpers {

    public static class FhirMedicationDispenseRenderingHelper {

        public static HtmlString Substitution(MedicationDispense.SubstitutionComponent item) {
            StringBuilder strResults = new StringBuilder();
            if (item != null) {
                if (item.WasSubstituted != null) {
                    strResults.Append($"<span class='label'>Was Substituted:</span> {FhirRenderingHelper.DataTypeObjectToString(item.WasSubstituted)}").Append("<br/>");
                }
                if (item.Type != null) {
                    strResults.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                }
                if (item.Reason != null) {
                    // Reason is a list whose entries are formatted one by one and joined with a
                    // comma and space, so two reasons render as one line like Reason: A, B; an
                    // empty but non-null list still writes the label.
                    strResults.Append($"<span class='label'>Reason:</span> {string.Join(", ", item.Reason.Select(FhirRenderingHelper.DataTypeObjectToString))}").Append("<br/>");
                }
                // Each responsible party reference is rendered in list order with no label of its
                // own.
                foreach (var res in item.ResponsibleParty) {
                    strResults.Append(FhirRenderingHelper.ResourceAsString(res, null));
                }
                // Because this break is always appended, the Substitution heading appears for any
                // non-null component.
                strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Substitution</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        public static HtmlString Performer(List<MedicationDispense.PerformerComponent> items) {
            StringBuilder strResults = new StringBuilder();
            if (items != null && items.Any()) {
                // Null performer entries are skipped; a null or empty list produces an empty
                // result with no heading.
                foreach (var item in items) {
                    if (item != null) {
                        if (item.Function != null) {
                            strResults.Append($"<span class='label'>Function:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Function)}").Append("<br/>");
                        }
                        if (item.Actor != null) {
                            strResults.Append(FhirRenderingHelper.ResourceAsString(item.Actor, null));
                        }
                        strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Performer</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }
    }
}
