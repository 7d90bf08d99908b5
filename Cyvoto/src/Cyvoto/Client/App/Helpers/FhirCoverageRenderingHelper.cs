/*
 * Renders the class and cost-to-beneficiary parts of a FHIR Coverage resource as HTML fragments.
 * Each method loops over a list and appends labelled lines for populated fields through
 * FhirRenderingHelper, ending every non-null entry with its extensions and a break. An h3 heading
 * and a trailing break are added only when the builder holds text, and then TidyUpNewLines runs. A
 * null or empty list returns an empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirCoverageRenderingHelper
    {
        /// <summary>
        /// Return Class List as an HtmlString
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static HtmlString Class(List<Coverage.ClassComponent> items)
        {
            var sb = new StringBuilder();

            // A null or empty list bypasses rendering, the heading and tidying.
            if (items is not null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item is not null)
                    {
                        if (item.Type is not null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }

                        // Value and Name are plain strings, so null and empty ones are both
                        // skipped.
                        if (!string.IsNullOrEmpty(item.Value))
                        {
                            sb.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Value)}").Append("<br/>");
                        }

                        if (!string.IsNullOrEmpty(item.Name))
                        {
                            sb.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Name)}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // A list of only null entries leaves the builder empty and gets no heading.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Class</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Return Cost To Beneficiary List as an HtmlString
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static HtmlString CostToBeneficiary(List<Coverage.CostToBeneficiaryComponent> items)
        {
            var sb = new StringBuilder();

            if (items is not null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item is not null)
                    {
                        if (item.Type is not null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }

                        // Value is passed as an object, so DataTypeObjectToString chooses the
                        // format for whatever value kind is present.
                        if (item.Value is not null)
                        {
                            sb.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Value)}").Append("<br/>");
                        }

                        // Each exception adds its type and period lines, prefixed with "Exception"
                        // so they are distinguished from the cost's own Type line above.
                        foreach (var item1 in item.Exception)
                        {


                            if (item1.Type is not null)
                            {
                                sb.Append($"<span class='label'>Exception Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item1.Type)}").Append("<br/>");
                            }

                            if (item1.Period is not null)
                            {
                                sb.Append($"<span class='label'>Exception Period:</span> {FhirRenderingHelper.DataTypeObjectToString(item1.Period)}").Append("<br/>");
                            }
                        }

                        // The extensions block and a break close each cost entry, after all of its
                        // exceptions.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Cost To Beneficiary</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

    }

}
