/*
 * Renders the performer and focal-device lists of a Procedure as HTML blocks with a section
 * heading. Each entry's function, actor and on-behalf-of reference, or its manipulated device, is
 * turned into markup by FhirRenderingHelper, followed by extensions and a break. Null or empty
 * lists give an empty HtmlString.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hl7.Fhir.Model;
using Task = Hl7.Fhir.Model.Task;

namespace Cyvoto.Client.App.Helpers;

public static class FhirProcedureRenderingHelper
{
    /// <summary>
    /// Writes a Function line first, then the actor and on-behalf-of references via
    /// ResourceAsString, whose output is appended with no added break.
    /// </summary>
    public static Microsoft.AspNetCore.Html.HtmlString Performers(List<Procedure.PerformerComponent> performers)
    {
        var returnVal = new StringBuilder();

        if (performers != null && performers.Any())
        {
            // Entries are dereferenced without a null check, so the list must not contain null.
            foreach (var data in performers)
            {
                if (data.Function != null)
                    returnVal.Append($"<span class='label'>Function:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Function)}").Append("<br/>");

                if (data.Actor != null)
                    returnVal.Append(FhirRenderingHelper.ResourceAsString(data.Actor));

                if (data.OnBehalfOf != null)
                    returnVal.Append(FhirRenderingHelper.ResourceAsString(data.OnBehalfOf));

                returnVal.Append(FhirRenderingHelper.AddAnyExtensions(data.Extension)).Append("<br/>");
            }

            if (returnVal.Length > 0)
                returnVal.Insert(0, $"<h3>Performer</h3>").Append("<br/>");

            FhirRenderingHelper.TidyUpNewLines(returnVal);
        }

        return new Microsoft.AspNetCore.Html.HtmlString(returnVal.ToString());
    }


    /// <summary>
    /// The device's action is passed to ResourceAsString together with the manipulated reference.
    /// When Manipulated is null neither is shown, even if Action is set.
    /// </summary>
    public static Microsoft.AspNetCore.Html.HtmlString FocalDevices(List<Procedure.FocalDeviceComponent> devices)
    {
        var returnVal = new StringBuilder();

        if (devices != null && devices.Any())
        {
            foreach (var data in devices)
            {
                if (data.Manipulated != null)
                    returnVal.Append(FhirRenderingHelper.ResourceAsString(data.Manipulated, data.Action));

                returnVal.Append(FhirRenderingHelper.AddAnyExtensions(data.Extension)).Append("<br/>");
            }

            // Each entry writes at least one break, so the heading appears whenever the list has
            // entries.
            if (returnVal.Length > 0)
                returnVal.Insert(0, $"<h3>Focal Devices</h3>").Append("<br/>");

            FhirRenderingHelper.TidyUpNewLines(returnVal);
        }

        return new Microsoft.AspNetCore.Html.HtmlString(returnVal.ToString());
    }
}
