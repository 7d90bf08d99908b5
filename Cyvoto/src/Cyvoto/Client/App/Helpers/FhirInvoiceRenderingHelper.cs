/*
 * Turns the participant, line-item and total-price-component parts of a FHIR Invoice into HTML
 * fragments. The public methods follow the same build, prepend-heading, tidy and wrap sequence as
 * the other rendering helpers. Price components are formatted by the private
 * TotalPriceComponentAsString, which both LineItem and TotalPriceComponent call, so the two share
 * one layout. A null or empty list yields an empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers;

public static class FhirInvoiceRenderingHelper
{
    /// <summary>
    /// For each non-null participant, renders its role as a labelled line and its actor through
    /// ResourceAsString, then its extensions and a break.
    /// </summary>
    public static HtmlString Participant(List<Invoice.ParticipantComponent> items)
    {
        var builder = new StringBuilder();

        if (items != null && items.Any())
        {
            foreach (var item in items)
            {
                if (item != null)
                {
                    if (item.Role != null)
                    {
                        builder.Append($"<span class='label'>Role:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Role)}").Append("<br/>");
                    }
                    if (item.Actor != null)
                    {
                        builder.Append(FhirRenderingHelper.ResourceAsString(item.Actor));
                    }
                    builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                }
            }

            if (builder.Length > 0)
            {
                builder.Insert(0, "<h3>Participant</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return new HtmlString(builder.ToString());
    }

    /// <summary>
    /// For each non-null line item, renders the sequence, the charge item through
    /// ComplexDataTypeAsString and any price components, then the item's extensions and a break.
    /// </summary>
    public static HtmlString LineItem(List<Invoice.LineItemComponent> items)
    {
        var builder = new StringBuilder();

        if (items != null && items.Any())
        {
            foreach (var item in items)
            {
                if (item != null)
                {
                    if (item.Sequence != null)
                    {
                        builder.Append($"<span class='label'>Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Sequence)}").Append("<br/>");
                    }
                    if (item.ChargeItem != null)
                    {
                        builder.Append($"<span class='label'>Charge Item:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.ChargeItem)}").Append("<br/>");
                    }
                    // The block returned by TotalPriceComponentAsString already carries its own
                    // heading and has been tidied, so each line item with price components embeds
                    // a complete price-component section.
                    if (item.PriceComponent.Any())
                    {
                        builder.Append(TotalPriceComponentAsString(item.PriceComponent));
                    }
                    builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                }
            }

            if (builder.Length > 0)
            {
                builder.Insert(0, "<h3>Line Item</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return new HtmlString(builder.ToString());
    }

    /// <summary>
    /// Delegates the formatting to TotalPriceComponentAsString; the string it gets back already
    /// begins with that helper's heading, and this method inserts its own heading in front and runs
    /// the tidy step again on the combined text.
    /// </summary>
    public static HtmlString TotalPriceComponent(List<Invoice.PriceComponentComponent> items)
    {
        var builder = new StringBuilder();

        if (items != null && items.Any())
        {
            builder.Append(TotalPriceComponentAsString(items));
            // True whenever the helper returned text, which it does for any list containing at
            // least one non-null component.
            if (builder.Length > 0)
            {
                builder.Insert(0, "<h3>Total Price Component</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return new HtmlString(builder.ToString());
    }

    /// <summary>
    /// Returns a plain string rather than an HtmlString so that callers can append it to their own
    /// builders. Each non-null component starts with a bold Price Component marker, followed by its
    /// type, code, factor, amount and extensions.
    /// </summary>
    private static string TotalPriceComponentAsString(List<Invoice.PriceComponentComponent> items)
    {
        var builder = new StringBuilder();

        if (items != null && items.Any())
        {
            foreach (var item in items)
            {
                if (item != null)
                {
                    builder.Append("<b>Price Component</b><br/>");
                    if (item.Type != null)
                    {
                        builder.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                    }

                    if (item.Code != null)
                    {
                        builder.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Code)}").Append("<br/>");
                    }

                    // Factor is nullable, so HasValue tests presence; a factor of 0 still produces
                    // a line.
                    if (item.Factor.HasValue)
                    {
                        builder.Append($"<span class='label'>Factor:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Factor)}").Append("<br/>");
                    }

                    if (item.Amount != null)
                    {
                        builder.Append($"<span class='label'>Amount:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Amount)}").Append("<br/>");
                    }
                    builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                }
            }

            if (builder.Length > 0)
            {
                builder.Insert(0, "<h3>Total Price Component</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(builder);
        }

        return builder.ToString();
    }
}
