/*
 * Renders the supporting information, insurance and item parts of a FHIR
 * CoverageEligibilityRequest as HTML fragments. Each method loops over a list and appends a
 * labelled line per populated field, with value formatting delegated to FhirRenderingHelper and
 * references written by ResourceAsString. Each non-null entry closes with its extensions and a
 * break. Only when the builder holds text is an h3 heading prepended and a break appended, and
 * TidyUpNewLines then runs on the result. Null or empty lists return an empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// A Class for displaying Coverage Eligibility Request Components
    /// </summary>
    public static class FhirCoverageEligibilityRequestRenderingHelper
    {
        /// <summary>
        /// Return SupportingInfo List as an HtmlString
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static HtmlString SupportingInfo(List<CoverageEligibilityRequest.SupportingInformationComponent> items)
        {
            var sb = new StringBuilder();

            // A null or empty list bypasses rendering, the heading and tidying, and returns an
            // empty HtmlString.
            if (items is not null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item is not null)
                    {
                        // Sequence is a nullable int, so HasValue gates it. A sequence of 0 is
                        // still shown.
                        if (item.Sequence.HasValue)
                        {
                            sb.Append($"<span class='label'>Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Sequence)}").Append("<br/>");
                        }

                        // The information reference is written without a label, using whatever
                        // ResourceAsString produces.
                        if (item.Information is not null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Information));
                        }

                        // AppliesToAll is a nullable bool, so an explicit false is shown and only
                        // an unset value is skipped.
                        if (item.AppliesToAll.HasValue)
                        {
                            sb.Append($"<span class='label'>Applies To All:</span> {FhirRenderingHelper.DataTypeObjectToString(item.AppliesToAll)}").Append("<br/>");
                        }

                        // Each non-null entry ends with its extensions and a break, so the builder
                        // is non-empty whenever at least one entry is non-null.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // For example, one entry with Sequence 1 and nothing else produces the heading,
                // the Sequence line, the extensions output and two breaks. A list of only nulls
                // produces nothing.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Supporting Info</h3>").Append("<br/>");
                }

                // Tidying runs after the heading is inserted, so it sees the whole fragment.
                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Return Insurance List as an HtmlString
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static HtmlString Insurance(List<CoverageEligibilityRequest.InsuranceComponent> items)
        {
            var sb = new StringBuilder();

            if (items is not null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item is not null)
                    {
                        // Focal is a nullable bool, so an explicit false is shown.
                        if (item.Focal.HasValue)
                        {
                            sb.Append($"<span class='label'>Focal:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Focal)}").Append("<br/>");
                        }

                        if (item.Coverage is not null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Coverage));
                        }

                        // The string test skips both null and empty arrangements, so an empty
                        // string never yields a blank labelled line.
                        if (!String.IsNullOrEmpty(item.BusinessArrangement))
                        {
                            sb.Append($"<span class='label'>Business Arrangement:</span> {FhirRenderingHelper.DataTypeObjectToString(item.BusinessArrangement)}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Insurance</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Return Item List as an HtmlString
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static HtmlString Item(List<CoverageEligibilityRequest.DetailsComponent> items)
        {
            var sb = new StringBuilder();

            if (items is not null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item is not null)
                    {
                        // SupportingInfoSequence is checked only for null and passed whole to
                        // DataTypeObjectToString, so all sequence numbers share one labelled line.
                        if (item.SupportingInfoSequence is not null)
                        {
                            sb.Append($"<span class='label'>Supporting Info Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.SupportingInfoSequence)}").Append("<br/>");
                        }

                        if (item.Category is not null)
                        {
                            sb.Append($"<span class='label'>Category:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Category)}").Append("<br/>");
                        }

                        if (item.ProductOrService is not null)
                        {
                            sb.Append($"<span class='label'>Product Or Service:</span> {FhirRenderingHelper.DataTypeObjectToString(item.ProductOrService)}").Append("<br/>");
                        }

                        // Each modifier gets its own labelled line, in list order.
                        foreach (var mod in item.Modifier)
                        {
                            sb.Append($"<span class='label'>Modifier:</span> {FhirRenderingHelper.DataTypeObjectToString(mod)}").Append("<br/>");
                        }

                        // The provider and facility references are both written by
                        // ResourceAsString with no label here, so they are told apart only by what
                        // that call renders.
                        if (item.Provider is not null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Provider));
                        }

                        if (item.Quantity is not null)
                        {
                            sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Quantity)}").Append("<br/>");
                        }

                        if (item.UnitPrice is not null)
                        {
                            sb.Append($"<span class='label'>Unit Price:</span> {FhirRenderingHelper.DataTypeObjectToString(item.UnitPrice)}").Append("<br/>");
                        }

                        if (item.Facility is not null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Facility));
                        }

                        // Diagnosis entries are rendered together by ComplexDataTypeAsString on
                        // one labelled line, and only when the list has entries.
                        if (item.Diagnosis is not null && item.Diagnosis.Any())
                        {
                            sb.Append($"<span class='label'>Diagnosis:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.Diagnosis)}").Append("<br/>");
                        }

                        // The extensions block and a break close each item, after all its fields.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Item</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

    }

}
