/*
 * Renders the destination, source and response parts of a MessageHeader as HTML fragments. Each
 * method appends labelled lines for the non-null fields via
 * FhirRenderingHelper.DataTypeObjectToString. References and contacts go to
 * FhirRenderingHelper.ResourceAsString or Telecom. An h3 heading is prefixed when something was
 * written, and the result passes through FhirRenderingHelper.TidyUpNewLines. Null input returns an
 * empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirMessageHeaderRenderingHelper
    {
        public static HtmlString Destination(List<MessageHeader.MessageDestinationComponent> destinations)
        {
            StringBuilder html = new StringBuilder();
            if (destinations != null && destinations.Any())
            {
                foreach (var destination in destinations)
                {
                    // The separator check runs before the null check. A null destination after a
                    // written one still adds a break, while a null first destination adds nothing.
                    if (html.Length > 0)
                    {
                        html.Append("<br/>");
                    }
                    if (destination != null)
                    {
                        if (destination.Name != null)
                        {
                            html.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(destination.Name)}").Append("<br/>");
                        }
                        if (destination.Endpoint != null)
                        {
                            html.Append($"<span class='label'>Endpoint:</span> {FhirRenderingHelper.DataTypeObjectToString(destination.Endpoint)}").Append("<br/>");
                        }
                        if (destination.Receiver != null)
                        {
                            // ResourceAsString renders the receiver with no label, and no break is
                            // added here.
                            html.Append(FhirRenderingHelper.ResourceAsString(destination.Receiver));
                        }
                        // This is always appended for a non-null destination, so any such entry
                        // makes the builder non-empty and brings in the heading below.
                        html.Append(FhirRenderingHelper.AddAnyExtensions(destination.Extension)).Append("<br/>");
                    }
                }
                if (html.Length > 0)
                {
                    html.Insert(0, "<h3>Destinations</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(html);
            }
            return new HtmlString(html.ToString());
        }

        public static HtmlString Source(MessageHeader.MessageSourceComponent source)
        {
            StringBuilder html = new StringBuilder();
            if (source != null)
            {
                if (source.Name != null)
                {
                    html.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Name)}").Append("<br/>");
                }
                if (source.Software != null)
                {
                    html.Append($"<span class='label'>Software:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Software)}").Append("<br/>");
                }
                if (source.Version != null)
                {
                    html.Append($"<span class='label'>Version:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Version)}").Append("<br/>");
                }
                if (source.Endpoint != null)
                {
                    html.Append($"<span class='label'>Endpoint:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Endpoint)}").Append("<br/>");
                }
                if (source.Contact != null)
                {
                    // FhirRenderingHelper.Telecom formats the contact, with "Contact " passed as a
                    // prefix.
                    html.Append(FhirRenderingHelper.Telecom(source.Contact, "Contact "));
                }
                // Here the heading is decided before extensions are appended. A source that has
                // only extensions gets the extension markup and a break, but no Source heading.
                if (html.Length > 0)
                {
                    html.Insert(0, "<h3>Source</h3>").Append("<br/>");
                }
                // Extensions follow the break appended with the heading, so several breaks can sit
                // together before TidyUpNewLines runs.
                html.Append(FhirRenderingHelper.AddAnyExtensions(source.Extension)).Append("<br/>");
                FhirRenderingHelper.TidyUpNewLines(html);
            }
            return new HtmlString(html.ToString());
        }

        public static HtmlString Response(MessageHeader.ResponseComponent response)
        {
            StringBuilder html = new StringBuilder();
            if (response != null)
            {
                if (response.Identifier != null)
                {
                    html.Append($"<span class='label'>Identifier:</span> {FhirRenderingHelper.DataTypeObjectToString(response.Identifier)}").Append("<br/>");
                }
                if (response.Code != null)
                {
                    html.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(response.Code)}").Append("<br/>");
                }
                if (response.Details != null)
                {
                    // ResourceAsString renders Details without a label or an added break.
                    html.Append(FhirRenderingHelper.ResourceAsString(response.Details));
                }
                // As in Source, the heading depends only on identifier, code and details;
                // extensions appended afterwards do not bring it in.
                if (html.Length > 0)
                {
                    html.Insert(0, "<h3>Response</h3>").Append("<br/>");
                }
                html.Append(FhirRenderingHelper.AddAnyExtensions(response.Extension)).Append("<br/>");
                FhirRenderingHelper.TidyUpNewLines(html);
            }
            return new HtmlString(html.ToString());
        }
    }
}
