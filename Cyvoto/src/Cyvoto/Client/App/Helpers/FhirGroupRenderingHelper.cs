/*
 * Renders two parts of a FHIR group as HTML fragments: its characteristics and its members. Both
 * methods follow one pattern: skip null entries, write a labelled line for each populated field,
 * then append the entry's extensions and a break. After the loop they insert a single section
 * heading at the front and pass the builder to FhirRenderingHelper.TidyUpNewLines. Member shows
 * the referenced entity through FhirRenderingHelper.ResourceAsString instead of as a labelled
 * line.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirGroupRenderingHelper
    {
        public static HtmlString Characteristic(List<Group.CharacteristicComponent> charactertics)
        {
            var builder = new StringBuilder();

            // A null or empty list returns an empty HtmlString without a heading or tidying.
            if (charactertics != null && charactertics.Any())
            {
                foreach (var charactertic in charactertics)
                {
                    if (charactertic != null)
                    {
                        if (charactertic.Code != null)
                        {
                            builder.Append(string.Format("<span class='label'>Code:</span> {0}", charactertic.Code.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (charactertic.Value != null)
                        {
                            builder.Append(string.Format("<span class='label'>Value:</span> {0}", charactertic.Value.DataTypeObjectToString())).Append("<br/>");
                        }

                        // Exclude is printed whenever the element is present, so a false value is
                        // shown as well as a true one.
                        if (charactertic.Exclude != null)
                        {
                            builder.Append(string.Format("<span class='label'>Exclude:</span> {0}", charactertic.Exclude.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (charactertic.Period != null)
                        {
                            builder.Append(string.Format("<span class='label'>Period:</span> {0}", charactertic.Period.DataTypeObjectToString())).Append("<br/>");
                        }

                        // This append happens for every non-null characteristic, so the heading
                        // check below fails only when every entry was null.
                        builder.Append(FhirRenderingHelper.AddAnyExtensions(charactertic.Extension)).Append("<br/>");
                    }
                }

                if (builder.Length > 0)
                {
                    builder.Insert(0, "<h3>Characteristic</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(builder);
            }

            return new HtmlString(builder.ToString());
        }

        public static HtmlString Member(List<Group.MemberComponent> members)
        {
            var builder = new StringBuilder();

            if (members != null && members.Any())
            {
                foreach (var member in members)
                {
                    if (member != null)
                    {
                        if (member.Entity != null)
                        {
                            // The entity text is appended with no break of its own here and comes
                            // directly before the period line.
                            builder.Append(FhirRenderingHelper.ResourceAsString(member.Entity, null));
                        }

                        if (member.Period != null)
                        {
                            builder.Append(string.Format("<span class='label'>Period:</span> {0}", member.Period.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (member.Inactive != null)
                        {
                            builder.Append(string.Format("<span class='label'>Inactive:</span> {0}", member.Inactive.DataTypeObjectToString())).Append("<br/>");
                        }

                        // Each member block ends with its extensions and a break, which also
                        // separates consecutive members and keeps the builder non-empty for the
                        // heading check.
                        builder.Append(FhirRenderingHelper.AddAnyExtensions(member.Extension)).Append("<br/>");
                    }
                }

                if (builder.Length > 0)
                {
                    builder.Insert(0, "<h3>Member</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(builder);
            }

            return new HtmlString(builder.ToString());
        }

    }
}
