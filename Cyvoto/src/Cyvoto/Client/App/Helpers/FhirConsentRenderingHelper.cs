/*
 * Renders parts of a FHIR Consent resource (provisions, verifications, policies and source) as
 * HTML fragments. Each public method walks its input and appends one labelled line for every
 * populated field to a StringBuilder, leaving value formatting to FhirRenderingHelper. Only when
 * something was written does it prepend an h3 heading and append a trailing break, and then it
 * hands the builder to FhirRenderingHelper.TidyUpNewLines. Provisions can nest, so the private
 * ProvisionsAsString calls itself once per level of sub-provisions. A null or empty input yields
 * an empty HtmlString, so a section with no content produces no markup at all.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// A Class for displaying a Consent object
    /// </summary>
    public static class FhirConsentRenderingHelper
    {
        /// <summary>
        /// Builds the markup for a list of provisions and returns it as a plain string, so callers
        /// can test it for emptiness before adding a heading. Fields are written in a fixed order:
        /// type, period, data period, action, code, security label, purpose, class, actors, data,
        /// sub-provisions and extensions. Every non-null provision ends with the extensions block
        /// and a break. For example, a provision with only Type set yields the Type line, then
        /// whatever AddAnyExtensions returns, then "&lt;br/&gt;".
        /// </summary>
        private static string ProvisionsAsString(List<Consent.provisionComponent> provisions)
        {
            var sb = new StringBuilder();
            // Null entries are skipped, so an empty list or a list holding only nulls returns an
            // empty string.
            foreach (var provision in provisions)
            {
                if (provision is not null)
                {
                    if (provision.Type is not null)
                    {
                        sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(provision.Type)}").Append("<br/>");
                    }

                    if (provision.Period is not null)
                    {
                        sb.Append($"<span class='label'>Period:</span> {FhirRenderingHelper.DataTypeObjectToString(provision.Period)}").Append("<br/>");
                    }

                    if (provision.DataPeriod is not null)
                    {
                        sb.Append($"<span class='label'>Data Period:</span> {FhirRenderingHelper.DataTypeObjectToString(provision.DataPeriod)}").Append("<br/>");
                    }

                    // Each Action entry is rendered on its own by CodingListToString, and nothing
                    // is added between entries. Code below follows the same pattern.
                    if (provision.Action is not null && provision.Action.Any())
                    {
                        // The leading break separates this bold sub-heading from the labelled
                        // lines written before it.
                        sb.Append("<br/>").Append("<b>Action</b>").Append("<br/>");
                        foreach (var item in provision.Action)
                        {
                            if (item is not null)
                            {
                                sb.Append(FhirRenderingHelper.CodingListToString(item));
                            }
                        }
                    }

                    if (provision.Code is not null && provision.Code.Any())
                    {
                        sb.Append("<br/>").Append("<b>Code</b>").Append("<br/>");
                        foreach (var item in provision.Code)
                        {
                            if (item is not null)
                            {
                                sb.Append(FhirRenderingHelper.CodingListToString(item));
                            }
                        }
                    }

                    // SecurityLabel, Purpose and Class are passed to CodingListToString as whole
                    // lists and followed by one break each. Action and Code are instead rendered
                    // entry by entry.
                    if (provision.SecurityLabel is not null && provision.SecurityLabel.Any())
                    {
                        sb.Append("<br/>").Append("<b>Security Label</b>").Append("<br/>");
                        sb.Append(FhirRenderingHelper.CodingListToString(provision.SecurityLabel)).Append("<br/>");
                    }

                    if (provision.Purpose is not null && provision.Purpose.Any())
                    {
                        sb.Append("<br/>").Append("<b>Purpose</b>").Append("<br/>");
                        sb.Append(FhirRenderingHelper.CodingListToString(provision.Purpose)).Append("<br/>");
                    }

                    if (provision.Class is not null && provision.Class.Any())
                    {
                        sb.Append("<br/>").Append("<b>Class</b>").Append("<br/>");
                        sb.Append(FhirRenderingHelper.CodingListToString(provision.Class)).Append("<br/>");
                    }

                    // For each actor, its reference is written first and its role second, and
                    // either part is left out when it is null.
                    if (provision.Actor is not null && provision.Actor.Any())
                    {
                        sb.Append("<br/>").Append("<b>Actors</b>").Append("<br/>");
                        foreach (var item in provision.Actor)
                        {
                            if (item is not null)
                            {
                                if (item.Reference is not null)
                                {
                                    sb.Append(FhirRenderingHelper.ResourceAsString(item.Reference));
                                }

                                if (item.Role is not null)
                                {
                                    sb.Append($"<span class='label'>Role:</span> {FhirRenderingHelper.CodingListToString(item.Role)}").Append("<br/>");
                                }
                            }
                        }
                    }

                    if (provision.Data is not null && provision.Data.Any())
                    {
                        sb.Append("<br/>").Append("<b>Data</b>").Append("<br/>");
                        foreach (var item in provision.Data)
                        {
                            if (item is not null)
                            {
                                // Meaning is a nullable enum, so HasValue decides whether it is
                                // shown rather than a null test.
                                if (item.Meaning.HasValue)
                                {
                                    sb.Append($"<span class='label'>Meaning:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Meaning)}").Append("<br/>");
                                }
                                if (item.Reference is not null)
                                {
                                    sb.Append(FhirRenderingHelper.ResourceAsString(item.Reference));
                                }
                            }
                        }
                    }

                    // Sub-provisions go through this same method, so the nesting depth of the
                    // output follows the nesting depth of the data.
                    if (provision.Provision is not null && provision.Provision.Any())
                    {
                        var provisionAsString = ProvisionsAsString(provision.Provision);
                        // Every non-null sub-provision contributes at least a closing break. The
                        // result is therefore empty only when all sub-provisions are null, and in
                        // that case the Sub Provisions heading is left out.
                        if (!String.IsNullOrEmpty(provisionAsString))
                        {
                            sb.Append("<br/>").Append("<b>Sub Provisions</b>").Append("<br/>");
                            sb.Append(provisionAsString);
                        }
                    }

                    // The extensions block and a break are always appended, and they close each
                    // provision.
                    sb.Append(FhirRenderingHelper.AddAnyExtensions(provision.Extension)).Append("<br/>");
                }


            }
            return sb.ToString();
        }

        /// <summary>
        /// Return provision as an HtmlString
        /// </summary>
        /// <param name="provision"></param>
        /// <returns></returns>
        public static HtmlString Provisions(Consent.provisionComponent provision)
        {
            var sb = new StringBuilder();

            if (provision is not null)
            {
                // The single provision is wrapped in a one-element list so that the list renderer
                // above can be reused.
                sb.Append(ProvisionsAsString(new List<Consent.provisionComponent>() { provision }));

                // The heading is inserted at index 0 after rendering rather than written first.
                // This way it appears only when the provision produced content.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Provisions</h3>").Append("<br/>");
                }

                // Tidying runs after the heading and trailing break are in place, so it works on
                // the finished fragment.
                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            // Razor writes an HtmlString without encoding it, so the tags built here reach the
            // page as markup.
            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Return Verifications List as an HtmlString
        /// </summary>
        /// <param name="verifications"></param>
        /// <returns></returns>
        public static HtmlString Verifications(List<Consent.VerificationComponent> verifications)
        {
            var sb = new StringBuilder();

            // A null or empty list skips rendering, the heading and tidying entirely, and returns
            // an empty HtmlString.
            if (verifications is not null && verifications.Any())
            {
                foreach (var verification in verifications)
                {
                    if (verification is not null)
                    {
                        // Verified is a nullable bool, so both true and false are shown, and only
                        // an unset value is skipped.
                        if (verification.Verified.HasValue)
                        {
                            sb.Append($"<span class='label'>Verified:</span> {FhirRenderingHelper.DataTypeObjectToString(verification.Verified)}").Append("<br/>");
                        }
                        if (verification.VerificationDate is not null)
                        {
                            sb.Append($"<span class='label'>Verification Date:</span> {FhirRenderingHelper.DataTypeObjectToString(verification.VerificationDate)}").Append("<br/>");
                        }
                        // The verifying party is written by ResourceAsString with no label of its
                        // own here.
                        if (verification.VerifiedWith is not null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(verification.VerifiedWith));
                        }

                        // Each non-null verification closes with its extensions and a break.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(verification.Extension)).Append("<br/>");
                    }

                }

                // A list that holds only nulls leaves the builder empty, so no heading is added.
                // For example, a single verification with only VerificationDate set gets the
                // heading, the date line, the extensions block, its break and the final break.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Verifications</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Return Policies List as an HtmlString
        /// </summary>
        /// <param name="policies"></param>
        /// <returns></returns>
        public static HtmlString Policies(List<Consent.PolicyComponent> policies)
        {
            var sb = new StringBuilder();

            // Same flow as Verifications: a null or empty list returns an empty HtmlString.
            if (policies is not null && policies.Any())
            {
                foreach (var policy in policies)
                {
                    if (policy is not null)
                    {
                        if (policy.Authority is not null)
                        {
                            sb.Append($"<span class='label'>Authority:</span> {FhirRenderingHelper.DataTypeObjectToString(policy.Authority)}").Append("<br/>");
                        }

                        if (policy.Uri is not null)
                        {
                            sb.Append($"<span class='label'>Uri:</span> {FhirRenderingHelper.DataTypeObjectToString(policy.Uri)}").Append("<br/>");
                        }

                        // Each policy ends with its extensions and a break, even when neither
                        // Authority nor Uri is set.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(policy.Extension)).Append("<br/>");
                    }

                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Policies</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Return Source object as an HtmlString
        /// </summary>
        /// <param name="source"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public static HtmlString Source(object source, string parentId)
        {
            var sb = new StringBuilder();

            // A null source returns an empty HtmlString without tidying.
            if (source is not null)
            {
                // The source is rendered only when it is a ResourceReference or an Attachment. Any
                // other type leaves the builder empty and produces no heading.
                if (source is ResourceReference)
                {
                    sb.Append(FhirRenderingHelper.ResourceAsString((ResourceReference)source));
                }
                else if (source is Attachment)
                {
                    // parentId is used only on the attachment path, where it is passed to
                    // AttachmentToString. An empty result from that call adds nothing.
                    var data = FhirRenderingHelper.AttachmentToString((Attachment)source, parentId);
                    if (!String.IsNullOrEmpty(data))
                    {
                        sb.Append(data);
                    }
                }

                // Unlike the list renderers, this path adds no per-item extensions block. The
                // heading therefore appears only when the reference or attachment produced text.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Source</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

    }

}
