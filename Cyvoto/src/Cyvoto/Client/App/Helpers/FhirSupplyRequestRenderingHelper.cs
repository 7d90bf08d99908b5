using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using static Hl7.Fhir.Model.SupplyRequest;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Static class to render SupplyRequest resources and types.
    /// </summary>
    public static class FhirSupplyRequestRenderingHelper
    {
        #region Public Methods.

        /// <summary>
        /// Given a list of FHIR Parameter Component types, it is rendered to HTML.
        /// </summary>
        /// <param name="items">The list of FHIR Parameter Component types.</param>
        /// <returns>HTML rendered FHIR Parameter Component types.</returns>
        public static HtmlString Parameter(List<ParameterComponent> items)
        {
            StringBuilder htmlString = new StringBuilder();

            // A null or empty list gives an empty HtmlString, never null.
            if (items != null && items.Any())
            {
                // All parameters share one "Parameter" heading and are separated only by the break
                // after each one's extensions.
                foreach (ParameterComponent item in items)
                {
                    if (item != null)
                    {
                        // Code
                        if (item.Code != null)
                        {
                            htmlString.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Code)}").Append("<br/>");
                        }

                        // Value
                        if (item.Value != null)
                        {
                            htmlString.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Value)}").Append("<br/>");
                        }

                        // A break is appended for every non-null item even without extensions.
                        // This keeps parameters apart.
                        htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // A list holding only nulls stays empty and gets no heading.
                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>Parameter</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }
        #endregion
    }
}
