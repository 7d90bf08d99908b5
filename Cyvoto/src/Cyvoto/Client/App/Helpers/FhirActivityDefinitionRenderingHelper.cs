/*
 * Renders ActivityDefinition dynamic values and participants as HTML. For each entry it writes
 * labelled lines for the fields that are present, then extensions and a break. A heading is put in
 * front only when output exists, TidyUpNewLines post-processes the builder, and null or empty
 * input returns an empty HtmlString.
 */
using static Hl7.Fhir.Model.ActivityDefinition;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
  public static class FhirActivityDefinitionRenderingHelper
  {
    #region DynamicValue

    /// <summary>
    /// Path and Expression each get their own labelled line. Expression is passed whole to
    /// DataTypeObjectToString, so how it looks depends entirely on that helper.
    /// </summary>
    public static HtmlString DynamicValues(List<DynamicValueComponent> dynamics)
    {
      var sb = new StringBuilder();

      if (dynamics != null && dynamics.Any())
      {
        foreach (var d in dynamics)
        {
          if (d.Path != null)
          {
            sb.Append($"<span class='label'>Path:</span> {FhirRenderingHelper.DataTypeObjectToString(d.Path)}").Append("<br/>");
          }
          if (d.Expression != null)
          {
            sb.Append($"<span class='label'>Expression:</span> {FhirRenderingHelper.DataTypeObjectToString(d.Expression)}").Append("<br/>");
          }
          sb.Append(FhirRenderingHelper.AddAnyExtensions(d.Extension)).Append("<br/>");
        }

        if (sb.Length > 0)
        {
          sb.Insert(0, "<h3>Dynamic value</h3>").Append("<br/>");
        }

        FhirRenderingHelper.TidyUpNewLines(sb);
      }

      return new HtmlString(sb.ToString());
    }

    #endregion DynamicValue

    #region Participant

    /// <summary>
    /// Type is written with a label and a break.
    /// </summary>
    public static HtmlString Participants(List<ParticipantComponent> participants)
    {
      var sb = new StringBuilder();

      if (participants != null && participants.Any())
      {
        foreach (var p in participants)
        {
          if (p.Type != null)
          {
            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Type)}").Append("<br/>");
          }
          if (p.Role != null)
          {
            // Role goes through CodingListToString, and no label or break is added here around it,
            // so whatever that helper returns sits directly before the extensions.
            sb.Append($"{FhirRenderingHelper.CodingListToString(p.Role)}");
          }
          sb.Append(FhirRenderingHelper.AddAnyExtensions(p.Extension)).Append("<br/>");
        }

        // Each participant appends at least a break, so a non-empty list always gets the
        // "Participant" heading at the front.
        if (sb.Length > 0)
        {
          sb.Insert(0, "<h3>Participant</h3>").Append("<br/>");
        }

        FhirRenderingHelper.TidyUpNewLines(sb);
      }

      return new HtmlString(sb.ToString());
    }

    #endregion Participant
  }
}
