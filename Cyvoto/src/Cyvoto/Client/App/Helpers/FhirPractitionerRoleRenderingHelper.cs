/*
 * Renders the available-time and not-available lists of a PractitionerRole as HTML blocks. Both
 * methods skip null entries and write one labelled line per populated field through
 * FhirRenderingHelper. Each entry ends with its extensions and a break, and a section heading is
 * prepended only when something was written. A null or empty list gives an empty HtmlString.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hl7.Fhir.Model;
using Hl7.Fhir.Utility;
using Microsoft.AspNetCore.Html;

namespace Cyvoto.Client.App.Helpers;

public static class FhirPractitionerRoleRenderingHelper
{
    public static HtmlString AvailableTime(List<PractitionerRole.AvailableTimeComponent> times)
    {
        var returnVal = new StringBuilder();

        if (times != null && times.Any())
        {
            foreach (var time in times)
            {
                // Null entries are skipped entirely and add no break. If every entry is null, the
                // builder stays empty and no heading is added.
                if (time == null) continue;

                if (time.AvailableStartTime != null)
                    returnVal.Append($"<span class='label'>Available Start Time:</span> {FhirRenderingHelper.DataTypeObjectToString(time.AvailableStartTime)}").Append("<br/>");

                if (time.AvailableEndTime != null)
                    returnVal.Append($"<span class='label'>Available End Time:</span> {FhirRenderingHelper.DataTypeObjectToString(time.AvailableEndTime)}").Append("<br/>");

                // AllDay is a nullable bool, so false is still printed while an unset value is
                // omitted.
                if (time.AllDay.HasValue)
                    returnVal.Append($"<span class='label'>All Day:</span> {FhirRenderingHelper.DataTypeObjectToString(time.AllDay)}").Append("<br/>");

                // Days are joined with ", " into one string before conversion, so two days produce
                // a single line with both values separated by a comma and space.
                if (time.DaysOfWeek.Any())
                {
                    string temp = string.Join(", ", time.DaysOfWeek);
                    returnVal.Append($"<span class='label'>Days of Week:</span> {FhirRenderingHelper.DataTypeObjectToString(temp)}").Append("<br/>");
                }

                returnVal.Append(FhirRenderingHelper.AddAnyExtensions(time.Extension)).Append("<br/>");
            }

            // Insert at index 0 places the heading before all entries, and the appended break
            // closes the section.
            if (returnVal.Length > 0)
                returnVal.Insert(0, $"<h3>Available Time</h3>").Append("<br/>");

            FhirRenderingHelper.TidyUpNewLines(returnVal);
        }

        return new HtmlString(returnVal.ToString());
    }


    /// <summary>
    /// Same pattern as AvailableTime, applied to periods of unavailability: each entry writes its
    /// description and During period, then its extensions.
    /// </summary>
    public static HtmlString NotAvailable(List<PractitionerRole.NotAvailableComponent> times)
    {
        var returnVal = new StringBuilder();

        if (times != null && times.Any())
        {
            foreach (var time in times)
            {
                if (time == null) continue;

                if (time.Description != null)
                    returnVal.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(time.Description)}").Append("<br/>");

                if (time.During != null)
                    returnVal.Append($"<span class='label'>During:</span> {FhirRenderingHelper.DataTypeObjectToString(time.During)}").Append("<br/>");

                returnVal.Append(FhirRenderingHelper.AddAnyExtensions(time.Extension)).Append("<br/>");
            }

            // Written only when at least one non-null entry was rendered.
            if (returnVal.Length > 0)
                returnVal.Insert(0, $"<h3>Not Available</h3>").Append("<br/>");

            FhirRenderingHelper.TidyUpNewLines(returnVal);
        }

        return new HtmlString(returnVal.ToString());
    }
}
