/*
 * Renders the links of a FHIR Person as HTML under a single "Components" heading. For each
 * non-null link it writes the assurance level, the target reference through
 * FhirRenderingHelper.ResourceAsString, and the extensions. Line breaks are then tidied once over
 * the whole fragment. A null or empty list returns an empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using SolneNix.Fhir.Dto;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirPersonRenderingHelper
    {
        /// <summary>
        /// Link Components
        /// </summary>
        /// <param name="components"></param>
        /// <returns></returns>
        public static HtmlString Components(List<Person.LinkComponent> components)
        {
            StringBuilder sb = new StringBuilder();

            if (components != null && components.Any())
            {
                foreach (var item in components)
                {
                    if (item != null)
                    {
                        if (item.Assurance != null)
                        {
                            sb.Append($"<span class='label'>Assurance:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Assurance)}").Append("<br/>");
                        }

                        if (item.Target != null)
                        {
                            // The target is emitted with no label, exactly as ResourceAsString
                            // formats it.
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Target));
                        }

                        // Each non-null link ends with its extensions and a break, which separates
                        // it from the next link.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    // The heading is inserted only when at least one link produced output, so a
                    // list of only nulls stays empty.
                    sb.Insert(0, $"<h3>Components</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

    }
}
