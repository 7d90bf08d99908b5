/*
 * Renders the entities, source and agents of an AuditEvent as HTML fragments. Each method writes
 * labelled lines through FhirRenderingHelper for the fields that are present. References are
 * written unlabelled through ResourceAsString. Each item or component ends with its extensions and
 * a break. A heading is prepended only when output exists, and TidyUpNewLines runs on the builder
 * before it becomes an HtmlString. Null input yields an empty HtmlString.
 */
using static Hl7.Fhir.Model.AuditEvent;

using Microsoft.AspNetCore.Html;

using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
  public static class FhirAuditEventRenderingHelper
  {
    /// <summary>
    /// Fields are written in a fixed order: Name, Description, Type, SecurityLabel, the What
    /// reference, Lifecycle, Query, then the nested details, and finally extensions.
    /// </summary>
    public static HtmlString Entities(List<EntityComponent> entities)
    {
      var sb = new StringBuilder();

      if (entities != null && entities.Any())
      {
        foreach (var e in entities)
        {
          // Descriptor for the entity
          if (e.Name != null)
          {
            sb.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(e.Name)}").Append("<br/>");
          }
          // Text description of entity
          if (e.Description != null)
          {
            sb.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(e.Description)}").Append("<br/>");
          }
          // The type of the object that was involved in this audit event
          if (e.Type != null)
          {
            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(e.Type)}").Append("<br/>");
          }
          // Security labels for the entity
          if (e.SecurityLabel != null && e.SecurityLabel.Any())
          {
            sb.Append($"<span class='label'>Security Label:</span> {FhirRenderingHelper.DataTypeObjectToString(e.SecurityLabel)}").Append("<br/>");
          }
          // Identifies a specific instance of the entity. The reference should always be version-specific.
          if (e.What != null)
          {
            sb.Append(FhirRenderingHelper.ResourceAsString(e.What));
          }

          // Life-cycle stage for the entity
          if (e.Lifecycle != null)
          {
            sb.Append($"<span class='label'>Lifecycle:</span> {FhirRenderingHelper.DataTypeObjectToString(e.Lifecycle)}").Append("<br/>");
          }
          // The query parameters for a query-type entities.
          if (e.Query != null)
          {
            sb.Append($"<span class='label'>Query:</span> {FhirRenderingHelper.DataTypeObjectToString(e.Query)}").Append("<br/>");
          }
          // Tagged value pairs for conveying additional information about the entity.
          if (e.Detail != null)
          {
            foreach (var d in e.Detail)
            {
              if (d != null)
              {
                // The type of extra detail provided in the value.
                if (d.Type != null)
                {
                  sb.Append($"<span class='label'>Detail Type:</span> {FhirRenderingHelper.DataTypeObjectToString(d.Type)}").Append("<br/>");
                }
                if (d.Value != null)
                {
                  sb.Append($"<span class='label'>Detail Value:</span> {FhirRenderingHelper.DataTypeObjectToString(d.Value)}").Append("<br/>");
                }
              }
            }
          }
          sb.Append(FhirRenderingHelper.AddAnyExtensions(e.Extension)).Append("<br/>");
        }
      }

      // Here the heading check and TidyUpNewLines sit outside the null/empty guard. With null or
      // empty input, sb stays empty, so no heading is added and TidyUpNewLines receives an empty
      // builder.
      if (sb.Length > 0)
      {
        sb.Insert(0, "<h3>Entities</h3>").Append("<br/>");
      }

      FhirRenderingHelper.TidyUpNewLines(sb);

      return new HtmlString(sb.ToString());
    }

    /// <summary>
    /// Takes a single SourceComponent rather than a list. The output is Site, then the Observer
    /// reference, then Type, under a "Source" heading.
    /// </summary>
    public static HtmlString Source(SourceComponent source)
    {
      var sb = new StringBuilder();

      if (source != null)
      {
        // Logical source location within the healthcare enterprise network
        if (source.Site != null)
        {
          sb.Append($"<span class='label'>Site:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Site)}").Append("<br/>");
        }
        // The identity of source detecting the event
        if (source.Observer != null)
        {
          sb.Append(FhirRenderingHelper.ResourceAsString(source.Observer));
        }
        // The type of source where event originated
        if (source.Type != null)
        {
          sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(source.Type)}").Append("<br/>");
        }

        // The heading is inserted before the extensions are appended. So a source whose Site,
        // Observer and Type are all null gets no heading, yet its extensions and a break are still
        // written.
        if (sb.Length > 0)
        {
          sb.Insert(0, "<h3>Source</h3>").Append("<br/>");
        }

        sb.Append(FhirRenderingHelper.AddAnyExtensions(source.Extension)).Append("<br/>");

        FhirRenderingHelper.TidyUpNewLines(sb);
      }

      return new HtmlString(sb.ToString());
    }

    /// <summary>
    /// Agent fields are written in a fixed order, each followed by a break, and each agent ends
    /// with its extensions and a break.
    /// </summary>
    public static HtmlString Agents(List<AgentComponent> agents)
    {
      var sb = new StringBuilder();

      if (agents != null && agents.Any())
      {
        foreach (var a in agents)
        {
          // How the agent participated
          if (a.Type != null)
          {
            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(a.Type)}").Append("<br/>");
          }
          // Agent role in the event
          if (a.Role != null)
          {
            // Role and PurposeOfUse are lists, and each item gets its own labelled line. Policy,
            // by contrast, is passed whole as one value.
            foreach (var r in a.Role)
            {
              sb.Append($"<span class='label'>Role:</span> {FhirRenderingHelper.DataTypeObjectToString(r)}").Append("<br/>");
            }
          }
          // Identifier of who.
          if (a.Who != null)
          {
            sb.Append(FhirRenderingHelper.ResourceAsString(a.Who));
          }
          // Alternative User identity
          if (a.AltId != null)
          {
            sb.Append($"<span class='label'>Alt Id:</span> {FhirRenderingHelper.DataTypeObjectToString(a.AltId)}").Append("<br/>");
          }
          // Human friendly name for the agent
          if (a.Name != null)
          {
            sb.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(a.Name)}").Append("<br/>");
          }
          // Whether user is initiator
          if (a.Requestor != null)
          {
            sb.Append($"<span class='label'>Requestor:</span> {FhirRenderingHelper.DataTypeObjectToString(a.Requestor)}").Append("<br/>");
          }
          // Where
          if (a.Location != null)
          {
            sb.Append(FhirRenderingHelper.ResourceAsString(a.Location));
          }
          // Policy that authorized event
          if (a.Policy != null && a.Policy.Any())
          {
            sb.Append($"<span class='label'>Policy:</span> {FhirRenderingHelper.DataTypeObjectToString(a.Policy)}").Append("<br/>");
          }
          // Type of media
          if (a.Media != null)
          {
            sb.Append($"<span class='label'>Media:</span> {FhirRenderingHelper.DataTypeObjectToString(a.Media)}").Append("<br/>");
          }
          // Network address
          if (a.Network?.Address != null)
          {
            sb.Append($"<span class='label'>Network Address:</span> {FhirRenderingHelper.DataTypeObjectToString(a.Network?.Address)}").Append("<br/>");
          }
          // Type of network
          if (a.Network?.Type != null)
          {
            sb.Append($"<span class='label'>Network Type:</span> {FhirRenderingHelper.DataTypeObjectToString(a.Network?.Type)}").Append("<br/>");
          }
          // Reason given for this user accessing the data
          if (a.PurposeOfUse != null)
          {
            foreach (var p in a.PurposeOfUse)
            {
              sb.Append($"<span class='label'>Purpose of Use:</span> {FhirRenderingHelper.DataTypeObjectToString(p)}").Append("<br/>");
            }
          }
          sb.Append(FhirRenderingHelper.AddAnyExtensions(a.Extension)).Append("<br/>");
        }

        // Each agent appends at least a break, so a non-empty list always gets the "Agents"
        // heading.
        if (sb.Length > 0)
        {
          sb.Insert(0, "<h3>Agents</h3>").Append("<br/>");
        }

        FhirRenderingHelper.TidyUpNewLines(sb);
      }

      return new HtmlString(sb.ToString());
    }
  }
}
