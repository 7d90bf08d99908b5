using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Static class to render SubstanceSpecification resources and types.
    /// </summary>
    public static class FhirSubstanceSpecificationRenderingHelper
    {
        #region Public Methods.

        /// <summary>
        /// Given a FHIR ?????? Component type, it is rendered to HTML.
        /// </summary>
        /// <param name="xxx">The FHIR ?????? Component type.</param>
        /// <returns>HTML rendered FHIR ?????? Component type.</returns>
        public static HtmlString First(object xxx)
        {
            StringBuilder htmlString = new StringBuilder();

            // Null input returns an empty HtmlString rather than null.
            if (xxx != null)
            {
                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>XXX</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            // Razor writes HtmlString content as is, without encoding it again.
            return new HtmlString(htmlString.ToString());
        }

        /// <summary>
        /// Given a list of FHIR ?????? Component types, this is rendered to HTML.
        /// </summary>
        /// <param name="xxx">The list of FHIR ?????? Component types.</param>
        /// <returns>HTML rendered list of FHIR ?????? Component types.</returns>
        public static HtmlString Second(List<object> xxx)
        {
            StringBuilder htmlString = new StringBuilder();

            // A null or empty list returns an empty HtmlString rather than null.
            if (xxx != null && xxx.Any())
            {
                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>XXXX</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            // Razor writes HtmlString content as is, without encoding it again.
            return new HtmlString(htmlString.ToString());
        }
        #endregion
    }
}
