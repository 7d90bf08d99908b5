/*
 * Turns lists of DeviceDefinition parts (UDI identifiers, names, specializations, capabilities,
 * properties and materials) into HTML fragments for display. Every method follows one pattern. It
 * skips a null or empty list and any null entries, writes a labelled line for each field that is
 * set plus the entry's extensions, puts an h3 heading in front once anything was written, and then
 * passes the builder to FhirRenderingHelper.TidyUpNewLines. Plain string fields are encoded here
 * with WebUtility.HtmlEncode, while the other values go to
 * FhirRenderingHelper.DataTypeObjectToString. The methods share no state and can be called in any
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.DeviceDefinition;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirDeviceDefinitionRenderingHelper
    {
        /// <summary>
        /// Returns an empty HtmlString when the list is null, is empty or holds only null entries;
        /// otherwise it returns one block per entry under a "Udi Device Identifier" heading.
        /// HtmlString marks the text as markup that is already built, so Razor writes it out
        /// without encoding it again.
        /// </summary>
        public static HtmlString UdiDeviceIdentifier(List<UdiDeviceIdentifierComponent> items)
        {
            var sb = new StringBuilder();

            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        if (item.DeviceIdentifier != null)
                        {
                            // DeviceIdentifier is encoded directly, so a value such as A<1 is
                            // shown as the text A&lt;1 and does not open a tag.
                            sb.Append($"<span class='label'>Device Identifier:</span> {WebUtility.HtmlEncode(item.DeviceIdentifier)}").Append("<br/>");
                        }

                        if (item.Issuer != null)
                        {
                            // Issuer and Jurisdiction are not encoded here; their display text is
                            // whatever the shared DataTypeObjectToString formatter returns.
                            sb.Append($"<span class='label'>Issuer:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Issuer)}").Append("<br/>");
                        }

                        if (item.Jurisdiction != null)
                        {
                            sb.Append($"<span class='label'>Jurisdiction:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Jurisdiction)}").Append("<br/>");
                        }

                        // This runs for every non-null entry, even one with no fields set, and the
                        // trailing break always makes the builder non-empty. So a list holding one
                        // entry with every field null still yields the heading followed by two
                        // breaks.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // This is false only when every entry was null, because each non-null entry adds
                // at least one break; in that case the method returns empty text with no heading.
                if (sb.Length > 0)
                {
                    // Inserting at index 0 puts the heading ahead of all entry blocks, and the
                    // appended break closes the section.
                    sb.Insert(0, "<h3>Udi Device Identifier</h3>").Append("<br/>");
                }

                // This runs after the heading is inserted, so it works on the finished fragment;
                // it is reached for any non-empty list, even one whose builder stayed empty.
                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Has the same shape as UdiDeviceIdentifier: Name is a plain string and is HTML-encoded
        /// here, while Type goes through DataTypeObjectToString.
        /// </summary>
        public static HtmlString DeviceName(List<DeviceNameComponent> items)
        {
            var sb = new StringBuilder();

            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        if (item.Name != null)
                        {
                            sb.Append($"<span class='label'>Name:</span> {WebUtility.HtmlEncode(item.Name)}").Append("<br/>");
                        }

                        if (item.Type != null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Device Name</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// SystemType and Version are both encoded with WebUtility.HtmlEncode, so the shared helper
        /// is used here only for extensions and tidying, not for field values.
        /// </summary>
        public static HtmlString Specialization(List<SpecializationComponent> items)
        {
            var sb = new StringBuilder();

            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        if (item.SystemType != null)
                        {
                            sb.Append($"<span class='label'>System Type:</span> {WebUtility.HtmlEncode(item.SystemType)}").Append("<br/>");
                        }

                        if (item.Version != null)
                        {
                            sb.Append($"<span class='label'>Version:</span> {WebUtility.HtmlEncode(item.Version)}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Specialization</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Each entry writes its Type once and then one "description:" line per entry in
        /// Description. An entry with three descriptions therefore yields three labelled lines, in
        /// list order.
        /// </summary>
        public static HtmlString Capability(List<CapabilityComponent> items)
        {
            var sb = new StringBuilder();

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

                        foreach (var description in item.Description)
                        {
                            sb.Append($"<span class='label'>description:</span> {FhirRenderingHelper.DataTypeObjectToString(description)}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Capability</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Writes Type, then every ValueQuantity entry, then every ValueCode entry, so quantities
        /// always come before codes within the same entry.
        /// </summary>
        public static HtmlString Property(List<PropertyComponent> items)
        {
            var sb = new StringBuilder();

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

                        foreach (var valueQuantity in item.ValueQuantity)
                        {
                            sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(valueQuantity)}").Append("<br/>");
                        }

                        foreach (var valueCode in item.ValueCode)
                        {
                            sb.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(valueCode)}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Property</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Substance, Alternate and AllergenicIndicator each get a line only when non-null, and
        /// each is passed unchanged to DataTypeObjectToString, which decides how its type is shown.
        /// </summary>
        public static HtmlString Material(List<MaterialComponent> items)
        {
            var sb = new StringBuilder();

            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        if (item.Substance != null)
                        {
                            sb.Append($"<span class='label'>Substance:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Substance)}").Append("<br/>");
                        }

                        if (item.Alternate != null)
                        {
                            sb.Append($"<span class='label'>Alternate:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Alternate)}").Append("<br/>");
                        }

                        if (item.AllergenicIndicator != null)
                        {
                            sb.Append($"<span class='label'>Allergenic Indicator:</span> {FhirRenderingHelper.DataTypeObjectToString(item.AllergenicIndicator)}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Material</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
