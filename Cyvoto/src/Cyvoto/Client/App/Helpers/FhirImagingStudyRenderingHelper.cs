/*
 * Renders the series of a FHIR imaging study as HTML. The public Series walks the list by index
 * and calls the private overload for each entry, which builds one block per series. A block holds
 * labelled lines for the simple fields, bold subheadings for modality, body site, laterality, each
 * performer and each instance, then the series extensions and a numbered heading. The private
 * overload returns a plain string, and the public method concatenates the blocks and applies
 * FhirRenderingHelper.TidyUpNewLines once to the whole text.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirImagingStudyRenderingHelper
    {
        /// <summary>
        /// Returns an empty string for a null series. The index is used only in the heading and may
        /// be null.
        /// </summary>
        private static string Series(ImagingStudy.SeriesComponent? series, int? index)
        {
            var builder = new StringBuilder();

            if (series != null)
            {
                if (series.Uid != null)
                {
                    builder.Append(string.Format("<span class='label'>Uid:</span> {0}", series.Uid.DataTypeObjectToString())).Append("<br/>");
                }

                if (series.Number != null)
                {
                    builder.Append(string.Format("<span class='label'>Number:</span> {0}", series.Number.DataTypeObjectToString())).Append("<br/>");
                }

                if (series.Description != null)
                {
                    builder.Append(string.Format("<span class='label'>Description:</span> {0}", series.Description.DataTypeObjectToString())).Append("<br/>");
                }

                if (series.NumberOfInstances != null)
                {
                    builder.Append(string.Format("<span class='label'>Number of Instances:</span> {0}", series.NumberOfInstances.DataTypeObjectToString())).Append("<br/>");
                }

                if (series.Started != null)
                {
                    builder.Append(string.Format("<span class='label'>Started:</span> {0}", series.Started.DataTypeObjectToString())).Append("<br/>");
                }

                // Modality, body site and laterality each get a leading break and a bold
                // subheading, followed by the coding text from
                // FhirRenderingHelper.CodingItemToString with no trailing break of its own here.
                if (series.Modality != null)
                {
                    builder.Append("<br/>").Append("<b>Modality</b>").Append("<br/>");
                    builder.Append(FhirRenderingHelper.CodingItemToString(series.Modality, null));
                }

                if (series.BodySite != null)
                {
                    builder.Append("<br/>").Append("<b>Body Site</b>").Append("<br/>");
                    builder.Append(FhirRenderingHelper.CodingItemToString(series.BodySite, null));
                }

                if (series.Laterality != null)
                {
                    builder.Append("<br/>").Append("<b>Laterality</b>").Append("<br/>");
                    builder.Append(FhirRenderingHelper.CodingItemToString(series.Laterality, null));
                }

                if (series.Performer != null && series.Performer.Any())
                {
                    // Each performer gets its own subheading, so a series with two performers
                    // shows two "Performer" blocks in list order.
                    foreach (var performer in series.Performer)
                    {
                        builder.Append("<br/>").Append("<b>Performer</b>").Append("<br/>");

                        if (performer.Function != null)
                        {
                            builder.Append(FhirRenderingHelper.CodingListToString(performer.Function, null));
                        }

                        if (performer.Actor != null)
                        {
                            builder.Append(FhirRenderingHelper.ResourceAsString(performer.Actor, null));
                        }
                    }
                }

                if (series.Instance != null && series.Instance.Any())
                {
                    foreach (var instance in series.Instance)
                    {
                        builder.Append("<br/>").Append("<b>Instance</b>").Append("<br/>");

                        if (instance.Title != null)
                        {
                            builder.Append(string.Format("<span class='label'>Title:</span> {0}", instance.Title.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (instance.Number != null)
                        {
                            builder.Append(string.Format("<span class='label'>Number:</span> {0}", instance.Number.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (instance.Uid != null)
                        {
                            builder.Append(string.Format("<span class='label'>Uid:</span> {0}", instance.Uid.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (instance.SopClass != null)
                        {
                            builder.Append(FhirRenderingHelper.CodingItemToString(instance.SopClass, null)).Append("<br/>");
                        }

                        // The extensions of each instance are written inside that instance's
                        // block. The series' own extensions follow after all instances.
                        builder.Append(FhirRenderingHelper.AddAnyExtensions(instance.Extension)).Append("<br/>");
                    }
                }

                builder.Append(FhirRenderingHelper.AddAnyExtensions(series.Extension)).Append("<br/>");

                // The line above always appends a break, so this holds for every non-null series
                // and each one gets a heading.
                if (builder.Length > 0)
                {
                    // When index is null, string.Format writes nothing for the placeholder, so a
                    // single series gets the heading "Series " with no number.
                    builder.Insert(0, string.Format("<h3>Series {0}</h3>", index)).Append("<br/>");
                }
            }

            return builder.ToString();
        }

        public static HtmlString Series(List<ImagingStudy.SeriesComponent> series)
        {
            var builder = new StringBuilder();

            if (series != null && series.Any())
            {
                for (int i = 0; i < series.Count; i++)
                {
                    var serie = series[i];
                    // Numbers follow list position, which is why a for loop is used. For three
                    // series the headings read Series 1, Series 2 and Series 3; a list of exactly
                    // one passes null, so no number is shown. A null entry yields an empty string
                    // but still uses up its position, so [a, null, c] gives Series 1 and Series 3.
                    builder.Append(
                        Series(
                            serie,
                            series.Count > 1 ? i + 1 : null
                            )
                        );
                }

                // Tidying runs once over all series blocks together, and only when the list had
                // entries.
                FhirRenderingHelper.TidyUpNewLines(builder);
            }

            return new HtmlString(builder.ToString());
        }
    }
}
