/*
 * Turns FHIR data types, and the reference and document records built from them, into HTML
 * fragments for grid cells. Most list renderers share one shape: a div with class
 * grid-cell-multiline-list, entries joined by <br/>, output capped at AppConstants.MaxLinesPerCell
 * lines, and a trailing "..." when the list is longer. Text is HTML-encoded where each value is
 * produced. ListToCellString and the markup branch of DataTypeObjectToString therefore pass their
 * input through unchanged, so callers must give them text that is already encoded. All methods are
 * static and hold no state, so they can be called in any order.
 */
using Hl7.Fhir.Model;
using SolneNix.Common.Constants;
using SolneNix.Fhir.Data.Dto.Common;
using SolneNix.Fhir.Dto;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using Range = Hl7.Fhir.Model.Range;

namespace SolneNix.Fhir.Data.Helpers
{
    public static class ToStringHelper
    {
        /// <summary>
        /// Converts each value with DataTypeObjectToString, which already HTML-encodes it, and
        /// drops empty results before joining. For example, a string value, a null value and an
        /// integer value give two lines in the cell.
        /// </summary>
        public static string ListOfValuestoCellString(List<DataType> lst)
        {
            List<string> valuesLst = new List<string>();
            foreach (var dataItem in lst)
            {
                var val = DataTypeObjectToString(dataItem);
                if (!string.IsNullOrEmpty(val))
                {
                    valuesLst.Add(val);
                }
            }
            return ListToCellString(valuesLst);
        }

        public static string FhirDateTimeToString(FhirDateTime fhirDate)
        {
            // Returns an empty string for a null input.
            string dateString = string.Empty;
            if (fhirDate != null)
            {
                // Reads the value at a zero offset, so the midnight test and the output both use
                // UTC clock time rather than the value's own offset.
                var dateTimeOffset = fhirDate.ToDateTimeOffset(System.TimeSpan.Zero);
                // Only hours and minutes are tested, so 00:00:45 still counts as midnight and
                // shows just the date. Both formats follow the current culture.
                if (dateTimeOffset.TimeOfDay.Hours == 0 && dateTimeOffset.TimeOfDay.Minutes == 0)
                {
                    dateString = dateTimeOffset.Date.ToShortDateString();
                }
                else
                {
                    dateString = dateTimeOffset.DateTime.ToString();
                }
            }
            return dateString;
        }

        /// <summary>
        /// Unlike ListOfValuestoCellString, this keeps empty converted values. It returns an empty
        /// string for a null or empty list, with no wrapper div.
        /// </summary>
        public static string DataTypeListToString(List<DataType> lst)
        {
            StringBuilder valuesBuilder = new StringBuilder();
            if (lst != null && lst.Any())
            {
                valuesBuilder.Append("<div class='grid-cell-multiline-list'>");
                // The cap counts list positions. With a limit of 3 and 5 entries, positions 0 to 2
                // are written and "<br/>..." is appended after them.
                for (int i = 0; i < lst.Count && i < AppConstants.MaxLinesPerCell; i++)
                {
                    if (lst[i] != null)
                    {
                        if (i > 0)
                        {
                            valuesBuilder.Append("<br/>");
                        }
                        valuesBuilder.Append(DataTypeObjectToString(lst[i]));
                    }
                }
                if (lst.Count > AppConstants.MaxLinesPerCell)
                {
                    valuesBuilder.Append("<br/>...");
                }
                valuesBuilder.Append("</div>");
            }
            return valuesBuilder.ToString();
        }

        /// <summary>
        /// Extension on any object that picks a formatting branch by runtime type, testing types in
        /// the order written. The result is HTML-encoded unless it came from
        /// CodingListToCellString, which builds its own encoded markup.
        /// </summary>
        public static string DataTypeObjectToString(this object obj)
        {
            string dateString = string.Empty;
            // Set only in the coding branch, so the final encoding step does not encode markup
            // that is already HTML.
            bool isMarkup = false;
            try
            {
                if (obj != null)
                {
                    if (obj is Quantity)
                    {
                        var quantity = (Quantity)obj;
                        // Renders as the number, a space, then the unit, e.g. 5 and "mg" give "5
                        // mg".
                        dateString = quantity.Value.ToString() + " " + quantity.Unit;
                    }
                    else if (obj is Money)
                    {
                        var money = (Money)obj;
                        dateString = $"{money.Currency?.ToString()} {money.Value.ToString()}";
                    }
                    else if (obj is Age)
                    {
                        var age = (Age)obj;
                        dateString = age.Value.ToString();
                    }
                    else if (obj is CodeableConcept)
                    {
                        var concept = (CodeableConcept)obj;
                        // Free text on the concept takes priority over its codings.
                        if (!string.IsNullOrEmpty(concept.Text))
                        {
                            dateString = concept.Text;
                        }
                        else
                        {
                            dateString = CodingListToCellString(concept.Coding);
                            // The coding list comes back as a finished HTML div whose values are
                            // already encoded.
                            isMarkup = true;
                        }
                    }
                    else if (obj is FhirString)
                    {
                        dateString = obj.ToString();
                    }
                    else if (obj is Integer)
                    {
                        var number = (Integer)obj;
                        dateString = number.Value?.ToString();
                    }
                    else if (obj is FhirBoolean)
                    {
                        var number = (FhirBoolean)obj;
                        dateString = number.Value?.ToString();
                    }
                    else if (obj is Range)
                    {
                        var range = (Range)obj;
                        // Uses the ToString of each bound with an en dash between them, not the
                        // midpoint or any computed value.
                        dateString = $"{range.Low}–{range.High}";
                    }
                    else if (obj is Ratio)
                    {
                        var ratio = (Ratio)obj;
                        dateString = $"{ratio.Numerator}:{ratio.Denominator}";
                    }
                    else if (obj is SampledData)
                    {
                        var data = (SampledData)obj;
                        dateString = data.Data;
                    }
                    else if (obj is FhirDateTime)
                    {
                        var fhirDate = (FhirDateTime)obj;
                        // Same rule as FhirDateTimeToString: read in UTC, and show only the date
                        // when hours and minutes are both zero.
                        var dateTimeOffset = fhirDate.ToDateTimeOffset(System.TimeSpan.Zero);
                        if (dateTimeOffset.TimeOfDay.Hours == 0 && dateTimeOffset.TimeOfDay.Minutes == 0)
                        {
                            dateString = dateTimeOffset.Date.ToShortDateString();
                        }
                        else
                        {
                            dateString = dateTimeOffset.DateTime.ToString();
                        }
                    }
                    else if (obj is Period)
                    {
                        var period = (Period)obj;
                        // Each bound goes through FhirDateTimeToString, so a missing start or end
                        // becomes empty. For example, an open-ended period shows as "start–".
                        var start = FhirDateTimeToString(period.StartElement);
                        var end = FhirDateTimeToString(period.EndElement);
                        dateString = $"{start}–{end}";
                    }
                    else if (obj is Instant)
                    {
                        var end = (Instant)obj;
                        if (end.Value.HasValue && end.Value.HasValue)
                        {
                            // Uses the stored offset as is. Unlike the FhirDateTime branches,
                            // there is no conversion to UTC before the midnight test.
                            var dateTimeOffset = end.Value.Value;
                            if (dateTimeOffset.TimeOfDay.Hours == 0 && dateTimeOffset.TimeOfDay.Minutes == 0)
                            {
                                dateString = dateTimeOffset.Date.ToShortDateString();
                            }
                            else
                            {
                                dateString = dateTimeOffset.DateTime.ToString();
                            }
                        }
                    }
                    else if (obj is System.DateTimeOffset)
                    {
                        var dateTimeOffset = (System.DateTimeOffset)obj;
                        if (dateTimeOffset.TimeOfDay.Hours == 0 && dateTimeOffset.TimeOfDay.Minutes == 0)
                        {
                            dateString = dateTimeOffset.Date.ToShortDateString();
                        }
                        else
                        {
                            dateString = dateTimeOffset.DateTime.ToString();
                        }
                    }
                    else
                    {
                        // Any other type falls back to its own ToString.
                        dateString = obj.ToString();
                    }
                }
            }
            catch { }
            return isMarkup ? dateString : WebUtility.HtmlEncode(dateString);
        }

        /// <summary>
        /// True only for an absolute URI with an http or https scheme. Relative paths and other
        /// schemes such as mailto give false.
        /// </summary>
        private static bool IsWebLink(string url)
        {
            return System.Uri.TryCreate(url, System.UriKind.Absolute, out var uri)
                && (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Skips null or empty values and writes the delimiter only between values. For example,
        /// appending "a", "", then "b" with "," gives "a,b".
        /// </summary>
        private static void AddValue(StringBuilder sb, string value, string delimiter = ",")
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (sb.Length > 0)
                {
                    sb.Append(delimiter);
                }

                sb.Append(value);
            }
        }

        /// <summary>
        /// Renders only the first address in the list. When that address has Text, the structured
        /// parts are ignored. Otherwise each line is followed by city, district, state, postal code
        /// and country, each HTML-encoded and joined by the separator, which defaults to ", ". For
        /// example, line "1 Main St" and city "Town" give "1 Main St, Town".
        /// </summary>
        public static string AddressToString(this List<Address> fhirAddress, string seperator = null)
        {
            string delimiter = seperator == null ? ", " : seperator;

            StringBuilder addressBuilder = new StringBuilder();
            if (fhirAddress != null && fhirAddress.Any())
            {
                var address = fhirAddress.FirstOrDefault();
                if (address != null)
                {
                    if (!string.IsNullOrEmpty(address.Text))
                    {
                        AddValue(addressBuilder, WebUtility.HtmlEncode(address.Text), delimiter);
                    }
                    else
                    {
                        if (address.Line != null)
                        {
                            foreach (var line in address.Line)
                            {
                                AddValue(addressBuilder, WebUtility.HtmlEncode(line), delimiter);
                            }
                        }
                        if (!string.IsNullOrEmpty(address.City))
                        {
                            AddValue(addressBuilder, WebUtility.HtmlEncode(address.City), delimiter);
                        }
                        if (!string.IsNullOrEmpty(address.District))
                        {
                            AddValue(addressBuilder, WebUtility.HtmlEncode(address.District), delimiter);
                        }
                        if (!string.IsNullOrEmpty(address.State))
                        {
                            AddValue(addressBuilder, WebUtility.HtmlEncode(address.State), delimiter);
                        }
                        if (!string.IsNullOrEmpty(address.PostalCode))
                        {
                            AddValue(addressBuilder, WebUtility.HtmlEncode(address.PostalCode), delimiter);
                        }
                        if (!string.IsNullOrEmpty(address.Country))
                        {
                            AddValue(addressBuilder, WebUtility.HtmlEncode(address.Country), delimiter);
                        }
                    }
                }
            }
            // Trims surrounding whitespace, then any trailing commas. A null or empty list gives
            // an empty string.
            return addressBuilder.ToString().Trim().TrimEnd(',');
        }

        /// <summary>
        /// Each name is HTML-encoded here because HumanNameToString returns raw text and
        /// ListToCellString does not encode. A null or empty list still gives an empty wrapper div.
        /// </summary>
        public static string HumanNamesToCellString(this List<HumanName> names)
        {
            List<string> namesLst = new List<string>();
            if (names != null)
            {
                foreach (var name in names)
                {
                    var val = HumanNameToString(name);
                    if (!string.IsNullOrEmpty(val))
                    {
                        namesLst.Add(WebUtility.HtmlEncode(val));
                    }
                }
            }
            return ListToCellString(namesLst);
        }

        /// <summary>
        /// Writes the given names in order, then the family name, separated by single spaces. For
        /// example, given "Ann" and "Marie" with family "Lee" give "Ann Marie Lee". The result is
        /// not HTML-encoded.
        /// </summary>
        public static string HumanNameToString(HumanName name)
        {
            StringBuilder nameBuilder = new StringBuilder();
            if (name != null)
            {
                foreach (var g in name.Given)
                {
                    AddValue(nameBuilder, g, " ");
                }
                AddValue(nameBuilder, name.Family, " ");
            }
            return nameBuilder.ToString();
        }

        /// <summary>
        /// The encoded text is used both as the href and as the visible label, and the link opens
        /// in a new tab. Non-web strings come back as encoded plain text. Null or empty input is
        /// returned unchanged.
        /// </summary>
        public static string MakeClickableLink(this string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                var text = WebUtility.HtmlEncode(url);
                if (IsWebLink(url))
                {
                    return string.Format("<a href='{0}' target='_blank'>{1}</a>", text, text);
                }
                return text;
            }
            return url;
        }

        /// <summary>
        /// Each entry renders as "system: value", both encoded. No line cap applies here, so every
        /// contact is written.
        /// </summary>
        public static string ContactListToCellString(this List<ContactPoint> contacts)
        {
            StringBuilder valuesBuilder = new StringBuilder();
            if (contacts != null && contacts.Any())
            {
                valuesBuilder.Append("<div class='grid-cell-multiline-list'>");
                for (int i = 0; i < contacts.Count; i++)
                {
                    if (contacts[i] != null)
                    {
                        if (i > 0)
                        {
                            valuesBuilder.Append("<br/>");
                        }
                        valuesBuilder.Append(string.Format("{0}: {1}", WebUtility.HtmlEncode(contacts[i].System?.ToString()), WebUtility.HtmlEncode(contacts[i].Value)));
                    }
                }
                valuesBuilder.Append("</div>");
            }
            return valuesBuilder.ToString();
        }

        /// <summary>
        /// Only each identifier's Value is shown, encoded. The line cap and the "..." marker work
        /// as in DataTypeListToString.
        /// </summary>
        public static string IdentifierToString(this List<Identifier> identifiers)
        {
            StringBuilder identifierBuilder = new StringBuilder();
            if (identifiers != null && identifiers.Any())
            {
                identifierBuilder.Append("<div class='grid-cell-multiline-list'>");
                for (int i = 0; i < identifiers.Count && i < AppConstants.MaxLinesPerCell; i++)
                {
                    if (identifiers[i] != null)
                    {
                        if (i > 0)
                        {
                            identifierBuilder.Append("<br/>");
                        }
                        identifierBuilder.Append(WebUtility.HtmlEncode(identifiers[i].Value));
                    }
                }
                if (identifiers.Count > AppConstants.MaxLinesPerCell)
                {
                    identifierBuilder.Append("<br/>...");
                }
                identifierBuilder.Append("</div>");
            }
            return identifierBuilder.ToString();
        }

        /// <summary>
        /// Appends entries verbatim, with no HTML encoding, so every entry must already be safe
        /// markup. Null entries are skipped. A non-null empty list gives an empty wrapper div,
        /// while a null list gives an empty string.
        /// </summary>
        public static string ListToCellString(this List<string> lst)
        {
            StringBuilder valuesBuilder = new StringBuilder();
            if (lst != null)
            {
                valuesBuilder.Append("<div class='grid-cell-multiline-list'>");
                for (int i = 0; i < lst.Count && i < AppConstants.MaxLinesPerCell; i++)
                {
                    if (lst[i] != null)
                    {
                        if (i > 0)
                        {
                            valuesBuilder.Append("<br/>");
                        }
                        valuesBuilder.Append(lst[i]);
                    }
                }
                if (lst.Count > AppConstants.MaxLinesPerCell)
                {
                    valuesBuilder.Append("<br/>...");
                }
                valuesBuilder.Append("</div>");
            }
            return valuesBuilder.ToString();
        }

        /// <summary>
        /// Wraps one coding in a list so it renders through the same path as several.
        /// </summary>
        public static string CodingToCellString(Coding coding)
        {
            if (coding != null)
            {
                return CodingListToCellString(new List<Coding>() { coding });
            }
            return string.Empty;
        }

        /// <summary>
        /// Each coding shows its Display, or its Code when Display is empty. Codings with neither
        /// are skipped.
        /// </summary>
        public static string CodingListToCellString(this List<Coding> lst)
        {
            StringBuilder valuesBuilder = new StringBuilder();
            if (lst != null)
            {
                valuesBuilder.Append("<div class='grid-cell-multiline-list'>");
                // Tracks whether any value has been written yet, so <br/> appears only between
                // rendered values. Skipped or null codings then leave no stray separators.
                bool isDelimiterRendered = false;
                for (int i = 0; i < lst.Count && i < AppConstants.MaxLinesPerCell; i++)
                {
                    if (lst[i] != null)
                    {                        
                        var display = !string.IsNullOrEmpty(lst[i].Display) ? lst[i].Display : lst[i].Code;

                        if (!string.IsNullOrEmpty(display))
                        {
                            if (isDelimiterRendered)
                            {
                                valuesBuilder.Append("<br/>");
                            }
                            valuesBuilder.Append(WebUtility.HtmlEncode(display));
                            isDelimiterRendered = true;
                        }
                    }                    
                }
                // This test uses the raw list count. A list over the cap gets "..." even when some
                // of its entries were skipped.
                if (lst.Count > AppConstants.MaxLinesPerCell)
                {
                    valuesBuilder.Append("<br/>...");
                }
                valuesBuilder.Append("</div>");
            }
            return valuesBuilder.ToString();
        }

        /// <summary>
        /// Sends one concept through the list renderer, so it shows its text, or else its first
        /// coding.
        /// </summary>
        public static string CodeableConceptToCellString(this CodeableConcept concept)
        {
            if (concept != null)
            {
                return CodeableConceptsListToCellString(new List<CodeableConcept>() { concept });
            }
            return string.Empty;
        }

        /// <summary>
        /// Reduces each concept to one Coding. The concept's Text becomes the display of a new
        /// coding with empty system and code. Without Text, the concept's first coding is used.
        /// Concepts with neither are dropped, and a null list gives an empty string.
        /// </summary>
        public static string CodeableConceptsListToCellString(this List<CodeableConcept> lst)
        {
            if (lst != null)
            {
                List<Coding> codes = new List<Coding>();
                foreach (var item in lst)
                {
                    if (item != null && !string.IsNullOrEmpty(item.Text))
                    {
                        codes.Add(new Coding(string.Empty, string.Empty, item.Text));
                    }
                    else if (item != null && item.EnumerateElements().Any() && item.Coding.Any())
                    {
                        codes.Add(item.Coding.First());
                    }
                }
                return CodingListToCellString(codes);
            }
            return string.Empty;
        }

        /// <summary>
        /// Entries are joined by &lt;br/&gt; without a wrapper div. The separator depends on
        /// whether anything has been written yet, so an entry that renders empty adds no leading
        /// break.
        /// </summary>
        public static string ResourcesToCellString(this List<ReferenceDetailsDto> lst)
        {
            StringBuilder valuesBuilder = new StringBuilder();
            if (lst != null && lst.Any())
            {
                for (int i = 0; i < lst.Count() && i < AppConstants.MaxLinesPerCell; i++)
                {
                    ReferenceDetailsDto res = lst[i];
                    if (valuesBuilder.Length > 0)
                    {
                        valuesBuilder.Append("<br/>");
                    }
                    valuesBuilder.Append(ResourceToCellString(res));
                }
                if (lst.Count() > AppConstants.MaxLinesPerCell)
                {
                    valuesBuilder.Append("<br/>...");
                }
            }
            return valuesBuilder.ToString();
        }

        /// <summary>
        /// Builds a link that calls the client-side openResourceTab with the resource type and id
        /// and returns false, so the empty href does not navigate.
        /// </summary>
        public static string ResourceToCellString(this ReferenceDetailsDto res)
        {
            StringBuilder resourceBuilder = new StringBuilder();
            if (res != null)
            {
                if (!string.IsNullOrEmpty(res.Type) && !string.IsNullOrEmpty(res.Guid))
                {
                    // Values are JavaScript-encoded for the quoted script string, then
                    // HTML-encoded for the attribute that contains it. The order of encoding
                    // matters because the browser HTML-decodes the attribute before the script
                    // runs.
                    resourceBuilder.Append(string.Format("<a href=\"\" onclick=\"openResourceTab('{0}', '{1}'); return false; \">",
                        WebUtility.HtmlEncode(JavaScriptEncoder.Default.Encode(res.Type)),
                        WebUtility.HtmlEncode(JavaScriptEncoder.Default.Encode(res.Guid))));
                    resourceBuilder.Append(WebUtility.HtmlEncode(res.Display));
                    resourceBuilder.Append("</a>");
                }
                else
                {
                    // Without both a type and an id, only the encoded display text is written.
                    resourceBuilder.Append(WebUtility.HtmlEncode(res.Display));
                }
            }
            return resourceBuilder.ToString();
        }

        /// <summary>
        /// Documents are written one after another with no separator. The list and each document
        /// must be non-null because they are enumerated and dereferenced without checks.
        /// </summary>
        public static string AttachementsListToCellString(List<DocumentDto> documents)
        {
            StringBuilder DocumentBuilder = new StringBuilder();
            foreach (var doc in documents)
            {
                
                var urlText = WebUtility.HtmlEncode(doc.Url);
                if (doc.IsExternal)
                {
                    // External documents become new-tab links only when their URL is http or
                    // https. Other external URLs are shown as encoded text.
                    if (IsWebLink(doc.Url))
                    {
                        DocumentBuilder.Append($"<a href=\"{urlText}\" target='_blank' \">");
                        DocumentBuilder.Append(urlText);
                        DocumentBuilder.Append("</a>");
                    }
                    else
                    {
                        DocumentBuilder.Append(urlText);
                    }
                }
                else
                {
                    // Internal documents link to a download route. The parent id and the URL are
                    // each escaped as query values, with a null URL sent as empty. The whole href
                    // is then HTML-encoded for the attribute.
                    var href = $"/Home/FileDownload/?id={System.Uri.EscapeDataString($"{doc.ParentId}")}&url={System.Uri.EscapeDataString(doc.Url ?? string.Empty)}";
                    DocumentBuilder.Append($"<a href=\"{WebUtility.HtmlEncode(href)}\">");
                    DocumentBuilder.Append(urlText);
                    DocumentBuilder.Append("</a>");
                }
            }
            return DocumentBuilder.ToString();
        }
    }
}
