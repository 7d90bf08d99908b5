/*
 * Renders the repeating parts of a FHIR Device (versions, properties, specializations, names and
 * UDI carriers) as HTML fragments. Each method skips a null or empty list and null entries, writes
 * labelled lines for the fields that are set plus the entry's extensions, adds an h3 heading in
 * front when anything was written, and then calls FhirRenderingHelper.TidyUpNewLines. Coded and
 * identifier fields go to FhirRenderingHelper's CodingListToString and IdentifierAsString, which
 * receive the label text. Other values go through DataTypeObjectToString. The methods are
 * independent and keep no state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.Device;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirDeviceRenderingHelper
    {
        /// <summary>
        /// A list that is null, empty or holds only null entries gives an empty HtmlString.
        /// Otherwise each entry contributes its Type, Component and Value in that order, followed
        /// by its extensions.
        /// </summary>
        public static HtmlString Version(List<VersionComponent> version)
        {
            var sb = new StringBuilder();

            if (version != null && version.Any())
            {
                foreach (var item in version)
                {
                    if (item != null)
                    {
                        if (item.Type != null)
                        {
                            // The label is passed to the helper and its result is appended
                            // unchanged, with no break added here, unlike the Value line below.
                            sb.Append(FhirRenderingHelper.CodingListToString(item.Type, "Type"));
                        }

                        if (item.Component != null)
                        {
                            // Component is formatted by IdentifierAsString with its own label
                            // rather than through DataTypeObjectToString.
                            sb.Append(FhirRenderingHelper.IdentifierAsString(item.Component, "Component"));
                        }

                        if (item.Value != null)
                        {
                            sb.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Value)}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Version</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Within each entry the order is Type, then a bold "Value Quantity" sub-heading with one
        /// line per quantity, then a bold "Value Code" sub-heading with the codes. Each sub-heading
        /// is written only when its list has at least one element.
        /// </summary>
        public static HtmlString Property(List<PropertyComponent> property)
        {
            var sb = new StringBuilder();

            if (property != null && property.Any())
            {
                foreach (var item in property)
                {
                    if (item != null)
                    {
                        if (item.Type != null)
                        {
                            sb.Append(FhirRenderingHelper.CodingListToString(item.Type, "Type"));
                        }

                        if (item.ValueQuantity != null && item.ValueQuantity.Any())
                        {
                            // The builder is shared across entries, so this test is true whenever
                            // anything was written earlier, from this entry or a previous one.
                            // When nothing has been written yet, for example for the first entry
                            // when it has no Type, no leading break is added.
                            if (sb.Length > 0)
                            {
                                sb.Append("<br/>");
                            }

                            sb.Append("<b>Value Quantity</b>").Append("<br/>");

                            foreach (var quantity in item.ValueQuantity)
                            {
                                // Null quantities are skipped, but the sub-heading has already
                                // been written. A list of only nulls therefore produces a bare
                                // "Value Quantity" heading.
                                if (quantity != null)
                                {
                                    sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(quantity)}").Append("<br/>");
                                }
                            }
                        }

                        if (item.ValueCode != null && item.ValueCode.Any())
                        {
                            if (sb.Length > 0)
                            {
                                sb.Append("<br/>");
                            }

                            sb.Append("<b>Value Code</b>").Append("<br/>");

                            foreach (var code in item.ValueCode)
                            {
                                if (code != null)
                                {
                                    // Each code is formatted without a label, since the "Value
                                    // Code" sub-heading above serves as its label.
                                    sb.Append(FhirRenderingHelper.CodingListToString(code));
                                }
                            }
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
        /// Unlike FhirDeviceDefinitionRenderingHelper.Specialization, this hands SystemType to
        /// CodingListToString with the label "System Type" and sends Version through
        /// DataTypeObjectToString instead of encoding it directly.
        /// </summary>
        public static HtmlString Specialization(List<SpecializationComponent> specialization)
        {
            var sb = new StringBuilder();

            if (specialization != null && specialization.Any())
            {
                foreach (var item in specialization)
                {
                    if (item != null)
                    {
                        if (item.SystemType != null)
                        {
                            sb.Append(FhirRenderingHelper.CodingListToString(item.SystemType, "System Type"));
                        }

                        if (item.Version != null)
                        {
                            sb.Append($"<span class='label'>Version:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Version)}").Append("<br/>");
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
        /// Here Name goes to DataTypeObjectToString rather than WebUtility.HtmlEncode as in
        /// FhirDeviceDefinitionRenderingHelper.DeviceName, so any escaping of the name depends on
        /// that formatter.
        /// </summary>
        public static HtmlString DeviceName(List<DeviceNameComponent> deviceName)
        {
            var sb = new StringBuilder();

            if (deviceName != null && deviceName.Any())
            {
                foreach (var item in deviceName)
                {
                    if (item != null)
                    {
                        if (item.Name != null)
                        {
                            sb.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Name)}").Append("<br/>");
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
        /// Writes up to six labelled lines per carrier in a fixed order (DeviceIdentifier, Issuer,
        /// Jurisdiction, CarrierAIDC, CarrierHRF, EntryType), skipping each one that is null, and
        /// then the extensions.
        /// </summary>
        public static HtmlString UdiCarrier(List<UdiCarrierComponent> udiCarrier)
        {
            var sb = new StringBuilder();

            if (udiCarrier != null && udiCarrier.Any())
            {
                foreach (var item in udiCarrier)
                {
                    if (item != null)
                    {
                        if (item.DeviceIdentifier != null)
                        {
                            sb.Append($"<span class='label'>Device Identifier:</span> {FhirRenderingHelper.DataTypeObjectToString(item.DeviceIdentifier)}").Append("<br/>");
                        }

                        if (item.Issuer != null)
                        {
                            sb.Append($"<span class='label'>Issuer:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Issuer)}").Append("<br/>");
                        }

                        if (item.Jurisdiction != null)
                        {
                            sb.Append($"<span class='label'>Jurisdiction:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Jurisdiction)}").Append("<br/>");
                        }

                        if (item.CarrierAIDC != null)
                        {
                            sb.Append($"<span class='label'>CarrierAIDC:</span> {FhirRenderingHelper.DataTypeObjectToString(item.CarrierAIDC)}").Append("<br/>");
                        }

                        if (item.CarrierHRF != null)
                        {
                            sb.Append($"<span class='label'>CarrierHRF:</span> {FhirRenderingHelper.DataTypeObjectToString(item.CarrierHRF)}").Append("<br/>");
                        }

                        if (item.EntryType != null)
                        {
                            sb.Append($"<span class='label'>Entry Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.EntryType)}").Append("<br/>");
                        }

                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (sb.Length > 0)
                {
                    // This is reached whenever at least one entry was non-null, because each such
                    // entry ends with a break; a list of only nulls returns empty text with no
                    // heading.
                    sb.Insert(0, "<h3>Udi Carrier</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
