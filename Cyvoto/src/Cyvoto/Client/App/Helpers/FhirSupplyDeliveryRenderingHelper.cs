using System.Text;
using Microsoft.AspNetCore.Html;
using static Hl7.Fhir.Model.SupplyDelivery;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Static class to render SupplyDelivery resources and types.
    /// </summary>
    public static class FhirSupplyDeliveryRenderingHelper
    {
        #region Public Methods.

        /// <summary>
        /// Given a FHIR SuppliedItem Component type, it is rendered to HTML.
        /// </summary>
        /// <param name="item">The FHIR SuppliedItem Component type.</param>
        /// <returns>HTML rendered FHIR SuppliedItem Component type.</returns>
        public static HtmlString SuppliedItem(SuppliedItemComponent item)
        {
            StringBuilder htmlString = new StringBuilder();

            // A null item gives an empty HtmlString, never null.
            if (item != null)
            {
                // Quantity
                if (item.Quantity != null)
                {
                    htmlString.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Quantity)}").Append("<br/>");
                }

                // Item
                if (item.Item != null)
                {
                    htmlString.Append($"<span class='label'>Item:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Item)}").Append("<br/>");
                }

                // A break is always added after the extensions, so the heading appears even when
                // neither quantity nor item is set.
                htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");

                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>Supplied Item</h3>").Append("<br/>");
                }

                // Tidying runs after the heading is inserted, so it sees the final markup.
                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }
        #endregion
    }
}
