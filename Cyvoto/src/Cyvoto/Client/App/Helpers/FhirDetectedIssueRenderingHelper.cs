/*
 * Renders the evidence and mitigation parts of a FHIR DetectedIssue as HTML fragments. Each method
 * loops over a list and writes labelled lines for populated fields and unlabelled reference blocks
 * through FhirRenderingHelper, closing every non-null entry with its extensions and a break. An h3
 * heading and a trailing break are added only when something was written, and then TidyUpNewLines
 * runs. A null or empty list returns an empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirDetectedIssueRenderingHelper
    {
        /// <summary>
        /// Return Evidence List as an HtmlString
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static HtmlString Evidence(List<DetectedIssue.EvidenceComponent> items)
        {
            var sb = new StringBuilder();

            // A null or empty list skips rendering, the heading and tidying.
            if(items is not null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item is not null)
                    {
                        // The Code list is passed whole to DataTypeObjectToString, so all codes
                        // share one labelled line.
                        if (item.Code is not null)
                        {
                            sb.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Code)}").Append("<br/>");
                        }

                        // Each detail reference is written by ResourceAsString in list order, with
                        // no label or separator added here.
                        foreach (var det in item.Detail)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(det));
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }

                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Evidence</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Return Mitigation List as an HtmlString
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static HtmlString Mitigation(List<DetectedIssue.MitigationComponent> items)
        {
            var sb = new StringBuilder();

            if (items is not null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item is not null)
                    {
                        // Action, Date and Author each appear only when set. The author reference
                        // is written without a label.
                        if (item.Action is not null)
                        {
                            sb.Append($"<span class='label'>Action:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Action)}").Append("<br/>");
                        }

                        if (item.Date is not null)
                        {
                            sb.Append($"<span class='label'>Date:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Date)}").Append("<br/>");
                        }

                        if (item.Author is not null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Author));
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }

                }

                // The heading is inserted at index 0 after the loop, so it appears only when at
                // least one non-null mitigation was rendered.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Mitigation</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

    }
}
