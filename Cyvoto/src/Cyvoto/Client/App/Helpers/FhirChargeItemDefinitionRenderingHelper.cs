/*
 * Renders the applicability conditions and property groups of a ChargeItemDefinition as HTML
 * fragments. ApplicabilityString builds label lines for a list of conditions without any heading
 * and returns the builder itself. Applicability then adds its own heading to that builder, while
 * PropertyGroup places the same text inside each group. Property groups then list each price
 * component's type, code, factor and amount, followed by the group's extensions.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirChargeItemDefinitionRenderingHelper
    {
        /// <summary>
        /// Returns an unwrapped StringBuilder with no heading, and callers decide whether to add
        /// one. Each non-null condition adds up to three label lines, then its extensions and a
        /// closing br, so a single non-null condition always leaves the builder non-empty.
        /// </summary>
        private static StringBuilder ApplicabilityString(List<ChargeItemDefinition.ApplicabilityComponent> applicability)
        {
            StringBuilder sb = new StringBuilder();

            if (applicability != null && applicability.Any())
            {
                foreach (var app in applicability)
                {
                    if (app != null)
                    {
                        // An empty string counts as missing, so a blank description, language or
                        // expression prints no line.
                        if (!string.IsNullOrEmpty(app.Description))
                        {
                            sb.Append(string.Format("<span class='label'>Description:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(app.Description))).Append("<br/>");
                        }

                        if (!string.IsNullOrEmpty(app.Language))
                        {
                            sb.Append(string.Format("<span class='label'>Language:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(app.Language))).Append("<br/>");
                        }

                        if (!string.IsNullOrEmpty(app.Expression))
                        {
                            sb.Append(string.Format("<span class='label'>Expression:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(app.Expression))).Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(app.Extension)).Append("<br/>");
                    }
                }

                // This tidy pass runs before any caller adds a heading.
                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return sb;
        }

        public static HtmlString Applicability(List<ChargeItemDefinition.ApplicabilityComponent> applicability)
        {
            StringBuilder sb = ApplicabilityString(applicability);

            if (sb.Length > 0)
            {
                // The heading is inserted into the builder returned by ApplicabilityString, and
                // TidyUpNewLines runs a second time after the heading and trailing br are added.
                sb.Insert(0, "<h3>Applicability</h3>").Append("<br/>");
                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        public static HtmlString PropertyGroup(List<ChargeItemDefinition.PropertyGroupComponent> propertyGroup)
        {
            StringBuilder sb = new StringBuilder();

            if (propertyGroup != null && propertyGroup.Any())
            {
                foreach (var pg in propertyGroup)
                {
                    if (pg != null)
                    {
                        // Each group's applicability is rendered without a heading. Only a
                        // non-empty result is copied in, followed by a plain line break from
                        // AppendLine rather than a br.
                        var applicabilityString = ApplicabilityString(pg.Applicability);

                        if (!string.IsNullOrEmpty(applicabilityString.ToString()))
                        {
                            sb.Append(applicabilityString);
                            sb.AppendLine();
                        }

                        if (pg.PriceComponent != null)
                        {
                            foreach (var pc in pg.PriceComponent)
                            {
                                // Type and Factor are nullable values checked with HasValue, while
                                // Code and Amount are objects checked against null.
                                if (pc.Type.HasValue)
                                {
                                    sb.Append(string.Format("<span class='label'>Type:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(pc.Type))).Append("<br/>");
                                }

                                if (pc.Code != null)
                                {
                                    sb.Append(string.Format("<span class='label'>Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(pc.Code))).Append("<br/>");
                                }

                                if (pc.Factor.HasValue)
                                {
                                    sb.Append(string.Format("<span class='label'>Factor:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(pc.Factor))).Append("<br/>");
                                }

                                if (pc.Amount != null)
                                {
                                    sb.Append(string.Format("<span class='label'>Amount:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(pc.Amount))).Append("<br/>");
                                }

                                // Example: a component with only Type set gives a Type label line,
                                // its extensions and a br. The group then adds its own extensions
                                // and a br, and the Property Group heading is put in front.
                                sb.Append(FhirRenderingHelper.AddAnyExtensions(pc.Extension)).Append("<br/>");
                            }
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(pg.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    // Every non-null group ends with a br, so one non-null group is enough to
                    // produce the heading.
                    sb.Insert(0, "<h3>Property Group</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
