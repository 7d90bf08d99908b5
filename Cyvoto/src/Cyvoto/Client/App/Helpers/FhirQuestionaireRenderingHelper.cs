/*
 * Turns a FHIR Questionnaire's item tree into an HTML fragment of labelled lines. The public Items
 * method gets the body from the private recursive ItemsStr. It adds an Items heading only when
 * that body is not empty, passes the buffer to FhirRenderingHelper.TidyUpNewLines and wraps the
 * result as an HtmlString. ItemsStr formats each value through
 * FhirRenderingHelper.DataTypeObjectToString and walks into nested items itself, so one call
 * renders the whole tree depth first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirQuestionaireRenderingHelper
    {
        /// <summary>
        /// Renders one level of items and, by calling itself, every level below it; a null or empty
        /// list gives an empty string. Fields come out in a fixed order: properties, answer
        /// options, initial values, prefix, link id, definition, codes, child items, and last the
        /// extensions, so children appear above their parent's extensions.
        /// </summary>
        private static string ItemsStr(List<Questionnaire.ItemComponent> items)
        {
            StringBuilder buffer = new StringBuilder();

            if (items != null && items.Any())
            {
                foreach (Questionnaire.ItemComponent item in items)
                {
                    // Every item ends with at least the extensions output and a break, so only the
                    // first item gets no leading break. A recursive call starts its own buffer, so
                    // its first child gets none either.
                    if (buffer.Length > 0) buffer.Append("<br/>");

                    // Each property gets one labelled line and is skipped when unset; for example
                    // Text "Age" with Required true gives two lines, then the extensions and a
                    // break.
                    if (item.Text != null) buffer.Append($"<span class='label'>Text:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Text)}").Append("<br/>");
                    if (item.Type != null) buffer.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                    if (item.EnableBehavior != null) buffer.Append($"<span class='label'>Enable Behavior:</span> {FhirRenderingHelper.DataTypeObjectToString(item.EnableBehavior)}").Append("<br/>");
                    if (item.Required != null) buffer.Append($"<span class='label'>Required:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Required)}").Append("<br/>");
                    if (item.Repeats != null) buffer.Append($"<span class='label'>Repeats:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Repeats)}").Append("<br/>");
                    if (item.ReadOnly != null) buffer.Append($"<span class='label'>Read Only:</span> {FhirRenderingHelper.DataTypeObjectToString(item.ReadOnly)}").Append("<br/>");
                    if (item.MaxLength != null) buffer.Append($"<span class='label'>Max Length:</span> {FhirRenderingHelper.DataTypeObjectToString(item.MaxLength)}").Append("<br/>");

                    if (item.AnswerValueSet != null) buffer.Append($"<span class='label'>Answer Value Set:</span> {FhirRenderingHelper.DataTypeObjectToString(item.AnswerValueSet)}").Append("<br/>");
                    if (item.AnswerOption != null)
                    {
                        // Null options are skipped, and each option writes its initial-selected
                        // flag before its value.
                        foreach (Questionnaire.AnswerOptionComponent ao in item.AnswerOption)
                        {
                            if (ao != null)
                            {
                                if (ao.InitialSelected != null) buffer.Append($"<span class='label'>Initial Selected:</span> {FhirRenderingHelper.DataTypeObjectToString(ao.InitialSelected)}").Append("<br/>");
                                if (ao.Value != null) buffer.Append($"<span class='label'>Answer Value:</span> {FhirRenderingHelper.DataTypeObjectToString(ao.Value)}").Append("<br/>");
                            }
                        }
                    }

                    if (item.Initial != null)
                    {
                        foreach (Questionnaire.InitialComponent initial in item.Initial)
                        {
                            if (initial != null && initial.Value != null)
                            {
                                buffer.Append($"<span class='label'>Initial Value:</span> {FhirRenderingHelper.DataTypeObjectToString(initial.Value)}").Append("<br/>");
                            }
                        }
                    }

                    if (item.Prefix != null) buffer.Append($"<span class='label'>Prefix:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Prefix)}").Append("<br/>");
                    if (item.LinkId != null) buffer.Append($"<span class='label'>LinkId:</span> {FhirRenderingHelper.DataTypeObjectToString(item.LinkId)}").Append("<br/>");
                    if (item.Definition != null) buffer.Append($"<span class='label'>Definition:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Definition)}").Append("<br/>");

                    if (item.Code != null)
                    {
                        foreach (Coding code in item.Code)
                        {
                            if (code != null)
                            {
                                buffer.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(code)}").Append("<br/>");
                            }
                        }
                    }

                    // The extra break sets the child block apart from the parent's lines, and the
                    // recursion follows the tree to any depth.
                    if (item.Item != null && item.Item.Any())
                    {
                        buffer.Append("<br/>");

                        buffer.Append(ItemsStr(item.Item));
                    }

                    buffer.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                }
            }

            return buffer.ToString();
        }

        /// <summary>
        /// With a null or empty list the heading is left out, but TidyUpNewLines still runs and an
        /// empty HtmlString comes back.
        /// </summary>
        public static HtmlString Items(List<Questionnaire.ItemComponent> items)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append(ItemsStr(items));
            if (buffer.Length > 0)
            {
                // The heading is inserted in front of the finished body, so it appears once at the
                // top and never inside recursive levels.
                buffer.Insert(0, "<h3>Items</h3>").Append("<br/>");
            }
            FhirRenderingHelper.TidyUpNewLines(buffer);
            return new HtmlString(buffer.ToString());
        }
    }
}
