/*
 * Renders the links of a FHIR graph definition as an HTML fragment. Links writes labelled lines
 * for each link's own fields. For each of the link's targets it then writes a bold "Target"
 * subheading, the target's fields and one group of "Compartment" lines per compartment, and it
 * closes the link with its extensions. All output goes into one StringBuilder, a "Link" heading is
 * inserted at its start once the loop ends, and FhirRenderingHelper.TidyUpNewLines is applied
 * last. A null or empty list gives an empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirGraphDefinitionRenderingHelper
    {
        public static HtmlString Links(List<GraphDefinition.LinkComponent> link)
        {
            var builder = new StringBuilder();

            // Null and empty lists return an empty HtmlString with no heading, and TidyUpNewLines
            // is not called for them.
            if (link != null && link.Any())
            {
                foreach (var item in link)
                {
                    // Null entries are skipped and add nothing, not even a separating break.
                    if (item != null)
                    {
                        if (item.Path != null)
                        {
                            builder.Append(string.Format("<span class='label'>Path:</span> {0}", item.Path.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.SliceName != null)
                        {
                            builder.Append(string.Format("<span class='label'>Slice Name:</span> {0}", item.SliceName.DataTypeObjectToString())).Append("<br/>");
                        }

                        // Min and Max are tested and printed separately, so a link with only one
                        // bound shows only that line.
                        if (item.Min != null)
                        {
                            builder.Append(string.Format("<span class='label'>Min:</span> {0}", item.Min.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.Max != null)
                        {
                            builder.Append(string.Format("<span class='label'>Max:</span> {0}", item.Max.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.Description != null)
                        {
                            builder.Append(string.Format("<span class='label'>Description:</span> {0}", item.Description.DataTypeObjectToString())).Append("<br/>");
                        }

                        // Targets are rendered inside their link, between the link's own fields
                        // and its extensions, so each target's lines read as part of the link
                        // above them.
                        if (item.Target != null && item.Target.Any())
                        {
                            foreach (var target in item.Target)
                            {
                                // The leading break sets each target apart from the lines before
                                // it. A link with two targets shows this subheading twice, once
                                // before each target's fields.
                                builder.Append("<br/>").Append("<b>Target</b>").Append("<br/>");

                                if (target.Type != null)
                                {
                                    builder.Append(string.Format("<span class='label'>Type:</span> {0}", target.Type.DataTypeObjectToString())).Append("<br/>");
                                }

                                if (target.Params != null)
                                {
                                    builder.Append(string.Format("<span class='label'>Params:</span> {0}", target.Params.DataTypeObjectToString())).Append("<br/>");
                                }

                                if (target.Profile != null)
                                {
                                    builder.Append(string.Format("<span class='label'>Profile:</span> {0}", target.Profile.DataTypeObjectToString())).Append("<br/>");
                                }

                                // No subheading is written for a compartment, which is why each
                                // label carries the "Compartment" prefix. With two compartments,
                                // their lines follow each other in list order and only the labels
                                // tell the groups apart.
                                if (target.Compartment != null && target.Compartment.Any())
                                {
                                    foreach (var compartment in target.Compartment)
                                    {
                                        if (compartment.Use != null)
                                        {
                                            builder.Append(string.Format("<span class='label'>Compartment Use:</span> {0}", compartment.Use.DataTypeObjectToString())).Append("<br/>");
                                        }

                                        if (compartment.Code != null)
                                        {
                                            builder.Append(string.Format("<span class='label'>Compartment Code:</span> {0}", compartment.Code.DataTypeObjectToString())).Append("<br/>");
                                        }

                                        if (compartment.Rule != null)
                                        {
                                            builder.Append(string.Format("<span class='label'>Compartment Rule:</span> {0}", compartment.Rule.DataTypeObjectToString())).Append("<br/>");
                                        }

                                        if (compartment.Expression != null)
                                        {
                                            builder.Append(string.Format("<span class='label'>Compartment Expression:</span> {0}", compartment.Expression.DataTypeObjectToString())).Append("<br/>");
                                        }

                                        if (compartment.Description != null)
                                        {
                                            builder.Append(string.Format("<span class='label'>Compartment Description:</span> {0}", compartment.Description.DataTypeObjectToString())).Append("<br/>");
                                        }
                                    }

                                    if (target.Profile != null)
                                    {
                                        builder.Append(string.Format("<span class='label'>Profile:</span> {0}", target.Profile.DataTypeObjectToString())).Append("<br/>");
                                    }
                                }
                            }
                        }

                        // Only the link's own extensions are rendered here. The break is appended
                        // even when there are none, which keeps the builder non-empty for every
                        // non-null link.
                        builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // This is true whenever at least one non-null link was seen, because of the break
                // appended above. The heading goes to index 0 so it sits above all links.
                if (builder.Length > 0)
                {
                    builder.Insert(0, "<h3>Link</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(builder);
            }

            return new HtmlString(builder.ToString());
        }
    }
}
