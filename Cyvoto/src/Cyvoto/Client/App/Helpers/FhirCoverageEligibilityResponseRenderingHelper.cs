/*
 * Renders the insurance part of a FHIR CoverageEligibilityResponse as an HTML fragment. For each
 * insurance entry it writes the coverage reference, the in-force flag and the benefit period. It
 * then writes every nested item with its own bold sub-heading, followed by that item's benefits
 * and authorization details, with values formatted by FhirRenderingHelper. Extensions are appended
 * once per insurance entry, after all its items. As in the other helpers, an h3 heading and a
 * trailing break are added only when something was written, TidyUpNewLines runs on the result, and
 * a null or empty list gives an empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirCoverageEligibilityResponseRenderingHelper
    {
        /// <summary>
        /// Return Insurance List as an HtmlString
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        public static HtmlString Insurance(List<CoverageEligibilityResponse.InsuranceComponent> items)
        {
            var sb = new StringBuilder();

            // A null or empty list skips all steps and returns an empty HtmlString.
            if (items is not null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item is not null)
                    {
                        // The coverage reference comes first and has no label, because
                        // ResourceAsString supplies its own rendering.
                        if (item.Coverage is not null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Coverage));
                        }

                        // Inforce is a nullable bool, so an explicit false is shown.
                        if (item.Inforce.HasValue)
                        {
                            sb.Append($"<span class='label'>Inforce:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Inforce)}").Append("<br/>");
                        }

                        if (item.BenefitPeriod is not null)
                        {
                            sb.Append($"<span class='label'>Benefit Period:</span> {FhirRenderingHelper.DataTypeObjectToString(item.BenefitPeriod)}").Append("<br/>");
                        }

                        // Items are written in list order. Each item's fields follow a bold Item
                        // sub-heading that begins with a break, which visually separates
                        // consecutive items.
                        foreach (var item1 in item.Item)
                        {
                            sb.Append("<br/><b>Item</b><br/>");

                            if (item1.Category is not null)
                            {
                                sb.Append($"<span class='label'>Category:</span> {FhirRenderingHelper.DataTypeObjectToString(item1.Category)}").Append("<br/>");
                            }

                            if (item1.ProductOrService is not null)
                            {
                                sb.Append($"<span class='label'>Product Or Service:</span> {FhirRenderingHelper.DataTypeObjectToString(item1.ProductOrService)}").Append("<br/>");
                            }

                            // Each modifier gets its own labelled line.
                            foreach (var mod in item1.Modifier)
                            {
                                sb.Append($"<span class='label'>Modifier:</span> {FhirRenderingHelper.DataTypeObjectToString(mod)}").Append("<br/>");
                            }

                            if (item1.Excluded.HasValue)
                            {
                                sb.Append($"<span class='label'>Excluded:</span> {FhirRenderingHelper.DataTypeObjectToString(item1.Excluded)}").Append("<br/>");
                            }

                            // Name, Description and AuthorizationUrl are plain strings, so both
                            // null and empty values are skipped.
                            if (!string.IsNullOrEmpty(item1.Name))
                            {
                                sb.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item1.Name)}").Append("<br/>");
                            }

                            if (!string.IsNullOrEmpty(item1.Description))
                            {
                                sb.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(item1.Description)}").Append("<br/>");
                            }

                            if (item1.Network is not null)
                            {
                                sb.Append($"<span class='label'>Network:</span> {FhirRenderingHelper.DataTypeObjectToString(item1.Network)}").Append("<br/>");
                            }

                            if (item1.Unit is not null)
                            {
                                sb.Append($"<span class='label'>Unit:</span> {FhirRenderingHelper.DataTypeObjectToString(item1.Unit)}").Append("<br/>");
                            }

                            if (item1.Term is not null)
                            {
                                sb.Append($"<span class='label'>Term:</span> {FhirRenderingHelper.DataTypeObjectToString(item1.Term)}").Append("<br/>");
                            }

                            // Each benefit can add up to three lines (type, allowed and used),
                            // with no sub-heading between benefits. For example, two benefits that
                            // each have only Type set produce two consecutive Benefit Type lines.
                            foreach (var benefit in item1.Benefit)
                            {
                                if (benefit.Type is not null)
                                {
                                    sb.Append($"<span class='label'>Benefit Type:</span> {FhirRenderingHelper.DataTypeObjectToString(benefit.Type)}").Append("<br/>");
                                }

                                // Allowed and Used are passed as objects to
                                // DataTypeObjectToString, which decides how each value kind is
                                // shown.
                                if (benefit.Allowed is not null)
                                {
                                    sb.Append($"<span class='label'>Benefit Allowed:</span> {FhirRenderingHelper.DataTypeObjectToString(benefit.Allowed)}").Append("<br/>");
                                }

                                if (benefit.Used is not null)
                                {
                                    sb.Append($"<span class='label'>Benefit Used:</span> {FhirRenderingHelper.DataTypeObjectToString(benefit.Used)}").Append("<br/>");
                                }
                            }

                            // AuthorizationRequired is a nullable bool, so an explicit false is
                            // shown.
                            if (item1.AuthorizationRequired.HasValue)
                            {
                                sb.Append($"<span class='label'>Authorization Required:</span> {FhirRenderingHelper.DataTypeObjectToString(item1.AuthorizationRequired)}").Append("<br/>");
                            }

                            // Each authorization-supporting entry gets its own labelled line.
                            foreach (var authsup in item1.AuthorizationSupporting)
                            {
                                sb.Append($"<span class='label'>Authorization Supporting:</span> {FhirRenderingHelper.DataTypeObjectToString(authsup)}").Append("<br/>");
                            }

                            if (!string.IsNullOrEmpty(item1.AuthorizationUrl))
                            {
                                sb.Append($"<span class='label'>Authorization Url:</span> {FhirRenderingHelper.DataTypeObjectToString(item1.AuthorizationUrl)}").Append("<br/>");
                            }
                        }

                        // Only the insurance entry's extensions are appended here, once, after all
                        // of its items and benefits, followed by a break.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // Any non-null insurance entry leaves at least a break in the builder, so the
                // heading is added whenever one exists.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Insurance</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

    }

}
