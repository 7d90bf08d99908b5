/*
 * Renders the subunits of a FHIR SubstanceProtein as one HTML fragment. SubUnit walks the list
 * and, for each non-null subunit, writes a labelled line for every present field using
 * FhirRenderingHelper.DataTypeObjectToString, then adds that subunit's extensions. It then puts a
 * single Sub Unit heading in front of the whole list and passes the result to
 * FhirRenderingHelper.TidyUpNewLines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using static Hl7.Fhir.Model.SubstanceProtein;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Static class to render SubstanceProtein resources and types.
    /// </summary>
    public static class FhirSubstanceProteinRenderingHelper
    {
        #region Public Methods.

        /// <summary>
        /// Given a list of FHIR SubUnit Component types, it is rendered to HTML.
        /// </summary>
        /// <param name="items">The list of FHIR SubUnit Component types.</param>
        /// <returns>HTML rendered FHIR SubUnit Component types.</returns>
        public static HtmlString SubUnit(List<SubunitComponent> items)
        {
            StringBuilder htmlString = new StringBuilder();

            // A null or empty list yields an empty HtmlString with no heading.
            if (items != null && items.Any())
            {
                foreach (SubunitComponent item in items)
                {
                    // Null entries are skipped and produce no output, so they leave no gap in the
                    // rendering.
                    if (item != null)
                    {
                        // Subunit
                        if (item.Subunit != null)
                        {
                            htmlString.Append($"<span class='label'>Subunit:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Subunit)}").Append("<br/>");
                        }

                        // Sequence
                        if (item.Sequence != null)
                        {
                            htmlString.Append($"<span class='label'>Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Sequence)}").Append("<br/>");
                        }

                        // Length
                        if (item.Length != null)
                        {
                            htmlString.Append($"<span class='label'>Length:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Length)}").Append("<br/>");
                        }

                        // Sequence Attachment
                        if (item.SequenceAttachment != null)
                        {
                            htmlString.Append($"<span class='label'>Sequence Attachment:</span> {FhirRenderingHelper.DataTypeObjectToString(item.SequenceAttachment)}").Append("<br/>");
                        }

                        // N Terminal Modification Id
                        if (item.NTerminalModificationId != null)
                        {
                            htmlString.Append($"<span class='label'>N Terminal Modification Id:</span> {FhirRenderingHelper.DataTypeObjectToString(item.NTerminalModificationId)}").Append("<br/>");
                        }

                        // N Terminal Modification
                        if (item.NTerminalModification != null)
                        {
                            htmlString.Append($"<span class='label'>N Terminal Modification:</span> {FhirRenderingHelper.DataTypeObjectToString(item.NTerminalModification)}").Append("<br/>");
                        }

                        // C Terminal Modification Id
                        if (item.CTerminalModificationId != null)
                        {
                            htmlString.Append($"<span class='label'>C TerminalModification Id:</span> {FhirRenderingHelper.DataTypeObjectToString(item.CTerminalModificationId)}").Append("<br/>");
                        }

                        // C Terminal Modification
                        if (item.CTerminalModification != null)
                        {
                            htmlString.Append($"<span class='label'>C Terminal Modification:</span> {FhirRenderingHelper.DataTypeObjectToString(item.CTerminalModification)}").Append("<br/>");
                        }

                        // Subunits get no heading of their own, so the line break after the
                        // extensions is what separates one subunit from the next. Two subunits
                        // that each have a sequence show as two Sequence lines divided by this
                        // break.
                        htmlString.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // Once any non-null subunit has been written, the builder holds at least that
                // break, so the heading always appears. A list of only null entries stays empty
                // and gets no heading.
                if (htmlString.Length > 0)
                {
                    // The heading is inserted at position 0, so it covers all subunits together
                    // rather than each one.
                    htmlString.Insert(0, "<h3>Sub Unit</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(htmlString);
            }

            return new HtmlString(htmlString.ToString());
        }
        #endregion
    }
}
