/*
 * Turns the compose and expansion parts of a FHIR ValueSet into HTML fragments made of labelled
 * lines. Compose and Expansion each return an HtmlString headed by an h3. Compose passes each
 * include and exclude entry to ConceptSet, which returns a plain string so Compose can decide how
 * to frame it. Every value goes through FhirRenderingHelper.DataTypeObjectToString and every
 * extension list through FhirRenderingHelper.AddAnyExtensions. Null fields are left out rather
 * than shown blank. Each method builds into its own local StringBuilder, so calls share no state.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirValueSetRenderingHelper
    {
        /// <summary>
        /// Renders one include or exclude entry as lines of the form "Label: value&lt;br/&gt;" in a
        /// fixed order: system, version, referenced value sets, each concept with its designations
        /// and extensions, each filter, and then the entry's own extensions. A null set gives the
        /// empty string.
        /// </summary>
        public static string ConceptSet(ValueSet.ConceptSetComponent set)
        {
            var htmlString = new StringBuilder();

            if(set != null)
            {
                if(set.System != null)
                {
                    htmlString.Append(string.Format("<span class='label'>System:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(set.System))).Append("<br/>");
                }

                if(set.Version != null)
                {
                    htmlString.Append(string.Format("<span class='label'>Version:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(set.Version))).Append("<br/>");
                }

                // Each referenced value set gets its own "Value:" line, so an entry that
                // references two value sets produces two lines.
                if(set.ValueSet != null && set.ValueSet.Any())
                {
                    foreach (var item in set.ValueSet)
                    {
                        htmlString.Append(string.Format("<span class='label'>Value:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item))).Append("<br/>");
                    }
                }

                // Null concepts are skipped. For each remaining concept, code and display come
                // first, then each of its designations, then the concept's extensions. This keeps
                // a concept's lines grouped, with no separator line between one concept and the
                // next.
                if(set.Concept != null && set.Concept.Any())
                {
                    foreach (var item in set.Concept)
                    {
                        if (item != null)
                        {
                            if (item.Code != null)
                            {
                                htmlString.Append(string.Format("<span class='label'>Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.Code))).Append("<br/>");
                            }

                            if (item.Display != null)
                            {
                                htmlString.Append(string.Format("<span class='label'>Display:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.Display))).Append("<br/>");
                            }

                            // There is no Any() check here, so an empty designation list simply
                            // adds nothing.
                            if(item.Designation != null)
                            {
                                foreach (var item2 in item.Designation)
                                {
                                    if(item2 != null)
                                    {
                                        if (item2.Language != null)
                                        {
                                            htmlString.Append(string.Format("<span class='label'>Designation Language:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item2.Language))).Append("<br/>");
                                        }

                                        if (item2.Use != null)
                                        {
                                            htmlString.Append(string.Format("<span class='label'>Designation Use:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item2.Use))).Append("<br/>");
                                        }

                                        if(item2.Value != null)
                                        {
                                            htmlString.Append(string.Format("<span class='label'>Designation Value:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item2.Value))).Append("<br/>");
                                        }

                                        // Nested extensions, and the break after them, are written
                                        // only when the element has at least one extension.
                                        if (item2.Extension.Any())
                                        {
                                            htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item2.Extension)).Append("<br/>");
                                        }
                                    }
                                }
                            }

                            if (item.Extension.Any())
                            {
                                htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                            }
                        }
                    }
                }

                if(set.Filter != null && set.Filter.Any())
                {
                    foreach (var item in set.Filter)
                    {
                        if(item != null)
                        {
                            if (item.Property != null)
                            {
                                htmlString.Append(string.Format("<span class='label'>Filter Property:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.Property))).Append("<br/>");
                            }

                            // Op is a nullable value, so HasValue rather than a null test decides
                            // whether the line appears.
                            if(item.Op.HasValue)
                            {
                                htmlString.Append(string.Format("<span class='label'>Filter Op:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.Op))).Append("<br/>");
                            }

                            if(item.Value != null)
                            {
                                htmlString.Append(string.Format("<span class='label'>Filter Value:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.Value))).Append("<br/>");
                            }

                            if (item.Extension.Any())
                            {
                                htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                            }
                        }
                    }
                }

                // The set's own extensions and a trailing <br/> are appended even when there are
                // none. As a result, any non-null set returns a non-empty string ending in <br/>.
                htmlString.Append(FhirRenderingHelper.AddAnyExtensions(set.Extension)).Append("<br/>");
            }

            return htmlString.ToString();
        }

        /// <summary>
        /// Builds the Compose section in this order: locked date and inactive flag, then a bold
        /// "Include Concept" block for each include entry and an "Exclude Concept" block for each
        /// exclude entry, then the compose's own extensions. ConceptSet produces the body of each
        /// block. A null compose gives an empty HtmlString.
        /// </summary>
        public static HtmlString Compose(ValueSet.ComposeComponent compose)
        {
            var htmlString = new StringBuilder();

            if (compose != null)
            {
                if (compose.LockedDate != null)
                {
                    htmlString.Append(string.Format("<span class='label'>Locked Date:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(compose.LockedDate))).Append("<br/>");
                }

                if (compose.Inactive.HasValue)
                {
                    htmlString.Append(string.Format("<span class='label'>Inactive:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(compose.Inactive))).Append("<br/>");
                }

                if (compose.Include != null && compose.Include.Any())
                {
                    foreach (var item in compose.Include)
                    {
                        if(item != null)
                        {
                            var conceptSet = ConceptSet(item);
                            // An include block and its bold title are written only when ConceptSet
                            // produced text.
                            if (!string.IsNullOrEmpty(conceptSet))
                            {
                                // A <br/> separates blocks but is not written before the very
                                // first output. For example, with no locked date and no inactive
                                // flag, the first include title starts the output directly, and
                                // each later block gets one break before its title.
                                if(htmlString.Length > 0)
                                {
                                    htmlString.Append("<br/>");
                                }

                                htmlString.Append("<b>Include Concept</b>").Append("<br/>");
                                htmlString.Append(conceptSet);
                            }
                        }
                    }
                }

                if (compose.Exclude != null && compose.Exclude.Any())
                {
                    foreach (var item in compose.Exclude)
                    {
                        // Exclude entries get their title without first testing what ConceptSet
                        // returned.
                        if (item != null)
                        {
                            if (htmlString.Length > 0)
                            {
                                htmlString.Append("<br/>");
                            }

                            htmlString.Append("<b>Exclude Concept</b>").Append("<br/>");
                            htmlString.Append(ConceptSet(item));
                        }
                    }
                }

                // For a non-null compose, its own extensions and a trailing break are always
                // appended.
                htmlString.Append(FhirRenderingHelper.AddAnyExtensions(compose.Extension)).Append("<br/>");

                // Line breaks are tidied before the heading is inserted. The length test below
                // therefore sees the tidied text, and the heading and its closing <br/> never pass
                // through TidyUpNewLines.
                FhirRenderingHelper.TidyUpNewLines(htmlString);

                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>Compose</h3>").Append("<br/>");
                }
            }

            return new HtmlString(htmlString.ToString());
        }

        /// <summary>
        /// Builds the Expansion section. Scalar fields come first (identifier, timestamp, total,
        /// offset), then a bold "Parameter" block for each parameter and a bold "Contains" block
        /// for each contained code, then the expansion's own extensions. Tidying and the heading
        /// follow the same order as in Compose.
        /// </summary>
        public static HtmlString Expansion(ValueSet.ExpansionComponent expansion)
        {
            var htmlString = new StringBuilder();

            if (expansion != null)
            {
                if (expansion.Identifier != null)
                {
                    htmlString.Append(string.Format("<span class='label'>Identifier:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(expansion.Identifier))).Append("<br/>");
                }

                if (expansion.Timestamp != null)
                {
                    htmlString.Append(string.Format("<span class='label'>Timestamp:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(expansion.Timestamp))).Append("<br/>");
                }

                // Total and Offset are nullable numbers checked with HasValue, so a stored 0 still
                // gets its own line and only an unset value is skipped.
                if (expansion.Total.HasValue)
                {
                    htmlString.Append(string.Format("<span class='label'>Total:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(expansion.Total))).Append("<br/>");
                }

                if (expansion.Offset.HasValue)
                {
                    htmlString.Append(string.Format("<span class='label'>Offset:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(expansion.Offset))).Append("<br/>");
                }

                if (expansion.Parameter != null && expansion.Parameter.Any())
                {
                    foreach (var item in expansion.Parameter)
                    {
                        if(item != null)
                        {
                            // This is the same separator rule as in Compose: a break goes before
                            // the block title only when earlier output exists.
                            if (htmlString.Length > 0)
                            {
                                htmlString.Append("<br/>");
                            }

                            htmlString.Append("<b>Parameter</b>").Append("<br/>");

                            if (item.Name != null)
                            {
                                htmlString.Append(string.Format("<span class='label'>Name:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.Name))).Append("<br/>");
                            }

                            if(item.Value != null)
                            {
                                htmlString.Append(string.Format("<span class='label'>Value:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.Value))).Append("<br/>");
                            }

                            if (item.Extension.Any())
                            {
                                htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                            }
                        }
                    }
                }

                // Contains entries are rendered flat. Only the fields listed below are written for
                // each top-level entry, and this loop does not visit any entries nested inside
                // them.
                if(expansion.Contains != null && expansion.Contains.Any())
                {
                    foreach (var item in expansion.Contains)
                    {
                        if(item != null)
                        {
                            if (htmlString.Length > 0)
                            {
                                htmlString.Append("<br/>");
                            }

                            htmlString.Append("<b>Contains</b>").Append("<br/>");

                            if (item.System != null)
                            {
                                htmlString.Append(string.Format("<span class='label'>System:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.System))).Append("<br/>");
                            }

                            // Abstract and Inactive are nullable booleans, so an explicit false
                            // still produces a line while an unset value produces none.
                            if(item.Abstract.HasValue)
                            {
                                htmlString.Append(string.Format("<span class='label'>Abstract:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.Abstract))).Append("<br/>");
                            }

                            if(item.Inactive.HasValue)
                            {
                                htmlString.Append(string.Format("<span class='label'>Inactive:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.Inactive))).Append("<br/>");
                            }

                            if(item.Version != null)
                            {
                                htmlString.Append(string.Format("<span class='label'>Version:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.Version))).Append("<br/>");
                            }

                            if (item.Code != null)
                            {
                                htmlString.Append(string.Format("<span class='label'>Code:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.Code))).Append("<br/>");
                            }

                            if (item.Display != null)
                            {
                                htmlString.Append(string.Format("<span class='label'>Display:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.Display))).Append("<br/>");
                            }

                            if (item.Extension.Any())
                            {
                                htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                            }
                        }
                    }
                }

                htmlString.Append(FhirRenderingHelper.AddAnyExtensions(expansion.Extension)).Append("<br/>");

                FhirRenderingHelper.TidyUpNewLines(htmlString);

                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>Expansion</h3>").Append("<br/>");
                }
            }

            return new HtmlString(htmlString.ToString());
        }
    }
}
