/*
 * Renders two parts of a FHIR Substance, its instances and its ingredients, as HTML fragments.
 * Both methods skip a null or empty list and write labelled lines for the present fields of each
 * non-null entry. Each entry then gets its extensions and a line break, which serves as the
 * separator between entries. Finally one heading goes in front of the whole list, and the text is
 * passed to FhirRenderingHelper.TidyUpNewLines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using static Hl7.Fhir.Model.Substance;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Static class to render Substance resources and types.
    /// </summary>
    public static class FhirSubstanceRenderingHelper
    {
        #region Public Methods.

        /// <summary>
        /// Given a FHIR Instance Component type, it is rendered to HTML.
        /// </summary>
        /// <param name="instance">The FHIR Instance Component type.</param>
        /// <returns>HTML rendered FHIR Instance Component type.</returns>
        public static HtmlString Instance(List<InstanceComponent> instance)
        {
            StringBuilder htmlString = new StringBuilder();

            if (instance != null && instance.Any())
            {
                foreach (InstanceComponent item in instance)
                {
                    if (item != null)
                    {
                        // Identifier
                        if (item.Identifier != null)
                        {
                            htmlString.Append($"<span class='label'>Identifier:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Identifier)}").Append("<br/>");
                        }

                        // Expiry
                        if (item.Expiry != null)
                        {
                            htmlString.Append($"<span class='label'>Expiry:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Expiry)}").Append("<br/>");
                        }

                        // Quantity
                        if (item.Quantity != null)
                        {
                            htmlString.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Quantity)}").Append("<br/>");
                        }

                        htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (htmlString.Length > 0)
                {
                    // Any non-null entry leaves at least a line break behind, so the heading
                    // appears whenever one entry was rendered. It is left out when every entry was
                    // null.
                    htmlString.Insert(0, "<h3>Instance</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            // An empty HtmlString comes back for a null or empty list.
            return new HtmlString(htmlString.ToString());
        }

        /// <summary>
        /// Given a FHIR Ingredient Component type, it is rendered to HTML.
        /// </summary>
        /// <param name="ingredient">The FHIR Ingredient Component type.</param>
        /// <returns>HTML rendered FHIR Ingredient Component type.</returns>
        public static HtmlString Ingredient(List<IngredientComponent> ingredient)
        {
            StringBuilder htmlString = new StringBuilder();

            // Ingredients are handled like instances: a null or empty list returns an empty
            // HtmlString, and null entries are skipped.
            if (ingredient != null && ingredient.Any())
            {
                foreach (IngredientComponent item in ingredient)
                {
                    if (item != null)
                    {
                        // Quantity
                        if (item.Quantity != null)
                        {
                            // Quantity is written before the substance, so each ingredient starts
                            // with its amount when one is present.
                            htmlString.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Quantity)}").Append("<br/>");
                        }

                        // Substance
                        if (item.Substance != null)
                        {
                            // Substance is rendered through ComplexDataTypeAsString instead of a
                            // labelled line, and no line break is added here. How it is separated
                            // from the following extensions depends on what that helper returns.
                            htmlString.Append(FhirRenderingHelper.ComplexDataTypeAsString(item.Substance));
                        }

                        htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>Ingredient</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }
        #endregion
    }
}
