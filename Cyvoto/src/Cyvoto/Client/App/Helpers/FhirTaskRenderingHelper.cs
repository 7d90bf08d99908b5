/*
 * Renders three parts of a FHIR Task as HTML fragments: its restriction, its input list and its
 * output list. Each method writes a labelled line for every present field, converting values with
 * FhirRenderingHelper.DataTypeObjectToString, and then appends extensions. It puts a heading in
 * front of everything and hands the text to FhirRenderingHelper.TidyUpNewLines before wrapping it
 * as an HtmlString. Restriction handles a single component, while Input and Output join every
 * non-null entry of a list under one heading.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using static Hl7.Fhir.Model.Task;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Static class to render Task resources and types.
    /// </summary>
    public static class FhirTaskRenderingHelper
    {
        #region Public Methods.

        /// <summary>
        /// Given a FHIR Restriction Component type, it is rendered to HTML.
        /// </summary>
        /// <param name="restriction">The FHIR Restriction Component type.</param>
        /// <returns>HTML rendered FHIR Restriction Component type.</returns>
        public static HtmlString Restriction(RestrictionComponent restriction)
        {
            StringBuilder htmlString = new StringBuilder();

            // A null restriction returns an empty HtmlString with no heading.
            if (restriction != null)
            {
                // Repetitions
                if (restriction.Repetitions != null)
                {
                    htmlString.Append($"<span class='label'>Repetitions:</span> {FhirRenderingHelper.DataTypeObjectToString(restriction.Repetitions)}").Append("<br/>");
                }

                // Period
                if (restriction.Period != null)
                {
                    htmlString.Append($"<span class='label'>Period:</span> {FhirRenderingHelper.DataTypeObjectToString(restriction.Period)}").Append("<br/>");
                }

                // Recipient
                if (restriction.Recipient != null && restriction.Recipient.Count > 0)
                {
                    // Recipients get their own bold sub-heading after a blank line. It is written
                    // whenever the list has at least one element, even if all of them turn out to
                    // be null.
                    htmlString.Append("<br/>").Append("<b>Recipient</b>").Append("<br/>");
                    foreach (var recipient in restriction.Recipient)
                    {
                        if (recipient != null)
                        {
                            // Each recipient goes through ResourceAsString, with null as the
                            // second argument, rather than DataTypeObjectToString. Each one is
                            // followed by its own line break, so recipients appear one per line.
                            htmlString.Append(FhirRenderingHelper.ResourceAsString(recipient, null));
                            htmlString.Append("<br/>");
                        }
                    }
                }

                htmlString.Append(FhirRenderingHelper.AddAnyExtensions(restriction.Extension)).Append("<br/>");

                // The extensions step always leaves a line break, so a non-null restriction always
                // gets the heading.
                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>Restriction</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }

        /// <summary>
        /// Given a list of FHIR Input Component types, it is rendered to HTML.
        /// </summary>
        /// <param name="input">The list of FHIR Input Component types.</param>
        /// <returns>HTML rendered FHIR Input Component types.</returns>
        public static HtmlString Input(List<ParameterComponent> input)
        {
            // Input takes the ParameterComponent nested in Task, which the static using of Task
            // brings into scope, and shows it under the Input heading.
            StringBuilder htmlString = new StringBuilder();

            if (input != null && input.Any())
            {
                foreach (ParameterComponent item in input)
                {
                    if (item != null)
                    {
                        // Type
                        if (item.Type != null)
                        {
                            htmlString.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }

                        // Value
                        if (item.Value != null)
                        {
                            htmlString.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Value)}").Append("<br/>");
                        }

                        // Entries have no heading of their own, so the line break after each
                        // entry's extensions is the only divider between inputs.
                        htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // The heading appears once for the whole list as soon as any non-null entry has
                // been written. A list of only nulls stays empty.
                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>Input</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }

        /// <summary>
        /// Given a list of FHIR Output Component types, it is rendered to HTML.
        /// </summary>
        /// <param name="output">The list of FHIR Output Component types.</param>
        /// <returns>HTML rendered FHIR Output Component types.</returns>
        public static HtmlString Output(List<OutputComponent> output)
        {
            // Output matches Input field for field; only the component type and the heading
            // differ.
            StringBuilder htmlString = new StringBuilder();

            if (output != null && output.Any())
            {
                foreach (OutputComponent item in output)
                {
                    if (item != null)
                    {
                        // Type
                        if (item.Type != null)
                        {
                            htmlString.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }

                        // Value
                        if (item.Value != null)
                        {
                            htmlString.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Value)}").Append("<br/>");
                        }

                        htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>Output</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }
        #endregion
    }
}
