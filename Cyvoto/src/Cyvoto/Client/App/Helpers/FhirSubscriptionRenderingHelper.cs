/*
 * Renders the channel of a FHIR Subscription as an HTML fragment. Each present field of the
 * channel becomes a labelled line, with its value converted by
 * FhirRenderingHelper.DataTypeObjectToString, followed by any extensions, all under a Channel
 * heading.
 */
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using static Hl7.Fhir.Model.Subscription;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Static class to render Subscription resources and types.
    /// </summary>
    public static class FhirSubscriptionRenderingHelper
    {
        #region Public Methods.

        /// <summary>
        /// Given a FHIR Channel Component type, it is rendered to HTML.
        /// </summary>
        /// <param name="channel">The FHIR Channel Component type.</param>
        /// <returns>HTML rendered FHIR Channel Component type.</returns>
        public static HtmlString Channel(ChannelComponent channel)
        {
            StringBuilder htmlString = new StringBuilder();

            // A null channel returns an empty HtmlString with no heading.
            if (channel != null)
            {
                // Type
                if (channel.Type != null)
                {
                    htmlString.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(channel.Type)}").Append("<br/>");
                }

                // Payload
                if (channel.Payload != null)
                {
                    htmlString.Append($"<span class='label'>Payload:</span> {FhirRenderingHelper.DataTypeObjectToString(channel.Payload)}").Append("<br/>");
                }

                // Endpoint
                if (channel.Endpoint != null)
                {
                    htmlString.Append($"<span class='label'>Endpoint:</span> {FhirRenderingHelper.DataTypeObjectToString(channel.Endpoint)}").Append("<br/>");
                }

                // Header
                if (channel.Header != null && channel.Header.Any())
                {
                    // Header is a list, so the whole list is handed to DataTypeObjectToString at
                    // once and appears on a single Header line. The Any check skips an empty list.
                    htmlString.Append($"<span class='label'>Header:</span> {FhirRenderingHelper.DataTypeObjectToString(channel.Header)}").Append("<br/>");
                }

                htmlString.Append(FhirRenderingHelper.AddAnyExtensions(channel.Extension)).Append("<br/>");

                // The builder always holds at least the line break from the extensions step, so a
                // non-null channel always gets the heading.
                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>Channel</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }
        #endregion
    }
}
