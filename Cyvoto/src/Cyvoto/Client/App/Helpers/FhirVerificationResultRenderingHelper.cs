/*
 * Renders the attestation, primary source and validator parts of a FHIR VerificationResult as HTML
 * sections, each an HtmlString under its own h3 heading. Referenced parties go through
 * FhirRenderingHelper.ResourceAsString and other values through DataTypeObjectToString.
 * List-valued fields are joined with commas, and each element's extensions go through
 * AddAnyExtensions. A null input, or an empty list, yields an empty HtmlString. Each method works
 * on its own builder and shares nothing with the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.VerificationResult;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirVerificationResultRenderingHelper
    {
        /// <summary>
        /// Writes who attested and on whose behalf, then labelled lines for communication method,
        /// date, the two identity certificates and the two signatures, then extensions.
        /// </summary>
        public static HtmlString Attestation(AttestationComponent attestation)
        {
            var htmlString = new StringBuilder();

            if(attestation != null)
            {
                if(attestation.Who != null)
                {
                    // ResourceAsString output is appended as it is; no label or break is added
                    // here.
                    htmlString.Append(FhirRenderingHelper.ResourceAsString(attestation.Who));
                }

                if(attestation.OnBehalfOf != null)
                { 
                    htmlString.Append(FhirRenderingHelper.ResourceAsString(attestation.OnBehalfOf));
                }

                if(attestation.CommunicationMethod != null)
                {
                    htmlString.Append(string.Format("<span class='label'>Communication Method:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(attestation.CommunicationMethod))).Append("<br/>");
                }

                if(attestation.Date != null)
                {
                    htmlString.Append(string.Format("<span class='label'>Date:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(attestation.Date))).Append("<br/>");
                }

                if(attestation.SourceIdentityCertificate != null)
                {
                    htmlString.Append(string.Format("<span class='label'>Source Identity Certificate:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(attestation.SourceIdentityCertificate))).Append("<br/>");
                }

                if (attestation.ProxyIdentityCertificate != null)
                {
                    htmlString.Append(string.Format("<span class='label'>Proxy Identity Certificate:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(attestation.ProxyIdentityCertificate))).Append("<br/>");
                }

                if (attestation.ProxySignature != null)
                {
                    htmlString.Append(string.Format("<span class='label'>Proxy Signature:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(attestation.ProxySignature))).Append("<br/>");
                }

                if (attestation.SourceSignature != null)
                {
                    htmlString.Append(string.Format("<span class='label'>Source Signature:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(attestation.SourceSignature))).Append("<br/>");
                }

                // Extensions and a <br/> are appended unconditionally, so a non-null attestation
                // always leaves the builder non-empty and the heading below is always inserted.
                // For example, an attestation with every field null still yields, before tidying,
                // the heading, the extension output and two breaks.
                htmlString.Append(FhirRenderingHelper.AddAnyExtensions(attestation.Extension)).Append("<br/>");

                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>Attestation</h3>").Append("<br/>");
                }

                // Tidying runs after the heading is inserted, so here the heading and its closing
                // break do pass through TidyUpNewLines, which is the reverse of the order used by
                // the value set helpers.
                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }

        /// <summary>
        /// Renders every non-null primary source in list order under a single "Primary Source"
        /// heading. Entries follow one another with no separator other than the break that ends
        /// each entry's extension output.
        /// </summary>
        public static HtmlString PrimarySource(List<PrimarySourceComponent> primarySource)
        {
            var htmlString = new StringBuilder();

            if(primarySource != null && primarySource.Any())
            {
                foreach (var item in primarySource)
                {
                    if(item != null)
                    {
                        if (item.Who != null)
                        {
                            htmlString.Append(FhirRenderingHelper.ResourceAsString(item.Who));
                        }

                        if(item.Type != null)
                        {
                            // Type is a list, so each value is converted and the results are
                            // joined on one line: two codes give "Type: a, b". A non-null empty
                            // list still writes the label with nothing after it.
                            htmlString.Append(string.Format("<span class='label'>Type:</span> {0}", string.Join(", ", item.Type.Select(FhirRenderingHelper.DataTypeObjectToString)))).Append("<br/>");
                        }

                        if(item.CommunicationMethod != null)
                        {
                            htmlString.Append(string.Format("<span class='label'>Communication Method:</span> {0}", string.Join(", ", item.CommunicationMethod.Select(FhirRenderingHelper.DataTypeObjectToString)))).Append("<br/>");
                        }

                        if(item.ValidationStatus != null)
                        {
                            htmlString.Append(string.Format("<span class='label'>Validation Status:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.ValidationStatus))).Append("<br/>");
                        }

                        if (item.ValidationDate != null)
                        {
                            htmlString.Append(string.Format("<span class='label'>Validation Date:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.ValidationDate))).Append("<br/>");
                        }

                        if (item.CanPushUpdates != null)
                        {
                            htmlString.Append(string.Format("<span class='label'>Can Push Updates:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.CanPushUpdates))).Append("<br/>");
                        }

                        if(item.PushTypeAvailable != null)
                        {
                            htmlString.Append(string.Format("<span class='label'>Push Type Available:</span> {0}", string.Join(", ", item.PushTypeAvailable.Select(FhirRenderingHelper.DataTypeObjectToString)))).Append("<br/>");
                        }

                        htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // Every non-null entry appends at least one break, so the heading appears whenever
                // the list holds a non-null entry. A list containing only nulls leaves the builder
                // empty, and no heading is added.
                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>Primary Source</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }

        /// <summary>
        /// Works like PrimarySource, but for validators. Each non-null entry gives its organization
        /// through ResourceAsString, its identity certificate and attestation signature lines, and
        /// its extensions, all under one "Validator" heading.
        /// </summary>
        public static HtmlString Validator(List<ValidatorComponent> validator)
        {
            var htmlString = new StringBuilder();

            if (validator != null && validator.Any())
            {
                foreach (var item in validator)
                {
                    if(item != null)
                    {
                        if (item.Organization != null)
                        {
                            htmlString.Append(FhirRenderingHelper.ResourceAsString(item.Organization));
                        }

                        if(item.IdentityCertificate != null)
                        {
                            htmlString.Append(string.Format("<span class='label'>Identity Certificate:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.IdentityCertificate))).Append("<br/>");
                        }

                        if (item.AttestationSignature != null)
                        {
                            htmlString.Append(string.Format("<span class='label'>Attestation Signature:</span> {0}", FhirRenderingHelper.DataTypeObjectToString(item.AttestationSignature))).Append("<br/>");
                        }

                        // As in the other methods, this unconditional break means any non-null
                        // entry makes the heading appear.
                        htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (htmlString.Length > 0)
                {
                    htmlString.Insert(0, "<h3>Validator</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }
    }
}
