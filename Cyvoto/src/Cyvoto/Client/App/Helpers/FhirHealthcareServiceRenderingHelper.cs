/*
 * Renders three parts of a FHIR healthcare service as HTML fragments: eligibility rules, available
 * times and not-available periods. Each public method is independent and repeats one pattern. Null
 * or empty input gives an empty HtmlString. Otherwise each non-null entry contributes labelled
 * lines for its populated fields, then its extensions and a break; a section heading is inserted
 * at the front, and FhirRenderingHelper.TidyUpNewLines is applied to the result.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirHealthcareServiceRenderingHelper
    {
        public static HtmlString Eligibility(List<HealthcareService.EligibilityComponent> eligibility)
        {
            var builder = new StringBuilder();

            if (eligibility != null && eligibility.Any())
            {
                foreach (var item in eligibility)
                {
                    if (item != null)
                    {
                        if (item.Code != null)
                        {
                            builder.Append(string.Format("<span class='label'>Code:</span> {0}", item.Code.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.Comment != null)
                        {
                            builder.Append(string.Format("<span class='label'>Comment:</span> {0}", item.Comment.DataTypeObjectToString())).Append("<br/>");
                        }

                        // Every non-null eligibility entry ends with this break. This separates
                        // entries and means the heading below is added unless all entries were
                        // null.
                        builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (builder.Length > 0)
                {
                    builder.Insert(0, "<h3>Eligibility</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(builder);
            }

            return new HtmlString(builder.ToString());
        }

        public static HtmlString AvailableTime(List<HealthcareService.AvailableTimeComponent> avaialableTime)
        {
            var builder = new StringBuilder();

            if (avaialableTime != null && avaialableTime.Any())
            {
                foreach (var item in avaialableTime)
                {
                    if (item != null)
                    {
                        // Days are tested with Any rather than with a null check, so an entry with
                        // no days simply omits the line.
                        if (item.DaysOfWeek.Any())
                        {
                            // string.Join calls ToString on each day value, so two days come out
                            // as their two names separated by a comma and a space. The joined text
                            // is then passed through DataTypeObjectToString like the other fields.
                            string joinedDays = string.Join(", ", item.DaysOfWeek);
                            builder.Append(string.Format("<span class='label'>Days of Week:</span> {0}", joinedDays.DataTypeObjectToString())).Append("<br/>");
                        }

                        // All day, start time and end time are printed independently, so an
                        // all-day entry that also has times shows all three lines.
                        if (item.AllDay != null)
                        {
                            builder.Append(string.Format("<span class='label'>All Day:</span> {0}", item.AllDay.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.AvailableStartTime != null)
                        {
                            builder.Append(string.Format("<span class='label'>Available Start Time:</span> {0}", item.AvailableStartTime.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.AvailableEndTime != null)
                        {
                            builder.Append(string.Format("<span class='label'>Available End Time:</span> {0}", item.AvailableEndTime.DataTypeObjectToString())).Append("<br/>");
                        }

                        builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (builder.Length > 0)
                {
                    // The heading is inserted at index 0 after the loop so it sits above every
                    // entry rather than being repeated for each one.
                    builder.Insert(0, "<h3>Avaialable Time</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(builder);
            }

            return new HtmlString(builder.ToString());
        }


        public static HtmlString NotAvailable(List<HealthcareService.NotAvailableComponent> notAvailable)
        {
            var builder = new StringBuilder();

            if (notAvailable != null && notAvailable.Any())
            {
                foreach (var item in notAvailable)
                {
                    if (item != null)
                    {
                        if (item.Description != null)
                        {
                            builder.Append(string.Format("<span class='label'>Description:</span> {0}", item.Description.DataTypeObjectToString())).Append("<br/>");
                        }

                        // During is rendered as one labelled line after the description, using the
                        // text produced by DataTypeObjectToString.
                        if (item.During != null)
                        {
                            builder.Append(string.Format("<span class='label'>During:</span> {0}", item.During.DataTypeObjectToString())).Append("<br/>");
                        }


                        builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (builder.Length > 0)
                {
                    builder.Insert(0, "<h3>Not Available</h3>").Append("<br/>");
                }

                // This is called only when the input list had entries, after the heading and final
                // break are in place.
                FhirRenderingHelper.TidyUpNewLines(builder);
            }

            return new HtmlString(builder.ToString());
        }

    }
}
