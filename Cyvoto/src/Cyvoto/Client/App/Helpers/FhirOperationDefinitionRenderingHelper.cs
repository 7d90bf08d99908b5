/*
 * Renders the resource types and parameters of an OperationDefinition as HTML. ResourceTypes joins
 * the types into a single labelled line. Parameters hands the list to ParametersStr, which writes
 * each parameter's labelled fields. ParametersStr calls itself on a parameter's Part list, so
 * nested parameters appear inside their parent, before the parent's extensions. Parameters then
 * adds the single 'Parameters' heading and runs FhirRenderingHelper.TidyUpNewLines once over the
 * whole nested result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Helper class for rendering Fhir OperationDefinition
    /// </summary>
    public static class FhirOperationDefinitionRenderingHelper
    {
        /// <summary>
        /// Renders Resource
        /// </summary>
        public static HtmlString ResourceTypes(IEnumerable<Hl7.Fhir.Model.ResourceType?> types)
        {
            var sb = new StringBuilder();

            // types is enumerated without a null check, so callers must pass a sequence; an empty
            // sequence returns an empty HtmlString with no heading.
            if (types.Any())
            {
                // String.Join turns each enum value into its member name, and a null entry becomes
                // an empty string. For example, [Patient, null, Encounter] gives 'Patient, ,
                // Encounter'.
                var str = String.Join(", ", types);
                sb.Append($"<span class='label'>Resource Types:</span> {str}").Append("<br/>");
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Renders Paramaters
        /// </summary>
        public static String ParametersStr(List<Hl7.Fhir.Model.OperationDefinition.ParameterComponent> paramaters, Boolean subParamaters)
        {
            var sb = new StringBuilder();
            if (paramaters != null && paramaters.Any())
            {
                foreach (var p in paramaters)
                {
                    if (p != null)
                    {
                        // sb is local to each call, so this tests whether an earlier parameter in
                        // the same list was already written. Later siblings are separated by a
                        // break, while the first entry of a nested list (subParamaters true) is
                        // preceded by the bold 'Sub Parameters' title instead. Example: A with
                        // parts A1 and A2 yields A's fields, the title, A1, a break, A2, then A's
                        // extensions.
                        if (sb.Length > 0)
                        {
                            sb.Append("<br/>");
                        }
                        else if (subParamaters)
                        {
                            sb.Append("<br/><b>Sub Parameters</b><br/>");
                        }
                        if (p.Name != null)
                        {
                            sb.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Name)}").Append("<br/>");
                        }
                        if (p.Type != null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Type)}").Append("<br/>");
                        }
                        if (p.SearchType != null)
                        {
                            sb.Append($"<span class='label'>Search Type:</span> {FhirRenderingHelper.DataTypeObjectToString(p.SearchType)}").Append("<br/>");
                        }
                        if (p.Use != null)
                        {
                            sb.Append($"<span class='label'>Use:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Use)}").Append("<br/>");
                        }
                        if (p.Min != null)
                        {
                            sb.Append($"<span class='label'>Min:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Min)}").Append("<br/>");
                        }
                        if (p.Max != null)
                        {
                            sb.Append($"<span class='label'>Max:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Max)}").Append("<br/>");
                        }
                        if (p.Documentation != null)
                        {
                            sb.Append($"<span class='label'>Documentation:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Documentation)}").Append("<br/>");
                        }
                        if (p.TargetProfile != null && p.TargetProfile.Any())
                        {
                            // The whole TargetProfile list is passed to DataTypeObjectToString at
                            // once, so all profiles share a single label line rather than one line
                            // each.
                            sb.Append($"<span class='label'>Target Profile:</span> {FhirRenderingHelper.DataTypeObjectToString(p.TargetProfile)}").Append("<br/>");
                        }
                        // Binding is optional; the null-conditional access skips both binding
                        // lines when it is absent, so Binding is only dereferenced inside the
                        // interpolation once it is known to be set.
                        if (p.Binding?.Strength != null)
                        {
                            sb.Append($"<span class='label'>Binding Strength:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Binding.Strength)}").Append("<br/>");
                        }
                        if (p.Binding?.ValueSet != null)
                        {
                            sb.Append($"<span class='label'>Binding ValueSet:</span> {FhirRenderingHelper.DataTypeObjectToString(p.Binding.ValueSet)}").Append("<br/>");
                        }
                        if (p.Part != null && p.Part.Any())
                        {
                            // Recurses with subParamaters true, and the nested output lands before
                            // this parameter's extensions; the recursion goes as deep as the Part
                            // lists are nested.
                            sb.Append(ParametersStr(p.Part, true));
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(p.Extension)).Append("<br/>");
                    }
                }
            }
            // Returns a plain string with no heading, so the recursive call can embed it inside a
            // parent parameter.
            return sb.ToString();
        }
        /// <summary>
        /// Renders the top-level parameter list under one 'Parameters' heading; nested parts get no
        /// heading of their own, only the 'Sub Parameters' title from ParametersStr.
        /// </summary>
        public static HtmlString Parameters(List<Hl7.Fhir.Model.OperationDefinition.ParameterComponent> paramaters)
        {
            var sb = new StringBuilder();
            if (paramaters != null && paramaters.Any())
            {
                sb.Append(ParametersStr(paramaters, false));
                // If every parameter is null, ParametersStr returns an empty string, the heading
                // is skipped and the result is an empty HtmlString.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Parameters</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }
    }
}
