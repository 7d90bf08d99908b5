/*
 * Turns the parts of a FHIR ClaimResponse (adjudications, items, added items, totals, payment,
 * process notes, insurance and errors) into HTML fragments for display. Each section method
 * follows one pattern: it fills a StringBuilder with one labelled row per present field, each row
 * ending in "<br/>", then puts an h3 heading in front only if something was written, passes the
 * builder to FhirRenderingHelper.TidyUpNewLines, and wraps the result in an HtmlString. Null or
 * empty input gives an empty fragment with no heading. SingleAdjudication is shared by
 * Adjudication, Item and AddItem at every nesting level. No state is kept between calls, so the
 * sections can be rendered in any order.
 */
using Microsoft.AspNetCore.Html;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirClaimResponseRenderingHelper
    {
        /// <summary>
        /// Returns a plain string rather than an HtmlString so callers can splice it into their own
        /// builder without a heading. A null adjudication gives an empty string. Any non-null one
        /// always ends with the extension output plus "&lt;br/&gt;", even when no field is set, so
        /// it never comes back empty; the callers' Length &gt; 0 checks rely on this.
        /// </summary>
        public static string SingleAdjudication(Hl7.Fhir.Model.ClaimResponse.AdjudicationComponent adjudication)
        {
            var ret = new StringBuilder();
            if (adjudication != null)
            {
                if (adjudication.Category != null)
                {
                    ret.Append($"<span class='label'>Category:</span> {FhirRenderingHelper.DataTypeObjectToString(adjudication.Category)}").Append("<br/>");
                }
                if (adjudication.Reason != null)
                {
                    ret.Append($"<span class='label'>Reason:</span> {FhirRenderingHelper.DataTypeObjectToString(adjudication.Reason)}").Append("<br/>");
                }
                if (adjudication.Amount != null)
                {
                    ret.Append($"<span class='label'>Amount:</span> {FhirRenderingHelper.DataTypeObjectToString(adjudication.Amount)}").Append("<br/>");
                }
                // Value is tested with HasValue, not against null, because it is a nullable
                // number. A value of 0 still counts as present and gets its own Value row.
                if (adjudication.Value.HasValue)
                {
                    ret.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.DataTypeObjectToString(adjudication.Value)}").Append("<br/>");
                }
                // Runs unconditionally, so the closing "<br/>" separates consecutive
                // adjudications. For example, one with only Amount set becomes the Amount row,
                // then whatever the extensions render, then "<br/>".
                ret.Append(FhirRenderingHelper.AddAnyExtensions(adjudication.Extension)).Append("<br/>");
            }
            return ret.ToString();
        }

        /// <summary>
        /// Renders the top-level adjudication list under its own heading; nested adjudications are
        /// rendered inside Item and AddItem instead.
        /// </summary>
        public static HtmlString Adjudication(List<Hl7.Fhir.Model.ClaimResponse.AdjudicationComponent> adjudication)
        {
            var sb = new StringBuilder();
            // With a null or empty list nothing is appended and TidyUpNewLines is never called, so
            // the caller gets an empty HtmlString.
            if (adjudication != null && adjudication.Any())
            {
                foreach (var adj in adjudication)
                {
                    sb.Append($"{SingleAdjudication(adj)}");
                }
                // For a list holding only null entries, SingleAdjudication returns "" each time
                // and the builder stays empty, so no heading appears. One non-null entry adds at
                // least "<br/>", which is enough to trigger the heading.
                if (sb.Length > 0)
                {
                    // The heading is inserted at position 0 after the loop because only then is it
                    // known whether anything was written. The appended "<br/>" separates this
                    // section from whatever the page renders next.
                    sb.Insert(0, "<h3>Adjudication</h3>").Append("<br/>");
                }
                // Receives the finished builder, heading included, before it is turned into a
                // string.
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            // HtmlString makes Razor write the markup as it is instead of encoding the tags a
            // second time.
            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Walks three levels, from item to detail to sub detail. At each level it writes the
        /// sequence and note number rows, then every adjudication through SingleAdjudication.
        /// Entries at the same level have no separator of their own beyond the rows' own breaks.
        /// </summary>
        public static HtmlString Item(List<Hl7.Fhir.Model.ClaimResponse.ItemComponent> items)
        {
            var sb = new StringBuilder();
            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item.ItemSequence != null)
                    {
                        sb.Append($"<span class='label'>Item Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.ItemSequence)}").Append("<br/>");
                    }
                    if (item.NoteNumber != null)
                    {
                        sb.Append($"<span class='label'>Note Number:</span> {FhirRenderingHelper.DataTypeObjectToString(item.NoteNumber)}").Append("<br/>");
                    }
                    // Only null is guarded here; an empty adjudication list simply loops zero
                    // times.
                    if (item.Adjudication != null)
                    {
                        foreach (var addjud in item.Adjudication)
                        {
                            sb.Append($"{SingleAdjudication(addjud)}");
                        }
                    }
                    if (item.Detail != null && item.Detail.Any())
                    {
                        // The check looks at the whole builder, not just the current item. The
                        // first item gets no leading break when nothing has been written yet,
                        // while any later item gets an empty line before its Detail label.
                        if (sb.Length > 0)
                        {
                            sb.Append("<br/>");
                        }
                        // The bold label is written once per item that has details, not once per
                        // detail.
                        sb.Append($"<b>Detail</b>").Append("<br/>");
                        foreach (var detail in item.Detail)
                        {
                            if (detail.DetailSequence != null)
                            {
                                sb.Append($"<span class='label'>Detail Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(detail.DetailSequence)}").Append("<br/>");
                            }
                            if (detail.NoteNumber != null)
                            {
                                sb.Append($"<span class='label'>Note Number:</span> {FhirRenderingHelper.DataTypeObjectToString(detail.NoteNumber)}").Append("<br/>");
                            }
                            if (detail.Adjudication != null)
                            {
                                foreach (var detjud in detail.Adjudication)
                                {
                                    sb.Append($"{SingleAdjudication(detjud)}");
                                }
                            }
                            // Sub details get their own bold label once per detail. Unlike Detail,
                            // they have no extra leading break.
                            if (detail.SubDetail != null && detail.SubDetail.Any())
                            {
                                sb.Append($"<b>Sub Detail</b>").Append("<br/>");
                                foreach (var subdetail in detail.SubDetail)
                                {
                                    if (subdetail.SubDetailSequence != null)
                                    {
                                        sb.Append($"<span class='label'>Sub Detail Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetail.SubDetailSequence)}").Append("<br/>");
                                    }
                                    if (subdetail.NoteNumber != null)
                                    {
                                        sb.Append($"<span class='label'>Note Number:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetail.NoteNumber)}").Append("<br/>");
                                    }
                                    if (subdetail.Adjudication != null)
                                    {
                                        foreach (var subdetjud in subdetail.Adjudication)
                                        {
                                            sb.Append($"{SingleAdjudication(subdetjud)}");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // An item list where no item has any field set writes nothing, so it produces no
                // heading and an empty fragment.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Items</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Renders added items with the same three-level walk as Item. Here the sequences and note
        /// numbers are lists, and each level also shows product, modifiers, quantity and pricing.
        /// Detail and sub detail levels show no sequence rows.
        /// </summary>
        public static HtmlString AddItem(List<Hl7.Fhir.Model.ClaimResponse.AddedItemComponent> addItems)
        {
            var sb = new StringBuilder();
            if (addItems != null && addItems.Any())
            {
                foreach (var additem in addItems)
                {
                    // These sequence fields are lists. Any() keeps an empty list from producing a
                    // blank row, and the whole list goes to DataTypeObjectToString as one row
                    // rather than one row per number.
                    if (additem.ItemSequence != null && additem.ItemSequence.Any())
                    {
                        sb.Append($"<span class='label'>Item Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(additem.ItemSequence)}").Append("<br/>");
                    }
                    if (additem.DetailSequence != null && additem.DetailSequence.Any())
                    {
                        sb.Append($"<span class='label'>Detail Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(additem.DetailSequence)}").Append("<br/>");
                    }
                    if (additem.SubdetailSequence != null && additem.SubdetailSequence.Any())
                    {
                        sb.Append($"<span class='label'>Subdetail Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(additem.SubdetailSequence)}").Append("<br/>");
                    }
                    if (additem.Provider != null && additem.Provider.Any())
                    {
                        // As with Detail, this checks the entire builder. So the Providers label
                        // gets a leading blank line only if anything has been written so far,
                        // including rows from earlier added items.
                        if (sb.Length > 0)
                        {
                            sb.Append("<br/>");
                        }
                        sb.Append($"<b>Providers</b>").Append("<br/>");
                        foreach (var provider in additem.Provider)
                        {
                            // Null provider entries are skipped. Each remaining one is rendered by
                            // ResourceAsString with no label and no "<br/>" added here.
                            if (provider != null)
                            {
                                sb.Append($"{FhirRenderingHelper.ResourceAsString(provider)}");
                            }
                        }
                    }
                    if (additem.ProductOrService != null)
                    {
                        sb.Append($"<span class='label'>Product Or Service:</span> {FhirRenderingHelper.DataTypeObjectToString(additem.ProductOrService)}").Append("<br/>");
                    }
                    // Modifiers get one labelled row per element, unlike the sequence lists above,
                    // which are shown as a single combined row. ProgramCode and SubSite follow the
                    // same per-element pattern.
                    if (additem.Modifier != null)
                    {
                        foreach (var modifier in additem.Modifier)
                        {
                            sb.Append($"<span class='label'>Modifier:</span> {FhirRenderingHelper.DataTypeObjectToString(modifier)}").Append("<br/>");
                        }
                    }
                    if (additem.ProgramCode != null)
                    {
                        foreach (var programCode in additem.ProgramCode)
                        {
                            sb.Append($"<span class='label'>Program Code:</span> {FhirRenderingHelper.DataTypeObjectToString(programCode)}").Append("<br/>");
                        }
                    }
                    // Serviced and Location go through the same DataTypeObjectToString call
                    // whatever type they currently hold, so no type check is made here.
                    if (additem.Serviced != null)
                    {
                        sb.Append($"<span class='label'>Serviced:</span> {FhirRenderingHelper.DataTypeObjectToString(additem.Serviced)}").Append("<br/>");
                    }
                    if (additem.Location != null)
                    {
                        sb.Append($"<span class='label'>Location:</span> {FhirRenderingHelper.DataTypeObjectToString(additem.Location)}").Append("<br/>");
                    }
                    if (additem.Quantity != null)
                    {
                        sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(additem.Quantity)}").Append("<br/>");
                    }
                    if (additem.UnitPrice != null)
                    {
                        sb.Append($"<span class='label'>Unit Price:</span> {FhirRenderingHelper.DataTypeObjectToString(additem.UnitPrice)}").Append("<br/>");
                    }
                    if (additem.Factor != null)
                    {
                        sb.Append($"<span class='label'>Factor:</span> {FhirRenderingHelper.DataTypeObjectToString(additem.Factor)}").Append("<br/>");
                    }
                    if (additem.Net != null)
                    {
                        sb.Append($"<span class='label'>Net:</span> {FhirRenderingHelper.DataTypeObjectToString(additem.Net)}").Append("<br/>");
                    }
                    if (additem.BodySite != null)
                    {
                        sb.Append($"<span class='label'>Body Site:</span> {FhirRenderingHelper.DataTypeObjectToString(additem.BodySite)}").Append("<br/>");
                    }
                    if (additem.SubSite != null)
                    {
                        foreach (var subsite in additem.SubSite)
                        {
                            sb.Append($"<span class='label'>Sub Site:</span> {FhirRenderingHelper.DataTypeObjectToString(subsite)}").Append("<br/>");
                        }
                    }
                    // NoteNumber is a list here, so, like the sequences, it needs the Any() test
                    // and is shown in one row.
                    if (additem.NoteNumber != null && additem.NoteNumber.Any())
                    {
                        sb.Append($"<span class='label'>Note Number:</span> {FhirRenderingHelper.DataTypeObjectToString(additem.NoteNumber)}").Append("<br/>");
                    }
                    if (additem.Adjudication != null)
                    {
                        foreach (var addjud in additem.Adjudication)
                        {
                            sb.Append($"{SingleAdjudication(addjud)}");
                        }
                    }
                    // The Detail block uses the same whole-builder check as the Providers label,
                    // so it gets a leading break whenever anything precedes it.
                    if (additem.Detail != null && additem.Detail.Any())
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append("<br/>");
                        }
                        sb.Append($"<b>Detail</b>").Append("<br/>");
                        foreach (var detail in additem.Detail)
                        {
                            // Added details carry no sequence references, so the first row, if
                            // any, is the product or service.
                            if (detail.ProductOrService != null)
                            {
                                sb.Append($"<span class='label'>Product Or Service:</span> {FhirRenderingHelper.DataTypeObjectToString(detail.ProductOrService)}").Append("<br/>");
                            }
                            if (detail.Modifier != null)
                            {
                                foreach (var modifier in detail.Modifier)
                                {
                                    sb.Append($"<span class='label'>Modifier:</span> {FhirRenderingHelper.DataTypeObjectToString(modifier)}").Append("<br/>");
                                }
                            }
                            if (detail.Quantity != null)
                            {
                                sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(detail.Quantity)}").Append("<br/>");
                            }
                            if (detail.UnitPrice != null)
                            {
                                sb.Append($"<span class='label'>Unit Price:</span> {FhirRenderingHelper.DataTypeObjectToString(detail.UnitPrice)}").Append("<br/>");
                            }
                            if (detail.Factor != null)
                            {
                                sb.Append($"<span class='label'>Factor:</span> {FhirRenderingHelper.DataTypeObjectToString(detail.Factor)}").Append("<br/>");
                            }
                            if (detail.Net != null)
                            {
                                sb.Append($"<span class='label'>Net:</span> {FhirRenderingHelper.DataTypeObjectToString(detail.Net)}").Append("<br/>");
                            }
                            if (detail.NoteNumber != null && detail.NoteNumber.Any())
                            {
                                sb.Append($"<span class='label'>Note Number:</span> {FhirRenderingHelper.DataTypeObjectToString(detail.NoteNumber)}").Append("<br/>");
                            }
                            if (detail.Adjudication != null)
                            {
                                foreach (var detjud in detail.Adjudication)
                                {
                                    sb.Append($"{SingleAdjudication(detjud)}");
                                }
                            }
                            // Sub details repeat the detail rows one level down, under a single
                            // bold label per detail.
                            if (detail.SubDetail != null && detail.SubDetail.Any())
                            {
                                sb.Append($"<b>Sub Detail</b>").Append("<br/>");
                                foreach (var subdetail in detail.SubDetail)
                                {
                                    if (subdetail.ProductOrService != null)
                                    {
                                        sb.Append($"<span class='label'>Product Or Service:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetail.ProductOrService)}").Append("<br/>");
                                    }
                                    if (subdetail.Modifier != null)
                                    {
                                        foreach (var modifier in subdetail.Modifier)
                                        {
                                            sb.Append($"<span class='label'>Modifier:</span> {FhirRenderingHelper.DataTypeObjectToString(modifier)}").Append("<br/>");
                                        }
                                    }
                                    if (subdetail.Quantity != null)
                                    {
                                        sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetail.Quantity)}").Append("<br/>");
                                    }
                                    if (subdetail.UnitPrice != null)
                                    {
                                        sb.Append($"<span class='label'>Unit Price:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetail.UnitPrice)}").Append("<br/>");
                                    }
                                    if (subdetail.Factor != null)
                                    {
                                        sb.Append($"<span class='label'>Factor:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetail.Factor)}").Append("<br/>");
                                    }
                                    if (subdetail.Net != null)
                                    {
                                        sb.Append($"<span class='label'>Net:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetail.Net)}").Append("<br/>");
                                    }
                                    if (subdetail.NoteNumber != null && subdetail.NoteNumber.Any())
                                    {
                                        sb.Append($"<span class='label'>Note Number:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetail.NoteNumber)}").Append("<br/>");
                                    }
                                    if (subdetail.Adjudication != null)
                                    {
                                        foreach (var subdetjud in subdetail.Adjudication)
                                        {
                                            sb.Append($"{SingleAdjudication(subdetjud)}");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Once the outer loop ends, the heading is placed in front only when at least one
                // row was produced.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Add Items</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Each total entry contributes a Category row and an Amount row. Entries are not separated
        /// beyond the rows' own breaks, so they read as consecutive pairs.
        /// </summary>
        public static HtmlString Total(List<Hl7.Fhir.Model.ClaimResponse.TotalComponent> total)
        {
            var sb = new StringBuilder();
            if (total != null && total.Any())
            {
                foreach (var t in total)
                {
                    if (t.Category != null)
                    {
                        sb.Append($"<span class='label'>Category:</span> {FhirRenderingHelper.DataTypeObjectToString(t.Category)}").Append("<br/>");
                    }
                    if (t.Amount != null)
                    {
                        sb.Append($"<span class='label'>Amount:</span> {FhirRenderingHelper.DataTypeObjectToString(t.Amount)}").Append("<br/>");
                    }
                }
                // A list of totals with neither field set leaves the builder empty, so no Total
                // heading is shown.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Total</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Payment is a single component rather than a list, so there is no loop, only the null
        /// check.
        /// </summary>
        public static HtmlString Payment(Hl7.Fhir.Model.ClaimResponse.PaymentComponent payment)
        {
            var sb = new StringBuilder();
            if (payment != null)
            {
                if (payment.Type != null)
                {
                    sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(payment.Type)}").Append("<br/>");
                }
                if (payment.Adjustment != null)
                {
                    sb.Append($"<span class='label'>Adjustment:</span> {FhirRenderingHelper.DataTypeObjectToString(payment.Adjustment)}").Append("<br/>");
                }
                if (payment.AdjustmentReason != null)
                {
                    sb.Append($"<span class='label'>Adjustment Reason:</span> {FhirRenderingHelper.DataTypeObjectToString(payment.AdjustmentReason)}").Append("<br/>");
                }
                if (payment.Date != null)
                {
                    sb.Append($"<span class='label'>Date:</span> {FhirRenderingHelper.DataTypeObjectToString(payment.Date)}").Append("<br/>");
                }
                if (payment.Amount != null)
                {
                    sb.Append($"<span class='label'>Amount:</span> {FhirRenderingHelper.DataTypeObjectToString(payment.Amount)}").Append("<br/>");
                }
                if (payment.Identifier != null)
                {
                    sb.Append($"<span class='label'>Identifier:</span> {FhirRenderingHelper.DataTypeObjectToString(payment.Identifier)}").Append("<br/>");
                }
                // For example, a payment with every field null writes nothing. It gets no heading,
                // though TidyUpNewLines still runs on the empty builder.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Payment</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Each note writes up to four rows: number, type, text and language. A note with none of
        /// them set adds nothing.
        /// </summary>
        public static HtmlString ProcessNote(List<Hl7.Fhir.Model.ClaimResponse.NoteComponent> processNote)
        {
            var sb = new StringBuilder();
            if (processNote != null && processNote.Any())
            {
                foreach (var p in processNote)
                {
                    if (p.Number != null)
                    {
                        sb.Append($"<span class='label'>Number:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Number)}").Append("<br/>");
                    }
                    if (p.Type != null)
                    {
                        sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Type)}").Append("<br/>");
                    }
                    if (p.Text != null)
                    {
                        sb.Append($"<span class='label'>Text:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Text)}").Append("<br/>");
                    }
                    if (p.Language != null)
                    {
                        sb.Append($"<span class='label'>Language:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Language)}").Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Process Note</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Writes labelled rows for sequence, focal flag and business arrangement. The Coverage and
        /// ClaimResponse references are rendered by ResourceAsString with no label of their own.
        /// </summary>
        public static HtmlString Insurance(List<Hl7.Fhir.Model.ClaimResponse.InsuranceComponent> insurance)
        {
            var sb = new StringBuilder();
            if (insurance != null && insurance.Any())
            {
                foreach (var ins in insurance)
                {
                    if (ins.Sequence != null)
                    {
                        sb.Append($"<span class='label'>Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(ins.Sequence)}").Append("<br/>");
                    }
                    if (ins.Focal != null)
                    {
                        sb.Append($"<span class='label'>Focal:</span> {FhirRenderingHelper.DataTypeObjectToString(ins.Focal)}").Append("<br/>");
                    }
                    if (ins.BusinessArrangement != null)
                    {
                        sb.Append($"<span class='label'>Business Arrangement:</span> {FhirRenderingHelper.DataTypeObjectToString(ins.BusinessArrangement)}").Append("<br/>");
                    }
                    if (ins.Coverage != null)
                    {
                        sb.Append($"{FhirRenderingHelper.ResourceAsString(ins.Coverage)}");
                    }
                    if (ins.ClaimResponse != null)
                    {
                        sb.Append($"{FhirRenderingHelper.ResourceAsString(ins.ClaimResponse)}");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Insurance</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Each error entry writes up to four rows: which item, detail and sub detail it refers to,
        /// then its code.
        /// </summary>
        public static HtmlString Error(List<Hl7.Fhir.Model.ClaimResponse.ErrorComponent> error)
        {
            var sb = new StringBuilder();
            if (error != null && error.Any())
            {
                foreach (var e in error)
                {
                    if (e.ItemSequence != null)
                    {
                        sb.Append($"<span class='label'>Item Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(e.ItemSequence)}").Append("<br/>");
                    }
                    if (e.DetailSequence != null)
                    {
                        sb.Append($"<span class='label'>Detail Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(e.DetailSequence)}").Append("<br/>");
                    }
                    if (e.SubDetailSequence != null)
                    {
                        sb.Append($"<span class='label'>Sub Detail Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(e.SubDetailSequence)}").Append("<br/>");
                    }
                    if (e.Code != null)
                    {
                        sb.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(e.Code)}").Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Error</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
    }
}
