/*
 * Renders two repeating parts of a FHIR EpisodeOfCare, diagnoses and status history, as HTML
 * fragments. Both methods skip a null or empty list and null entries, write the fields that are
 * set plus each entry's extensions, add an h3 heading when any text was produced, and finish with
 * FhirRenderingHelper.TidyUpNewLines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.EpisodeOfCare;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirEpisodeOfCareRenderingHelper
    {
        /// <summary>
        /// For each entry the order is the condition reference, then the rank, then a bold "Role"
        /// sub-heading with the role codes, then the extensions.
        /// </summary>
        public static HtmlString Diagnosis(List<DiagnosisComponent> diagnosis)
        {
            var sb = new StringBuilder();

            if (diagnosis != null && diagnosis.Any())
            {
                foreach (var item in diagnosis)
                {
                    if (item != null)
                    {
                        if (item.Condition != null)
                        {
                            // ResourceAsString supplies the whole text for the condition
                            // reference, and nothing is added around it here.
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Condition));
                        }

                        if (item.Rank != null)
                        {
                            sb.Append($"<span class='label'>Rank:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Rank)}").Append("<br/>");
                        }

                        if (item.Role != null)
                        {
                            // The leading break separates the Role sub-heading from whatever the
                            // entry wrote before it, and it is written even when Condition and
                            // Rank were both null.
                            sb.Append("<br/>").Append("<b>Role</b>").Append("<br/>");
                            sb.Append(FhirRenderingHelper.CodingListToString(item.Role)).Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Diagnosis</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Each entry shows its status and period when set; a list of only null entries gives empty
        /// text and no "Status History" heading.
        /// </summary>
        public static HtmlString StatusHistory(List<StatusHistoryComponent> histories)
        {
            var sb = new StringBuilder();

            if (histories != null && histories.Any())
            {
                foreach (var item in histories)
                {
                    if (item != null)
                    {
                        if (item.Status != null)
                        {
                            sb.Append($"<span class='label'>Status:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Status)}").Append("<br/>");
                        }

                        if (item.Period != null)
                        {
                            sb.Append($"<span class='label'>Period:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Period)}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Status History</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
