/*
 * Renders the components of a FHIR Parameters resource as HTML blocks. Parameters walks the list,
 * skips null entries and calls Parameter for each of the rest, numbering the blocks when the list
 * has more than one item. Parameter writes the name, value, nested resource and extensions, puts a
 * heading above them and tidies its own block. Parameters then tidies the joined output again.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using SolneNix.Fhir.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Cyvoto.Client.App.Helpers
{
    public static class FhirParametersRenderingHelper
    {
        public static HtmlString Parameter(Parameters.ParameterComponent parameter, int? index)
        {
            StringBuilder sb = new StringBuilder();

            // The parameter is used without a null check; Parameters filters null entries before
            // calling.
            if (parameter.Name != null)
            {
                sb.Append($"<span class='label'>Name:</span> {HttpUtility.HtmlEncode(FhirRenderingHelper.DataTypeObjectToString(parameter.Name))}").Append("<br/>");
            }

            if (parameter.Value != null)
            {
                // The parameter's value is shown under the label "Type".
                sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(parameter.Value)}").Append("<br/>");
            }

            if (parameter.Resource != null)
            {
                sb.Append(FhirRenderingHelper.ResourceAsString(parameter.Resource));
            }

            sb.Append(FhirRenderingHelper.AddAnyExtensions(parameter.Extension)).Append("<br/>");

            // The extensions line always adds a break, so the builder is never empty here and the
            // heading is always inserted; a null index leaves the number blank.
            if (sb.Length > 0)
            {
                sb.Insert(0, $"<h3>Paramater {index}</h3>").Append("<br/>");
            }

            FhirRenderingHelper.TidyUpNewLines(sb);

            return new HtmlString(sb.ToString());
        }

        public static HtmlString Parameters(List<Parameters.ParameterComponent> parameters)
        {
            StringBuilder sb = new StringBuilder();

            if (parameters != null && parameters.Any())
            {
                for (int i = 0; i < parameters.Count(); i++)
                {
                    if (parameters[i] != null)
                    {
                        // Numbers come from list positions, so skipped nulls leave gaps: [a, null,
                        // b] gives blocks 1 and 3, while a one-item list gets no number.
                        sb.Append(Parameter(parameters[i], parameters.Count() > 1 ? i + 1 : null));
                    }
                }

                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
