/*
 * Renders the recommendations of a FHIR immunization recommendation as an HTML fragment. For each
 * non-null entry, Recommendation writes labelled lines for single fields and one line per element
 * of each repeating field. It then adds the supporting references through
 * FhirRenderingHelper.ResourceAsString and the entry's extensions. A "Recommendation" heading is
 * inserted at the front after the loop, and FhirRenderingHelper.TidyUpNewLines runs on the result;
 * null or empty input gives an empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirImmunizationRecommendationRenderingHelper
    {
        public static HtmlString Recommendation(List<ImmunizationRecommendation.RecommendationComponent> items)
        {
            var builder = new StringBuilder();

            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        // Repeating fields are looped directly, one labelled line per element. Two
                        // vaccine codes produce two "Vaccine Code" lines, and an empty list
                        // produces none.
                        foreach (var itemStudy in item.VaccineCode)
                        {
                            builder.Append(string.Format("<span class='label'>Vaccine Code:</span> {0}", itemStudy.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.TargetDisease != null)
                        {
                            builder.Append(string.Format("<span class='label'>Target Disease:</span> {0}", item.TargetDisease.DataTypeObjectToString())).Append("<br/>");
                        }

                        foreach (var itemStudy in item.ContraindicatedVaccineCode)
                        {
                            builder.Append(string.Format("<span class='label'>Contraindicated Vaccine Code:</span> {0}", itemStudy.DataTypeObjectToString()))
                                .Append("<br/>");
                        }

                        if (item.ForecastStatus != null)
                        {
                            builder.Append(string.Format("<span class='label'>Forecast Status:</span> {0}", item.ForecastStatus.DataTypeObjectToString())).Append("<br/>");
                        }

                        foreach (var itemStudy in item.ForecastReason)
                        {
                            builder.Append(string.Format("<span class='label'>Forecast Reason:</span> {0}", itemStudy.DataTypeObjectToString())).Append("<br/>");
                        }

                        // Each date criterion yields two lines, its code and then its value, so
                        // three criteria add six lines.
                        foreach (var itemStudy in item.DateCriterion)
                        {
                            builder.Append(string.Format("<span class='label'>Date Criterion Code:</span> {0}", itemStudy.Code.DataTypeObjectToString())).Append("<br/>");
                            builder.Append(string.Format("<span class='label'>Date Criterion Value:</span> {0}", itemStudy.Value.DataTypeObjectToString())).Append("<br/>");
                        }

                        // Description and Series are string values, so they are tested with
                        // IsNullOrEmpty, and an empty string is skipped like a missing one.
                        if (!string.IsNullOrEmpty(item.Description))
                        {
                            builder.Append(string.Format("<span class='label'>Description:</span> {0}", item.Description.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (!string.IsNullOrEmpty(item.Series))
                        {
                            builder.Append(string.Format("<span class='label'>Series:</span> {0}", item.Series.DataTypeObjectToString())).Append("<br/>");
                        }

                        // Dose number and series doses are each printed on their own line whenever
                        // present.
                        if (item.DoseNumber != null)
                        {
                            builder.Append(string.Format("<span class='label'>Dose Number:</span> {0}", item.DoseNumber.DataTypeObjectToString())).Append("<br/>");
                        }

                        if (item.SeriesDoses != null)
                        {
                            builder.Append(string.Format("<span class='label'>Series Doses:</span> {0}", item.SeriesDoses.DataTypeObjectToString())).Append("<br/>");
                        }

                        // References are appended with no break of their own here: first each
                        // supporting immunization, then each supporting patient information entry,
                        // one directly after another.
                        foreach (var itemStudy in item.SupportingImmunization)
                        {
                            builder.Append(FhirRenderingHelper.ResourceAsString(itemStudy, null));
                        }

                        foreach (var itemStudy in item.SupportingPatientInformation)
                        {
                            builder.Append(FhirRenderingHelper.ResourceAsString(itemStudy, null));
                        }

                        // Every non-null recommendation ends with its extensions and a break. This
                        // separates it from the next one and means the heading below is added
                        // unless all entries were null.
                        builder.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (builder.Length > 0)
                {
                    builder.Insert(0, "<h3>Recommendation</h3>").Append("<br/>");
                }

                FhirRenderingHelper.TidyUpNewLines(builder);
            }

            return new HtmlString(builder.ToString());
        }
    }
}
