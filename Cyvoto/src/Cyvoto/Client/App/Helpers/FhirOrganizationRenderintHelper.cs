/*
 * Renders the contacts of a FHIR Organization as one HTML fragment under a single "Contacts"
 * heading. Each contact contributes its name, purpose, address, telecoms and extensions, each
 * piece formatted by FhirRenderingHelper, with a line break between consecutive contacts. The
 * finished builder then passes once through TidyUpNewLines. A null or empty list returns an empty
 * HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using SolneNix.Fhir.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirOrganizationRenderintHelper
    {
        /// <summary>
        /// Organization contacts.
        /// ContactComponent
        /// </summary>
        /// <param name="contacts"></param>
        /// <returns></returns>
        public static HtmlString Contacts(List<Organization.ContactComponent> contacts)
        {
            StringBuilder sb = new StringBuilder();

            if (contacts != null && contacts.Any())
            {
                foreach (var org in contacts)
                {
                    // The builder is empty only before the first contact, so this puts a break
                    // between contacts and none before the first.
                    if (sb.Length > 0) 
                    { 
                        sb.Append("<br/>"); 
                    }

                    sb.Append(FhirRenderingHelper.Name(org.Name));

                    if (org.Purpose != null) 
                    { 
                        sb.Append($"<span class='label'>Purpose:</span> {FhirRenderingHelper.DataTypeObjectToString(org.Purpose)}").Append("<br/>"); 
                    }

                    // The address is trimmed only to test for emptiness; a whitespace-only result
                    // is left out, otherwise the untrimmed text is appended.
                    var address = FhirRenderingHelper.Address(org.Address);

                    if (!string.IsNullOrEmpty(address.Trim()))
                    {
                        sb.Append($"<span class='label'>Address: </span>{address}");
                    }

                    if (org.Telecom.Any())
                    {
                        // The flag stays false until the first telecom is written, so breaks fall
                        // only between telecoms: three telecoms get two separators.
                        bool first = false;

                        sb.Append("<br/>").Append("<b>Telecoms</b>").Append("<br/>");

                        foreach (var contact in org.Telecom)
                        {
                            if (first) 
                            { 
                                sb.Append("<br/>"); 
                            }

                            first = true;
                            
                            sb.Append(FhirRenderingHelper.Telecom(contact));
                        }
                    }

                    // Each contact ends with its extensions and a break, which is why the next
                    // contact's separator follows it.
                    sb.Append(FhirRenderingHelper.AddAnyExtensions(org.Extension)).Append("<br/>");
                }

                if (sb.Length > 0)
                {
                    // The heading is inserted at the front only after all contacts are written, so
                    // it sits once above the whole list.
                    sb.Insert(0, $"<h3>Contacts</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

    }
}
