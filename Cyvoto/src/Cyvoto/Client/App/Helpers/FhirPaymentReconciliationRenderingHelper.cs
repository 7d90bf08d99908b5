/*
 * Renders the detail and note lists of a FHIR PaymentReconciliation as HTML. Both methods follow
 * the same pattern: they skip null entries, write a labelled line for each field that is present,
 * and append the entry's extensions. A single heading then goes above all entries together, and
 * the line breaks are tidied. Entries carry no per-item heading or number; they are set apart only
 * by the break that ends each one.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using SolneNix.Fhir.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirPaymentReconciliationRenderingHelper
    {
        
        /// <summary>
        /// References (request, submitter, response, responsible, payee) are rendered through
        /// ResourceAsString with no label of their own, and in that order.
        /// </summary>
        public static HtmlString Detail(List<PaymentReconciliation.DetailsComponent> items)
        {
            StringBuilder sb = new StringBuilder();

            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        if (item.Identifier != null)
                        {
                            sb.Append($"<span class='label'>Identifier:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Identifier)}").Append("<br/>");
                        }

                        if (item.Predecessor != null)
                        {
                            sb.Append($"<span class='label'>Predecessor:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Predecessor)}").Append("<br/>");
                        }

                        if (item.Type != null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }

                        if (item.Request != null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Request));
                        }

                        if (item.Submitter != null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Submitter));
                        }

                        if (item.Response != null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Response));
                        }

                        // Date is tested as a string, so an empty value is skipped as well as
                        // null; its text is HTML-encoded, unlike the other fields here.
                        if (!string.IsNullOrEmpty(item.Date))
                        {
                            sb.Append($"<span class='label'>Date:</span> {HttpUtility.HtmlEncode(FhirRenderingHelper.DataTypeObjectToString(item.Date))}").Append("<br/>");
                        }

                        if (item.Responsible != null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Responsible));
                        }

                        if (item.Payee != null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Payee));
                        }

                        if (item.Amount != null)
                        {
                            sb.Append($"<span class='label'>Amount:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Amount)}").Append("<br/>");
                        }

                        // Every non-null item ends with its extensions and a break, and that break
                        // is the only separator between consecutive items.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // The heading appears only if at least one non-null item was written; a list
                // holding nothing but nulls yields an empty result.
                if (sb.Length > 0)
                {
                    sb.Insert(0, $"<h3>Detail</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Follows the same pattern as Detail for notes: a Type line and an encoded Text line per
        /// entry, under one "Process Note" heading.
        /// </summary>
        public static HtmlString ProcessNote(List<PaymentReconciliation.NotesComponent> items)
        {
            StringBuilder sb = new StringBuilder();

            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        if (item.Type != null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }

                        // Empty note text is skipped as well as null, so only notes with actual
                        // text get a Text line.
                        if (!string.IsNullOrEmpty(item.Text))
                        {
                            sb.Append($"<span class='label'>Text:</span> {HttpUtility.HtmlEncode(FhirRenderingHelper.DataTypeObjectToString(item.Text))}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, $"<h3>Process Note</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
