/*
 * Renders a FHIR QuestionnaireResponse's item tree as labelled HTML lines, with the same pattern
 * as the questionnaire helper. Items asks the recursive ItemsStr for the body, adds a heading only
 * when the body is not empty, then tidies and wraps it as an HtmlString. Nested items can sit
 * under an item directly or under one of its answers, and ItemsStr recurses into both.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirQuestionaireReponseRenderingHelper
    {
        /// <summary>
        /// Each item writes its text, definition and link id, then its direct child items, then its
        /// answers, and last its extensions. Child items therefore come before the answers, and the
        /// item's extensions come after everything beneath it.
        /// </summary>
        private static string ItemsStr(List<QuestionnaireResponse.ItemComponent> items)
        {
            StringBuilder buffer = new StringBuilder();

            if (items != null && items.Any())
            {
                foreach (QuestionnaireResponse.ItemComponent item in items)
                {
                    if (buffer.Length > 0) buffer.Append("<br/>");

                    if (item.Text != null) buffer.Append($"<span class='label'>Text:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Text)}").Append("<br/>");

                    if (item.Definition != null) buffer.Append($"<span class='label'>Definition:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Definition)}").Append("<br/>");
                    if (item.LinkId != null) buffer.Append($"<span class='label'>LinkId:</span> {FhirRenderingHelper.DataTypeObjectToString(item.LinkId)}").Append("<br/>");

                    if (item.Item != null && item.Item.Any())
                    {
                        buffer.Append("<br/>");

                        buffer.Append(ItemsStr(item.Item));
                    }

                    if (item.Answer != null && item.Answer.Any())
                    {
                        // Each answer writes its value before its own nested items, so for every
                        // answer the value sits directly above the items that depend on it.
                        foreach (QuestionnaireResponse.AnswerComponent answer in item.Answer)
                        {
                            if (answer.Value != null) buffer.Append($"<span class='label'>Answer Value:</span> {FhirRenderingHelper.DataTypeObjectToString(answer.Value)}").Append("<br/>");
                            if (answer.Item != null && answer.Item.Any())
                            {
                                buffer.Append("<br/>");

                                buffer.Append(ItemsStr(answer.Item));
                            }
                        }
                    }

                    buffer.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                }
            }

            return buffer.ToString();
        }

        public static HtmlString Items(List<QuestionnaireResponse.ItemComponent> items)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append(ItemsStr(items));
            // The heading depends only on whether ItemsStr produced any text; an empty or null
            // list gives an empty HtmlString with no heading.
            if (buffer.Length > 0)
            {
                buffer.Insert(0, "<h3>Items</h3>").Append("<br/>");
            }
            FhirRenderingHelper.TidyUpNewLines(buffer);
            return new HtmlString(buffer.ToString());
        }
    }
}
