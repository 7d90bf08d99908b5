/*
 * Turns the dosage and performer parts of a MedicationAdministration into HTML fragments for
 * display. Each method writes labelled lines only for populated fields and prefixes a section
 * heading once the builder holds text. It then passes the builder to
 * FhirRenderingHelper.TidyUpNewLines before wrapping it in an HtmlString. Value formatting,
 * reference rendering and extension output are all delegated to FhirRenderingHelper.
 */
using System;
using Microsoft.AspNetCore.Html;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Hl7.Fhir.Model;

namespace Cyvoto.Client.App.Helpers {

    public static class FhirMedicationAdministrationRenderingHelper {

        public static HtmlString Dosage(MedicationAdministration.DosageComponent item) {
            StringBuilder strResults = new StringBuilder();
            if (item != null) {
                // Text is a plain string, so an empty value is skipped as well as a null one; the
                // other fields are only checked for null.
                if (!String.IsNullOrEmpty(item.Text)) {
                    strResults.Append($"<span class='label'>Text:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Text)}").Append("<br/>");
                }
                if (item.Site != null) {
                    strResults.Append($"<span class='label'>Site:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Site)}").Append("<br/>");
                }
                if (item.Route != null) {
                    strResults.Append($"<span class='label'>Route:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Route)}").Append("<br/>");
                }
                if (item.Method != null) {
                    strResults.Append($"<span class='label'>Method:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Method)}").Append("<br/>");
                }
                if (item.Dose != null) {
                    strResults.Append($"<span class='label'>Dose:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Dose)}").Append("<br/>");
                }
                if (item.Rate != null) {
                    strResults.Append($"<span class='label'>Rate:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Rate)}").Append("<br/>");
                }
                // The break is appended even when there are no extensions, so for any non-null
                // item the length check below passes and the Dosage heading is always emitted.
                strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                if (strResults.Length > 0) {
                    // The heading is inserted at position 0 after the body is built, so it ends up
                    // above the fields, and a closing break follows the whole section.
                    strResults.Insert(0, $"<h3>Dosage</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        public static HtmlString Performer(List<MedicationAdministration.PerformerComponent> items) {
            StringBuilder strResults = new StringBuilder();
            // A null or empty list returns an empty HtmlString with no heading, and TidyUpNewLines
            // is not called.
            if (items != null && items.Any()) {
                foreach (var item in items) {
                    if (item != null) {
                        if (item.Function != null) {
                            strResults.Append($"<span class='label'>Function:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Function)}").Append("<br/>");
                        }
                        if (item.Actor != null) {
                            // The actor reference is appended as ResourceAsString returns it, with
                            // no label or break added here.
                            strResults.Append(FhirRenderingHelper.ResourceAsString(item.Actor, null));
                        }
                        // Each non-null performer ends with its extensions and a break, which
                        // separates consecutive performers in the output.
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
