/*
 * Turns MessageDefinition focus and allowed-response components into HTML fragments for display.
 * Both methods walk their list and skip null entries. For each entry they write a labelled line
 * per non-null field using FhirRenderingHelper.DataTypeObjectToString and add any extensions. They
 * then prefix an h3 heading and finish with FhirRenderingHelper.TidyUpNewLines. A null or empty
 * list yields an empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirMessageDefinitionRenderingHelper
    {
        public static HtmlString Focus(List<MessageDefinition.FocusComponent> focuses)
        {
            StringBuilder html = new StringBuilder();
            if (focuses != null && focuses.Any())
            {
                foreach (var focus in focuses)
                {
                    if (focus != null)
                    {
                        // This separates entries: the break is written before every non-null focus
                        // after the first, since only then is the builder non-empty.
                        if (html.Length > 0)
                        {
                            html.Append("<br/>");
                        }
                        // Each field is optional, and a null one leaves no label at all rather
                        // than an empty line.
                        if (focus.Code != null)
                        {
                            html.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(focus.Code)}").Append("<br/>");
                        }
                        if (focus.Profile != null)
                        {
                            html.Append($"<span class='label'>Profile:</span> {FhirRenderingHelper.DataTypeObjectToString(focus.Profile)}").Append("<br/>");
                        }
                        if (focus.Min != null)
                        {
                            html.Append($"<span class='label'>Min:</span> {FhirRenderingHelper.DataTypeObjectToString(focus.Min)}").Append("<br/>");
                        }
                        if (focus.Max != null)
                        {
                            html.Append($"<span class='label'>Max:</span> {FhirRenderingHelper.DataTypeObjectToString(focus.Max)}").Append("<br/>");
                        }
                        // This runs for every non-null focus, so each one contributes at least the
                        // trailing break even when it has no fields or extensions.
                        html.Append(FhirRenderingHelper.AddAnyExtensions(focus.Extension)).Append("<br/>");
                    }
                }
                // Because of that trailing break, the heading appears whenever the list holds at
                // least one non-null focus. A list of only nulls leaves the builder empty and gets
                // no heading.
                if (html.Length > 0)
                {
                    html.Insert(0, "<h3>Focus</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(html);
            }
            return new HtmlString(html.ToString());
        }

        public static HtmlString AllowedResponse(List<MessageDefinition.AllowedResponseComponent> allowed)
        {
            StringBuilder html = new StringBuilder();
            if (allowed != null && allowed.Any())
            {
                foreach (var allow in allowed)
                {
                    if (allow != null)
                    {
                        // This follows the same separator rule as Focus: there is no break before
                        // the first written response.
                        if (html.Length > 0)
                        {
                            html.Append("<br/>");
                        }
                        if (allow.Message != null)
                        {
                            html.Append($"<span class='label'>Message:</span> {FhirRenderingHelper.DataTypeObjectToString(allow.Message)}").Append("<br/>");
                        }
                        if (allow.Situation != null)
                        {
                            html.Append($"<span class='label'>Situation:</span> {FhirRenderingHelper.DataTypeObjectToString(allow.Situation)}").Append("<br/>");
                        }
                        html.Append(FhirRenderingHelper.AddAnyExtensions(allow.Extension)).Append("<br/>");
                    }
                }
                // Inserting at index 0 after the loop keeps the heading above all entries, while
                // the loop decides whether there is anything to put a heading on.
                if (html.Length > 0)
                {
                    html.Insert(0, "<h3>Allowed Responses</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(html);
            }
            return new HtmlString(html.ToString());
        }
    }
}
