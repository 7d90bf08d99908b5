/*
 * Renders an Observation's components and reference ranges as HTML fragments. Components writes
 * labelled lines for each non-null component's code, value, data-absent reason and
 * interpretations, then embeds each of its reference ranges through the private ReferenceRange
 * method ahead of the component's extensions. ReferenceRanges reuses the same private method for a
 * standalone list of ranges. Both public methods add one h3 heading for the whole list, pass the
 * builder to FhirRenderingHelper.TidyUpNewLines and return an HtmlString. ReferenceRange returns a
 * plain string with no heading, so it can be nested inside either.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Helper class for rendering Fhir Observation
    /// </summary>
    public static class FhirObservationRenderingHelper
    {
        /// <summary>
        /// Renders Components
        /// </summary>
        public static HtmlString Components(List<Hl7.Fhir.Model.Observation.ComponentComponent> components)
        {
            var sb = new StringBuilder();
            if (components != null && components.Any())
            {
                foreach (var c in components)
                {
                    if (c != null)
                    {
                        if (c.Code != null)
                        {
                            sb.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(c.Code)}").Append("<br/>");
                        }
                        if (c.Value != null)
                        {
                            sb.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.DataTypeObjectToString(c.Value)}").Append("<br/>");
                        }
                        if (c.DataAbsentReason != null)
                        {
                            sb.Append($"<span class='label'>Data Absent Reason:</span> {FhirRenderingHelper.DataTypeObjectToString(c.DataAbsentReason)}").Append("<br/>");
                        }
                        if (c.Interpretation != null)
                        {
                            // Interpretation is a list, so each entry gets its own
                            // 'Interpretation' line; a non-null but empty list writes nothing.
                            foreach (var i in c.Interpretation)
                            {
                                sb.Append($"<span class='label'>Interpretation:</span> {FhirRenderingHelper.DataTypeObjectToString(i)}").Append("<br/>");
                            }
                        }
                        if (c.ReferenceRange != null && c.ReferenceRange.Any())
                        {
                            foreach (var r in c.ReferenceRange)
                            {
                                if (r != null)
                                {
                                    // A break is written before each nested range so that its
                                    // lines start clearly after the component's own fields. Null
                                    // ranges are skipped here because ReferenceRange does not
                                    // check its argument.
                                    sb.Append("<br/>").Append(ReferenceRange(r));
                                }
                            }
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(c.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Components</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }


        /// <summary>
        /// Returns plain text rather than HtmlString and adds no heading or tidying, leaving those
        /// to the caller. item must be non-null, and both callers filter out nulls before calling.
        /// </summary>
        private static String ReferenceRange(Hl7.Fhir.Model.Observation.ReferenceRangeComponent item)
        {
            var sb = new StringBuilder();
            if (item.Text != null)
            {
                sb.Append($"<span class='label'>Text:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Text)}").Append("<br/>");
            }
            if (item.Age != null)
            {
                sb.Append($"<span class='label'>Age:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Age)}").Append("<br/>");
            }
            if (item.Low != null)
            {
                sb.Append($"<span class='label'>Low:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Low)}").Append("<br/>");
            }
            if (item.High != null)
            {
                sb.Append($"<span class='label'>High:</span> {FhirRenderingHelper.DataTypeObjectToString(item.High)}").Append("<br/>");
            }
            if (item.Type != null)
            {
                sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
            }
            if (item.AppliesTo != null)
            {
                // Each AppliesTo entry gets its own line, in list order.
                foreach (var a in item.AppliesTo)
                {
                    sb.Append($"<span class='label'>Applies to:</span> {FhirRenderingHelper.DataTypeObjectToString(a)}").Append("<br/>");
                }
            }
            // The break after the extensions closes this range's block, and in ReferenceRanges it
            // is the only separator between consecutive ranges.
            sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
            return sb.ToString();
        }


        /// <summary>
        /// Renders ReferenceRange
        /// </summary>
        public static HtmlString ReferenceRanges(List<Hl7.Fhir.Model.Observation.ReferenceRangeComponent> references)
        {
            var sb = new StringBuilder();
            if (references != null && references.Any())
            {
                foreach (var r in references)
                {
                    if (r != null)
                    {
                        // Ranges are concatenated directly; unlike in Components, no extra break
                        // is placed before each one.
                        sb.Append(ReferenceRange(r));
                    }
                }
                // Only non-null entries append anything, so a list of all-null ranges leaves sb
                // empty and no heading is written.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Reference Ranges</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
    }
}
