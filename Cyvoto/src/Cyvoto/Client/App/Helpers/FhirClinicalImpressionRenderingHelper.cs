/*
 * Renders two parts of a FHIR ClinicalImpression, investigations and findings, as HTML fragments.
 * Both use the same build, heading, tidy and wrap pattern as the ClaimResponse helpers, and both
 * skip null entries. Each non-null entry always ends with its extension output and "<br/>", so one
 * such entry is enough to make the heading appear.
 */
using Microsoft.AspNetCore.Html;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{

    public static class FhirClinicalImpressionRenderingHelper
    {
        public static HtmlString Investigation(List<Hl7.Fhir.Model.ClinicalImpression.InvestigationComponent> investigation)
        {
            var sb = new StringBuilder();
            if (investigation != null && investigation.Any())
            {
                foreach (var inv in investigation)
                {
                    if (inv != null)
                    {
                        if (inv.Code != null)
                        {
                            sb.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(inv.Code)}").Append("<br/>");
                        }
                        // The first test is on Item, but the second asks whether the investigation
                        // component itself enumerates any elements, not whether the Item list has
                        // entries.
                        if (inv.Item != null && inv.EnumerateElements().Any())
                        {
                            foreach (var item in inv.Item)
                            {
                                // Each referenced item is rendered by ResourceAsString with no
                                // label.
                                sb.Append($"{FhirRenderingHelper.ResourceAsString(item)}");
                            }
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(inv.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Investigation</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }


        public static HtmlString Finding(List<Hl7.Fhir.Model.ClinicalImpression.FindingComponent> finding)
        {
            var sb = new StringBuilder();
            if (finding != null && finding.Any())
            {
                foreach (var fin in finding)
                {
                    if (fin != null)
                    {
                        if (fin.ItemCodeableConcept != null)
                        {
                            sb.Append($"<span class='label'>Item Codeable Concept:</span> {FhirRenderingHelper.DataTypeObjectToString(fin.ItemCodeableConcept)}").Append("<br/>");
                        }
                        if (fin.ItemReference != null)
                        {
                            sb.Append($"{FhirRenderingHelper.ResourceAsString(fin.ItemReference)}");
                        }
                        // Basis is shown under the label "Item Basis".
                        if (fin.Basis != null)
                        {
                            sb.Append($"<span class='label'>Item Basis:</span> {FhirRenderingHelper.DataTypeObjectToString(fin.Basis)}").Append("<br/>");
                        }
                        // This runs for every non-null finding, so the closing break also
                        // separates consecutive findings.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(fin.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Finding</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
    }
}
