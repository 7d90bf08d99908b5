/*
 * Renders the condition entries of a FHIR family member history as an HTML fragment for display.
 * Conditions walks the list and writes a labelled line for each populated field of each condition.
 * It adds the condition's notes through FhirRenderingHelper.Annotation and its extensions through
 * FhirRenderingHelper.AddAnyExtensions. Finally it puts one "Condition" heading in front and
 * passes the whole builder to FhirRenderingHelper.TidyUpNewLines.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirFamilyMemberHistoryRenderingHelper
    {
        public static HtmlString Conditions(List<FamilyMemberHistory.ConditionComponent> items)
        {
            var builder = new StringBuilder();

            // Null and empty lists both skip the whole block, so no heading is added,
            // TidyUpNewLines is not called and the result is an empty HtmlString.
            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        if (item.Code != null)
                        {
                            builder.Append(string.Format("<span class='label'>Code:</span> {0}", item.Code.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.Outcome != null)
                        {
                            builder.Append(string.Format("<span class='label'>Outcome:</span> {0}", item.Outcome.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.ContributedToDeath != null)
                        {
                            builder.Append(string.Format("<span class='label'>Contributed To Death:</span> {0}", item.ContributedToDeath.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.Onset != null)
                        {
                            builder.Append(string.Format("<span class='label'>Onset:</span> {0}", item.Onset.DataTypeObjectToString())).Append("<br/>");
                        }

                        foreach (var note in item.Note)
                        {
                            builder.Append(FhirRenderingHelper.Annotation(note, "Note")).Append("<br/>");
                        }

                        // This is appended for every non-null condition, and the break follows
                        // even when the extensions text is empty, so each condition block is
                        // closed and separated from the next.
                        builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // Because of the break appended above, this is false only when every entry was
                // null. The heading is inserted at index 0 after the loop, so it appears once,
                // above all conditions.
                if (builder.Length > 0)
                {
                    builder.Insert(0, "<h3>Condition</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(builder);
            }

            return new HtmlString(builder.ToString());
        }
    }
}
