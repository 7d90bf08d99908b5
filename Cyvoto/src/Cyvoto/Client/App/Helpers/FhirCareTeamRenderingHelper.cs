/*
 * Builds an HTML fragment that lists a CareTeam's participants. Each participant shows its member
 * reference, its on-behalf-of reference, an optional bold Role block and any extensions. All text
 * goes into one StringBuilder, a Participants heading is put in front only when something was
 * written, and the result is wrapped as an HtmlString for output in a view.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirCareTeamRenderingHelper
    {
        public static HtmlString Participants(List<CareTeam.ParticipantComponent> participants)
        {
            StringBuilder sb = new StringBuilder();

            // A null or empty list skips all work and returns an empty HtmlString, so callers need
            // not check for null first.
            if (participants != null && participants.Any())
            {
                foreach (var participant in participants)
                {
                    if (participant != null)
                    {
                        // Every rendered participant ends with a br, so from the second
                        // participant on this adds one more break between entries.
                        if (sb.Length > 0)
                        {
                            sb.Append("<br/>");
                        }

                        if (participant.Member != null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(participant.Member));
                        }
                        // The on-behalf-of reference is appended straight after the member
                        // reference, with no separator or label between them.
                        if (participant.OnBehalfOf != null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(participant.OnBehalfOf));
                        }

                        // The roles are appended one after another with nothing between them,
                        // under a single Role heading for each participant.
                        if (participant.Role != null && participant.Role.Any())
                        {
                            sb.Append("<br/>").Append("<b>Role</b>").Append("<br/>");
                            foreach (var role in participant.Role)
                            {
                                if (role != null)
                                {
                                    sb.Append(FhirRenderingHelper.CodingListToString(role, null));
                                }
                            }
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(participant.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    // Each non-null participant leaves at least a trailing br, so the heading
                    // appears whenever one non-null participant exists, while a list holding only
                    // nulls returns an empty fragment.
                    sb.Insert(0, "<h3>Participants</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
