/*
 * Builds an HTML fragment that describes the activities of a FHIR CarePlan. The list overload
 * walks the activities in order and passes each one to the single-activity overload, along with a
 * one-based number when there is more than one. It joins the results and gives the whole builder
 * to FhirRenderingHelper.TidyUpNewLines before wrapping it as HtmlString. The single-activity
 * overload writes references, progress annotations, detail fields and extensions in a fixed order,
 * formatting each value through FhirRenderingHelper, and then puts an Activity heading in front.
 * Each call uses its own StringBuilder, so no state is shared between calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hl7.Fhir.Model;
using static Hl7.Fhir.Model.CarePlan;
using Microsoft.AspNetCore.Html;

namespace Cyvoto.Client.App.Helpers;

public static class FhirCarePlanRenderingHelper
{
    #region Public and Internal methods

    /// <summary>
    /// Returns the HTML for one activity, or an empty string when activity is null. The i argument
    /// appears only in the heading; a null i leaves the heading as "Activity " with no number,
    /// because interpolating a null int? produces nothing.
    /// </summary>
    public static string Activity(ActivityComponent? activity, int? i)
    {
        var renderer = new StringBuilder();
        if (activity != null)
        {
            // The main reference comes first, with no heading and no leading break. Outcome
            // references follow it directly, with no separator between entries.
            if (activity.Reference != null)
            {
                renderer.Append(FhirRenderingHelper.ResourceAsString(activity.Reference));
            }

            if (activity.OutcomeReference != null && activity.OutcomeReference.Any())
            {
                foreach (var reference in activity.OutcomeReference)
                {
                    if (reference != null)
                    {
                        renderer.Append(FhirRenderingHelper.ResourceAsString(reference));
                    }
                }
            }

            if (activity.Progress != null && activity.Progress.Any())
            {
                // A break is added only when something has already been written, so a section that
                // opens the output does not start with an empty line. Every bold-headed section
                // below follows this same pattern.
                if (renderer.Length > 0)
                {
                    renderer.Append("<br/>");
                }

                renderer.Append("<b>Annotations</b>").Append("<br/>");
                foreach (var progress in activity.Progress)
                {
                    if (progress == null)
                    {
                        continue;
                    }

                    // Null progress entries are skipped. Each remaining annotation is formatted
                    // with "Progress" as the second argument and ends with its own break.
                    renderer.Append(FhirRenderingHelper.Annotation(progress, "Progress")).Append("<br/>");
                }
            }

            if (activity.Detail != null)
            {
                if (renderer.Length > 0)
                {
                    renderer.Append("<br/>");
                }

                renderer.Append("<b>Detail</b>").Append("<br/>");
                // Each detail field becomes a labelled line ending in a break, and only when the
                // field is set. Strings are checked for empty, nullable values with HasValue, and
                // lists with Any, so empty lists produce no line.
                if (!string.IsNullOrEmpty(activity.Detail.Description))
                {
                    renderer.Append(
                            $"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(activity.Detail.Description)}")
                        .Append("<br/>");
                }

                if (activity.Detail.Quantity != null)
                {
                    renderer.Append(
                            $"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(activity.Detail.Quantity)}")
                        .Append("<br/>");
                }

                if (activity.Detail.DailyAmount != null)
                {
                    renderer.Append(
                            $"<span class='label'>Daily Amount:</span> {FhirRenderingHelper.DataTypeObjectToString(activity.Detail.DailyAmount)}")
                        .Append("<br/>");
                }

                if (activity.Detail.Product != null)
                {
                    renderer.Append(
                            $"<span class='label'>Product:</span> {FhirRenderingHelper.DataTypeObjectToString(activity.Detail.Product)}")
                        .Append("<br/>");
                }

                if (activity.Detail.Scheduled != null)
                {
                    renderer.Append(
                            $"<span class='label'>Scheduled:</span> {FhirRenderingHelper.DataTypeObjectToString(activity.Detail.Scheduled)}")
                        .Append("<br/>");
                }

                if (activity.Detail.DoNotPerform.HasValue)
                {
                    renderer.Append(
                            $"<span class='label'>Do Not Perform:</span> {FhirRenderingHelper.DataTypeObjectToString(activity.Detail.DoNotPerform)}")
                        .Append("<br/>");
                }

                if (activity.Detail.Status.HasValue)
                {
                    renderer.Append(
                            $"<span class='label'>Status:</span> {FhirRenderingHelper.DataTypeObjectToString(activity.Detail.Status)}")
                        .Append("<br/>");
                }

                if (activity.Detail.Code != null)
                {
                    renderer.Append(
                            $"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(activity.Detail.Code)}")
                        .Append("<br/>");
                }

                if (activity.Detail.InstantiatesUri != null && activity.Detail.InstantiatesUri.Any())
                {
                    renderer.Append(
                            $"<span class='label'>Instantiates Uri:</span> {FhirRenderingHelper.DataTypeObjectToString(activity.Detail.InstantiatesUri)}")
                        .Append("<br/>");
                }

                if (activity.Detail.InstantiatesCanonical != null && activity.Detail.InstantiatesCanonical.Any())
                {
                    renderer.Append(
                            $"<span class='label'>Instantiates Canonical:</span> {FhirRenderingHelper.DataTypeObjectToString(activity.Detail.InstantiatesCanonical)}")
                        .Append("<br/>");
                }

                if (activity.Detail.Kind.HasValue)
                {
                    renderer.Append(
                            $"<span class='label'>Kind:</span> {FhirRenderingHelper.DataTypeObjectToString(activity.Detail.Kind)}")
                        .Append("<br/>");
                }

                // StatusReason is passed whole to CodingListToString, and no break is appended
                // after it. The next section therefore depends on its own leading break for
                // separation.
                if (activity.Detail.StatusReason != null)
                {
                    if (renderer.Length > 0)
                    {
                        renderer.Append("<br/>");
                    }

                    renderer.Append("<b>Status Reason</b>").Append("<br/>");
                    renderer.Append(FhirRenderingHelper.CodingListToString(activity.Detail.StatusReason));
                }

                if (activity.Detail.Code != null)
                {
                    if (renderer.Length > 0)
                    {
                        renderer.Append("<br/>");
                    }

                    renderer.Append("<b>Code</b>").Append("<br/>");
                    renderer.Append(FhirRenderingHelper.CodingListToString(activity.Detail.Code));
                }

                if (activity.Detail.ReasonCode != null && activity.Detail.ReasonCode.Any())
                {
                    if (renderer.Length > 0)
                    {
                        renderer.Append("<br/>");
                    }

                    renderer.Append("<b>Reason Code</b>").Append("<br/>");
                    // The coding text of each reason code is appended back to back in list order.
                    // Null entries are skipped.
                    foreach (var code in activity.Detail.ReasonCode)
                    {
                        if (code != null)
                        {
                            renderer.Append(FhirRenderingHelper.CodingListToString(code));
                        }
                    }
                }

                // The location is appended with no heading and no leading break, so it runs
                // straight on from whatever the previous section ended with.
                if (activity.Detail.Location != null)
                {
                    renderer.Append(FhirRenderingHelper.ResourceAsString(activity.Detail.Location));
                }

                if (activity.Detail.ReasonReference != null && activity.Detail.ReasonReference.Any())
                {
                    if (renderer.Length > 0)
                    {
                        renderer.Append("<br/>");
                    }

                    renderer.Append("<b>Reason Reference</b>").Append("<br/>");
                    foreach (var reference in activity.Detail.ReasonReference)
                    {
                        if (reference != null)
                        {
                            renderer.Append(FhirRenderingHelper.ResourceAsString(reference));
                        }
                    }
                }

                if (activity.Detail.Performer != null && activity.Detail.Performer.Any())
                {
                    if (renderer.Length > 0)
                    {
                        renderer.Append("<br/>");
                    }

                    renderer.Append("<b>Performer</b>").Append("<br/>");
                    foreach (var performer in activity.Detail.Performer)
                    {
                        if (performer != null)
                        {
                            renderer.Append(FhirRenderingHelper.ResourceAsString(performer));
                        }
                    }
                }

                if (activity.Detail.Goal != null && activity.Detail.Goal.Any())
                {
                    if (renderer.Length > 0)
                    {
                        renderer.Append("<br/>");
                    }

                    renderer.Append("<b>Goal</b>").Append("<br/>");
                    foreach (var goal in activity.Detail.Goal)
                    {
                        if (goal != null)
                        {
                            renderer.Append(FhirRenderingHelper.ResourceAsString(goal));
                        }
                    }
                }
            }

            // Extensions and a trailing break are appended for every non-null activity, even one
            // with no reference, progress or detail. Because of this, the builder is never empty
            // when the length check below runs.
            renderer.Append(FhirRenderingHelper.AddAnyExtensions(activity.Extension)).Append("<br/>");
            if (renderer.Length > 0)
            {
                // Inserting at index 0 puts the heading in front of everything built above. For
                // example, with i = 2 the result is "<h3>Activity 2</h3>", then the body, then one
                // more trailing break.
                renderer.Insert(0, $"<h3>Activity {i}</h3>").Append("<br/>");
            }
        }

        return renderer.ToString();
    }
    /// <summary>
    /// Returns an empty HtmlString when the list is null or empty. A null element contributes an
    /// empty string, because the single-activity overload returns nothing for null.
    /// </summary>
    public static HtmlString Activity(List<ActivityComponent>? activities)
    {
        var renderer = new StringBuilder();
        if (activities != null && activities.Any())
        {
            for (var i = 0; i < activities.Count; i++)
            {
                // Numbers are passed only when there are several activities. With three activities
                // the headings read Activity 1, Activity 2 and Activity 3. With exactly one
                // activity, null is passed and the heading carries no number.
                renderer.Append(Activity(activities[i], activities.Count > 1 ? i + 1 : null));
            }

            // TidyUpNewLines receives the builder only after every activity has been appended, so
            // it works on the complete fragment rather than on each activity separately.
            FhirRenderingHelper.TidyUpNewLines(renderer);
        }

        // Wrapping the text in HtmlString makes Razor write the markup as it is, without
        // HTML-encoding the tags built above.
        return new HtmlString(renderer.ToString());
    }

    #endregion
}
