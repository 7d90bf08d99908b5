/*
 * Renders the entities and agents of a Provenance as HTML blocks. Entities writes each entity's
 * role, its nested agents, the referenced resource and its extensions; Agents writes a flat list
 * of agents. Both format a single agent through AgentStr, so agent markup looks the same in either
 * place. A section heading is added only when something was written.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;

namespace Cyvoto.Client.App.Helpers;

public static class FhirProvenanceRenderingHelper
{
    public static HtmlString Entities(List<Provenance.EntityComponent> entities)
    {
        var returnVal = new StringBuilder();

        if (entities != null && entities.Any())
        {
            foreach (var data in entities)
            {
                if (data == null) continue;

                // A break separates each entity from earlier output; none is added before the
                // first entity, because the builder is still empty then.
                if (returnVal.Length > 0)
                    returnVal.Append("<br/>");

                if (data.Role.HasValue)
                    returnVal.Append($"<span class='label'>Role:</span> {FhirRenderingHelper.DataTypeObjectToString(data.Role)}").Append("<br/>");

                if (data.Agent != null && data.Agent.Any())
                {
                    foreach (var agent in data.Agent)
                    {
                        if (agent == null) continue;
                        // Agents get the same separator, added whenever anything precedes them,
                        // including the entity's own Role line.
                        if (returnVal.Length > 0)
                            returnVal.Append($"<br/>");

                        returnVal.Append(AgentStr(agent));
                    }
                }

                if (data.What != null)
                    returnVal.Append(FhirRenderingHelper.ResourceAsString(data.What));

                returnVal.Append(FhirRenderingHelper.AddAnyExtensions(data.Extension)).Append("<br/>");
            }

            if (returnVal.Length > 0)
                returnVal.Insert(0, $"<h3>Entities</h3>").Append("<br/>");

            FhirRenderingHelper.TidyUpNewLines(returnVal);
        }

        return new HtmlString(returnVal.ToString());
    }


    /// <summary>
    /// Formats one agent as its type, one line per role, the who and on-behalf-of references, and
    /// its extensions, ending with a break. The agent must be non-null; both callers skip null
    /// agents before calling this.
    /// </summary>
    private static string AgentStr(Provenance.AgentComponent agent)
    {
        var returnVal = new StringBuilder();

        if (agent.Type != null)
            returnVal.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(agent.Type)}").Append("<br/>");

        if (agent.Role != null)
        {
            foreach (var item in agent.Role)
                returnVal.Append($"<span class='label'>Role:</span> {FhirRenderingHelper.DataTypeObjectToString(item)}").Append("<br/>");
        }

        if (agent.Who != null)
            returnVal.Append(FhirRenderingHelper.ResourceAsString(agent.Who));

        if (agent.OnBehalfOf != null)
            returnVal.Append(FhirRenderingHelper.ResourceAsString(agent.OnBehalfOf));

        returnVal.Append(FhirRenderingHelper.AddAnyExtensions(agent.Extension)).Append("<br/>");

        return returnVal.ToString();
    }


    /// <summary>
    /// Only a null list is rejected here. An empty list falls through, leaves the builder empty,
    /// adds no heading and still calls TidyUpNewLines.
    /// </summary>
    public static HtmlString Agents(List<Provenance.AgentComponent> agents)
    {
        var returnVal = new StringBuilder();

        if (agents != null)
        {

            foreach (var data in agents)
            {
                if (data == null) continue;

                if (returnVal.Length > 0)
                    returnVal.Append("<br/>");

                returnVal.Append(AgentStr(data));
            }

            // The heading is inserted at index 0 only if at least one agent was rendered; a list
            // holding only nulls leaves the output empty.
            if (returnVal.Length > 0)
                returnVal.Insert(0, $"<h3>Agents</h3>").Append("<br/>");

            FhirRenderingHelper.TidyUpNewLines(returnVal);
        }

        return new HtmlString(returnVal.ToString());
    }
}
