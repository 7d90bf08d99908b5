/*
 * Renders a RelatedPerson's communication entries as labelled HTML lines under a Communication
 * heading, for display as an HtmlString.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirRelatedPersonRenderingHelper
    {
        public static HtmlString Communication(List<RelatedPerson.CommunicationComponent> communication)
        {
            StringBuilder buffer = new StringBuilder();

            if (communication != null && communication.Any())
            {
                foreach (RelatedPerson.CommunicationComponent comm in communication)
                {
                    // Null entries are skipped. Each remaining entry writes its language, its
                    // preferred flag, its extensions and a closing break.
                    if (comm != null)
                    {
                        if (comm.Language != null) buffer.Append($"<span class='label'>Language:</span> {FhirRenderingHelper.DataTypeObjectToString(comm.Language)}").Append("<br/>");
                        if (comm.Preferred != null) buffer.Append($"<span class='label'>Preferred:</span> {FhirRenderingHelper.DataTypeObjectToString(comm.Preferred)}").Append("<br/>");

                        buffer.Append(FhirRenderingHelper.AddAnyExtensions(comm.Extension)).Append("<br/>");
                    }
                }
                // If every entry was null, the buffer stays empty and no heading is added.
                if (buffer.Length > 0)
                {
                    buffer.Insert(0, "<h3>Communication</h3>").Append("<br/>");
                }
                // The tidy step runs only inside this branch, so a null or empty list goes
                // straight to an empty HtmlString.
                FhirRenderingHelper.TidyUpNewLines(buffer);
            }

            return new HtmlString(buffer.ToString());
        }
    }
}
