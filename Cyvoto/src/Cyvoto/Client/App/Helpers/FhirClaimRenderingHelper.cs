/*
 * Renders parts of a FHIR Claim (payee, related claims, care team, supporting info, diagnoses,
 * procedures, insurance, accident and line items) as HTML fragments for display. Every method
 * follows one pattern: a fresh StringBuilder, a labelled line ending in "<br/>" for each field
 * that is set, the extensions of the component, then an h3 heading inserted at the front and a
 * call to TidyUpNewLines. Values are turned into text by the SolneNix.Common.Helpers extension
 * methods, and the result is wrapped in an HtmlString. The methods share no state and may be
 * called in any order. A null argument, or a null or empty list, gives an empty HtmlString.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Html;
using Hl7.Fhir.Model;
using SolneNix.Common.Helpers;
using static Hl7.Fhir.Model.Claim;

namespace Cyvoto.Client.App.Helpers;

/// <summary>
/// Stateless and static, so one method can be called per Claim section from any view without setup.
/// Each method returns a standalone fragment that carries its own heading.
/// </summary>
public static class FhirClaimRenderingHelper
{
    /// <summary>
    /// Renders a single payee rather than a list, so there is no loop. Type is written as a
    /// labelled line, and Party is appended as whatever ResourceAsString returns, with no label
    /// added here.
    /// </summary>
    public static HtmlString Payee(PayeeComponent payee)
    {
        var sb = new StringBuilder();
        // A null payee skips everything, including the heading and TidyUpNewLines, so the caller
        // gets an empty HtmlString rather than a bare heading.
        if (payee != null)
        {
            if (payee.Type != null)
            {
                sb.Append($"<span class='label'>Type:</span> {payee.Type.DataTypeObjectToString()}").Append("<br/>");
            }
            if (payee.Party != null)
            {
                sb.Append(payee.Party.ResourceAsString());
            }
            // The "<br/>" is appended whatever AddAnyExtensions returns, so the builder is never
            // empty after this line when payee is non-null.
            sb.Append(payee.Extension.AddAnyExtensions()).Append("<br/>");
            // Because the line above always adds "<br/>", this test passes for any non-null payee,
            // so the "Payee" heading appears even when Type, Party and extensions are all absent.
            if (sb.Length > 0)
            {
                // Insert at index 0 puts the heading in front of everything already built, so it
                // must run after all fields are appended. The trailing "<br/>" closes the section.
                sb.Insert(0, "<h3>Payee</h3>").Append("<br/>");
            }
            // TidyUpNewLines runs once on the finished text, after the heading is in place, so it
            // sees the whole fragment including the leading h3.
            sb.TidyUpNewLines();
        }
        // HtmlString marks the text as ready-made markup, so Razor writes it out as it stands.
        // Nothing in this method HTML-encodes the values it inserts.
        return new HtmlString(sb.ToString());
    }
    /// <summary>
    /// Renders each related-claim entry in list order, one block after another under a single
    /// "Related" heading. For each entry it writes the claim reference, the relationship, the
    /// reference identifier and the extensions.
    /// </summary>
    public static HtmlString Relateds(List<RelatedClaimComponent> relateds)
    {
        var sb = new StringBuilder();
        // A null or empty list returns an empty HtmlString without calling TidyUpNewLines.
        if ((relateds != null) && relateds.Any())
        {
            foreach (var relComp in relateds)
            {
                // Null entries are skipped outright, so they add neither fields nor the trailing
                // "<br/>". If every entry is null the builder stays empty and the heading test
                // below fails.
                if (relComp != null)
                {
                    if (relComp.Claim != null)
                    {
                        sb.Append(relComp.Claim.ResourceAsString());
                    }
                    if (relComp.Relationship != null)
                    {
                        sb.Append($"<span class='label'>Relationship:</span> {relComp.Relationship.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (relComp.Reference != null)
                    {
                        // The string "Reference" is passed to IdentifierAsString here, whereas
                        // Insurances calls it with no argument and wraps the result in its own
                        // label span.
                        sb.Append(relComp.Reference.IdentifierAsString("Reference"));
                    }
                    // The "<br/>" after each entry's extensions separates one related claim from
                    // the next in the output.
                    sb.Append(relComp.Extension.AddAnyExtensions()).Append("<br/>");
                }
            }
            // Unlike Payee, this test can fail: with a non-empty list of only null entries nothing
            // was appended, so no "Related" heading is added.
            if (sb.Length > 0)
            {
                sb.Insert(0, "<h3>Related</h3>").Append("<br/>");
            }
            sb.TidyUpNewLines();
        }
        return new HtmlString(sb.ToString());
    }
    /// <summary>
    /// Renders each care-team member in order. Sequence and Responsible are value-type properties
    /// checked with HasValue, while Provider, Role and Qualification are checked against null.
    /// </summary>
    public static HtmlString CareTeams(List<CareTeamComponent> careTeams)
    {
        var sb = new StringBuilder();
        if ((careTeams != null) && careTeams.Any())
        {
            foreach (var careTeam in careTeams)
            {
                if (careTeam != null)
                {
                    // Sequence is tested with HasValue rather than != null, so an unset sequence
                    // is left out instead of printing an empty label.
                    if (careTeam.Sequence.HasValue)
                    {
                        sb.Append($"<span class='label'>Sequence:</span> {careTeam.Sequence.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (careTeam.Provider != null)
                    {
                        sb.Append(careTeam.Provider.ResourceAsString());
                    }
                    // Responsible is checked with HasValue, so an explicit false value is still
                    // rendered and only an unset one is skipped.
                    if (careTeam.Responsible.HasValue)
                    {
                        sb.Append($"<span class='label'>Responsible:</span> {careTeam.Responsible.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (careTeam.Role != null)
                    {
                        sb.Append($"<span class='label'>Role:</span> {careTeam.Role.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (careTeam.Qualification != null)
                    {
                        sb.Append($"<span class='label'>Qualification:</span> {careTeam.Qualification.DataTypeObjectToString()}").Append("<br/>");
                    }
                    sb.Append(careTeam.Extension.AddAnyExtensions()).Append("<br/>");
                }
            }
            if (sb.Length > 0)
            {
                sb.Insert(0, "<h3>Care Teams</h3>").Append("<br/>");
            }
            sb.TidyUpNewLines();
        }
        return new HtmlString(sb.ToString());
    }
    /// <summary>
    /// Renders each supporting-information entry with up to six labelled fields in a fixed order:
    /// Sequence, Category, Code, Timing, Value and Reason, followed by extensions.
    /// </summary>
    public static HtmlString SupportingInfos(List<SupportingInformationComponent> supportingInfo)
    {
        var sb = new StringBuilder();
        if ((supportingInfo != null) && supportingInfo.Any())
        {
            foreach (var infoComp in supportingInfo)
            {
                if (infoComp != null)
                {
                    if (infoComp.Sequence.HasValue)
                    {
                        sb.Append($"<span class='label'>Sequence:</span> {infoComp.Sequence.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (infoComp.Category != null)
                    {
                        sb.Append($"<span class='label'>Category:</span> {infoComp.Category.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (infoComp.Code != null)
                    {
                        sb.Append($"<span class='label'>Code:</span> {infoComp.Code.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (infoComp.Timing != null)
                    {
                        sb.Append($"<span class='label'>Timing:</span> {infoComp.Timing.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (infoComp.Value != null)
                    {
                        sb.Append($"<span class='label'>Value:</span> {infoComp.Value.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (infoComp.Reason != null)
                    {
                        sb.Append($"<span class='label'>Reason:</span> {infoComp.Reason.DataTypeObjectToString()}").Append("<br/>");
                    }
                    sb.Append(infoComp.Extension.AddAnyExtensions()).Append("<br/>");
                }
            }
            if (sb.Length > 0)
            {
                sb.Insert(0, "<h3>Supporting Info</h3>").Append("<br/>");
            }
            sb.TidyUpNewLines();
        }
        return new HtmlString(sb.ToString());
    }
    /// <summary>
    /// Renders each diagnosis entry. The Diagnosis value itself goes through
    /// ComplexDataTypeAsString, while the other fields use DataTypeObjectToString.
    /// </summary>
    public static HtmlString Diagnosises(List<DiagnosisComponent> diagnosis)
    {
        var sb = new StringBuilder();
        if ((diagnosis != null) && diagnosis.Any())
        {
            foreach (var dComp in diagnosis)
            {
                if (dComp != null)
                {
                    if (dComp.Sequence.HasValue)
                    {
                        sb.Append($"<span class='label'>Sequence:</span> {dComp.Sequence.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (dComp.Diagnosis != null)
                    {
                        // ComplexDataTypeAsString is used for this field instead of
                        // DataTypeObjectToString, the same choice Procedures makes for Procedure
                        // and Accident and Items make for Location.
                        sb.Append($"<span class='label'>Diagnosis:</span> {dComp.Diagnosis.ComplexDataTypeAsString()}").Append("<br/>");
                    }
                    if (dComp.Type != null)
                    {
                        sb.Append($"<span class='label'>Type:</span> {dComp.Type.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (dComp.OnAdmission != null)
                    {
                        sb.Append($"<span class='label'>On Admission:</span> {dComp.OnAdmission.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (dComp.PackageCode != null)
                    {
                        sb.Append($"<span class='label'>Package Code:</span> {dComp.PackageCode.DataTypeObjectToString()}").Append("<br/>");
                    }
                    sb.Append(dComp.Extension.AddAnyExtensions()).Append("<br/>");
                }
            }
            if (sb.Length > 0)
            {
                sb.Insert(0, "<h3>Diagnosis</h3>").Append("<br/>");
            }
            sb.TidyUpNewLines();
        }
        return new HtmlString(sb.ToString());
    }
    /// <summary>
    /// Renders each procedure entry, including its Udi references as a bold-headed sub-list placed
    /// after the labelled fields and before the extensions.
    /// </summary>
    public static HtmlString Procedures(List<ProcedureComponent> procedures)
    {
        var sb = new StringBuilder();
        if ((procedures != null) && procedures.Any())
        {
            foreach (var pComp in procedures)
            {
                if (pComp != null)
                {
                    if (pComp.Sequence.HasValue)
                    {
                        sb.Append($"<span class='label'>Sequence:</span> {pComp.Sequence.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (pComp.Type != null)
                    {
                        sb.Append($"<span class='label'>Type:</span> {pComp.Type.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (pComp.Date != null)
                    {
                        sb.Append($"<span class='label'>Date:</span> {pComp.Date.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (pComp.Procedure != null)
                    {
                        sb.Append($"<span class='label'>Procedure:</span> {pComp.Procedure.ComplexDataTypeAsString()}").Append("<br/>");
                    }
                    // The Udi block is written only for a non-empty list, so an empty list
                    // produces no stray "Udi" heading.
                    if ((pComp.Udi != null) && pComp.Udi.Any())
                    {
                        // Adds a blank line before the "Udi" caption when anything precedes it,
                        // which includes earlier procedures. Only at the very start of an empty
                        // builder is it left out.
                        if (sb.Length > 0)
                        {
                            sb.Append("<br/>");
                        }
                        sb.Append("<b>Udi</b>").Append("<br/>");
                        foreach (var uComp in pComp.Udi)
                        {
                            if (uComp != null)
                            {
                                sb.Append(uComp.ResourceAsString());
                            }
                        }
                    }
                    sb.Append(pComp.Extension.AddAnyExtensions()).Append("<br/>");
                }
            }
            if (sb.Length > 0)
            {
                sb.Insert(0, "<h3>Procedures</h3>").Append("<br/>");
            }
            sb.TidyUpNewLines();
        }
        return new HtmlString(sb.ToString());
    }
    /// <summary>
    /// Renders each insurance entry. Coverage and ClaimResponse are appended as the output of
    /// ResourceAsString with no label of their own, while the other fields get a label span.
    /// </summary>
    public static HtmlString Insurances(List<InsuranceComponent> insurance)
    {
        var sb = new StringBuilder();
        if ((insurance != null) && insurance.Any())
        {
            foreach (var insComp in insurance)
            {
                if (insComp != null)
                {
                    if (insComp.Sequence.HasValue)
                    {
                        sb.Append($"<span class='label'>Sequence:</span> {insComp.Sequence.DataTypeObjectToString()}").Append("<br/>");
                    }
                    // Focal is checked with HasValue, so a focal value of false is still shown;
                    // only an unset one is omitted.
                    if (insComp.Focal.HasValue)
                    {
                        sb.Append($"<span class='label'>Focal:</span> {insComp.Focal.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (insComp.Identifier != null)
                    {
                        sb.Append($"<span class='label'>Role:</span> {insComp.Identifier.IdentifierAsString()}").Append("<br/>");
                    }
                    if (insComp.Coverage != null)
                    {
                        sb.Append(insComp.Coverage.ResourceAsString());
                    }
                    if (insComp.BusinessArrangement != null)
                    {
                        sb.Append($"<span class='label'>Business Arrangement:</span> {insComp.BusinessArrangement.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (insComp.PreAuthRef != null)
                    {
                        sb.Append($"<span class='label'>Pre Auth Ref:</span> {insComp.PreAuthRef.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (insComp.ClaimResponse != null)
                    {
                        sb.Append(insComp.ClaimResponse.ResourceAsString());
                    }
                    sb.Append(insComp.Extension.AddAnyExtensions()).Append("<br/>");
                }
            }
            if (sb.Length > 0)
            {
                sb.Insert(0, "<h3>Insurance</h3>").Append("<br/>");
            }
            sb.TidyUpNewLines();
        }
        return new HtmlString(sb.ToString());
    }
    /// <summary>
    /// Renders the single accident component. As in Payee, the unconditional "&lt;br/&gt;" after
    /// extensions means a non-null accident always gets the "Accident" heading, even when Date,
    /// Type and Location are all unset.
    /// </summary>
    public static HtmlString Accident(AccidentComponent accident)
    {
        var sb = new StringBuilder();
        if (accident != null)
        {
            if (accident.Date != null)
            {
                sb.Append($"<span class='label'>Date:</span> {accident.Date.DataTypeObjectToString()}").Append("<br/>");
            }
            if (accident.Type != null)
            {
                sb.Append($"<span class='label'>Type:</span> {accident.Type.DataTypeObjectToString()}").Append("<br/>");
            }
            if (accident.Location != null)
            {
                sb.Append($"<span class='label'>Location:</span> {accident.Location.ComplexDataTypeAsString()}").Append("<br/>");
            }
            sb.Append(accident.Extension.AddAnyExtensions()).Append("<br/>");
            if (sb.Length > 0)
            {
                sb.Insert(0, "<h3>Accident</h3>").Append("<br/>");
            }
            sb.TidyUpNewLines();
        }
        return new HtmlString(sb.ToString());
    }
    /// <summary>
    /// Renders claim line items and nests their details and sub-details inside them. Per item the
    /// order is: the labelled fields, Udi and Encounter sub-lists, then every Detail (each with its
    /// own SubDetails), and the item's own extensions last, so those extensions come after all of
    /// its details in the output.
    /// </summary>
    public static HtmlString Items(List<ItemComponent> items)
    {
        var sb = new StringBuilder();
        if ((items != null) && items.Any())
        {
            foreach (var itemComp in items)
            {
                if (itemComp != null)
                {
                    if (itemComp.Sequence.HasValue)
                    {
                        sb.Append($"<span class='label'>Sequence:</span> {itemComp.Sequence.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (itemComp.CareTeamSequence != null)
                    {
                        // The four sequence lists (care team, diagnosis, procedure, information)
                        // go through AppendParam with the label and value as separate arguments.
                        // Unlike the other fields, no "<br/>" is appended here.
                        sb.AppendParam("<span class='label'>Care Team Sequence:</span>", itemComp.CareTeamSequence.DataTypeObjectToString());
                    }
                    if (itemComp.DiagnosisSequence != null)
                    {
                        sb.AppendParam("<span class='label'>Diagnosis Sequence:</span>", itemComp.DiagnosisSequence.DataTypeObjectToString());
                    }
                    if (itemComp.ProcedureSequence != null)
                    {
                        sb.AppendParam("<span class='label'>Procedure Sequence:</span>", itemComp.ProcedureSequence.DataTypeObjectToString());
                    }
                    if (itemComp.InformationSequence != null)
                    {
                        sb.AppendParam("<span class='label'>Information Sequence:</span>", itemComp.InformationSequence.DataTypeObjectToString());
                    }
                    if (itemComp.Revenue != null)
                    {
                        sb.Append($"<span class='label'>Revenue:</span> {itemComp.Revenue.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (itemComp.Category != null)
                    {
                        sb.Append($"<span class='label'>Category:</span> {itemComp.Category.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (itemComp.ProductOrService != null)
                    {
                        sb.Append($"<span class='label'>Product Or Service:</span> {itemComp.ProductOrService.DataTypeObjectToString()}").Append("<br/>");
                    }
                    // Modifier, ProgramCode and SubSite are lists, so each element gets its own
                    // labelled line. For example, two modifiers produce two "Modifier:" lines.
                    if (itemComp.Modifier != null)
                    {
                        foreach (var modComp in itemComp.Modifier)
                        {
                            sb.Append($"<span class='label'>Modifier:</span> {modComp.DataTypeObjectToString()}").Append("<br/>");
                        }
                    }
                    if (itemComp.ProgramCode != null)
                    {
                        foreach (var progComp in itemComp.ProgramCode)
                        {
                            sb.Append($"<span class='label'>Program Code:</span> {progComp.DataTypeObjectToString()}").Append("<br/>");
                        }
                    }
                    if (itemComp.Serviced != null)
                    {
                        sb.Append($"<span class='label'>Serviced:</span> {itemComp.Serviced.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (itemComp.Location != null)
                    {
                        sb.Append($"<span class='label'>Location:</span> {itemComp.Location.ComplexDataTypeAsString()}").Append("<br/>");
                    }
                    if (itemComp.Quantity != null)
                    {
                        sb.Append($"<span class='label'>Quantity:</span> {itemComp.Quantity.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (itemComp.UnitPrice != null)
                    {
                        sb.Append($"<span class='label'>Unit Price:</span> {itemComp.UnitPrice.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (itemComp.Factor.HasValue)
                    {
                        sb.Append($"<span class='label'>Factor:</span> {itemComp.Factor.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (itemComp.Net != null)
                    {
                        sb.Append($"<span class='label'>Net:</span> {itemComp.Net.DataTypeObjectToString()}").Append("<br/>");
                    }
                    // Same Udi layout as in Procedures: a blank line when the builder already
                    // holds text, a bold "Udi" caption, then each non-null reference appended in
                    // turn.
                    if ((itemComp.Udi != null) && itemComp.Udi.Any())
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append("<br/>");
                        }
                        sb.Append("<b>Udi</b>").Append("<br/>");
                        foreach (var uComp in itemComp.Udi)
                        {
                            if (uComp != null)
                            {
                                sb.Append(uComp.ResourceAsString());
                            }
                        }
                    }
                    if (itemComp.BodySite != null)
                    {
                        sb.Append($"<span class='label'>Body Site:</span> {itemComp.BodySite.DataTypeObjectToString()}").Append("<br/>");
                    }
                    if (itemComp.SubSite != null)
                    {
                        foreach (var subSiteComp in itemComp.SubSite)
                        {
                            sb.Append($"<span class='label'>Sub Site:</span> {subSiteComp.DataTypeObjectToString()}").Append("<br/>");
                        }
                    }
                    // Encounter references use the same layout as Udi: a blank line when text
                    // precedes them, a bold "Encounter" caption, then one ResourceAsString result
                    // per non-null reference.
                    if ((itemComp.Encounter != null) && itemComp.Encounter.Any())
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append("<br/>");
                        }
                        sb.Append("<b>Encounter</b>").Append("<br/>");
                        foreach (var eComp in itemComp.Encounter)
                        {
                            if (eComp != null)
                            {
                                sb.Append(eComp.ResourceAsString());
                            }
                        }
                    }
                    // Details are walked by index rather than foreach because the index is needed
                    // to number them in the caption below.
                    if ((itemComp.Detail != null) && itemComp.Detail.Any())
                    {
                        for (int i = 0; i < itemComp.Detail.Count(); i++)
                        {
                            var detComp = itemComp.Detail[i];
                            // The 1-based number is shown only when there is more than one detail.
                            // With three details the captions are "Detail 1", "Detail 2" and
                            // "Detail 3"; a single detail is captioned "Detail " with no number.
                            sb.Append($"<b>Detail {(itemComp.Detail.Count() > 1 ? i + 1 : "")}</b>").Append("<br/>");
                            if (detComp.Sequence.HasValue)
                            {
                                sb.Append($"<span class='label'>Sequence:</span> {detComp.Sequence.DataTypeObjectToString()}").Append("<br/>");
                            }
                            if (detComp.Category != null)
                            {
                                sb.Append($"<span class='label'>Category:</span> {detComp.Category.DataTypeObjectToString()}").Append("<br/>");
                            }
                            if (detComp.ProductOrService != null)
                            {
                                sb.Append($"<span class='label'>Product Or Service:</span> {detComp.ProductOrService.DataTypeObjectToString()}").Append("<br/>");
                            }
                            if (detComp.Modifier != null)
                            {
                                foreach (var modComp in detComp.Modifier)
                                {
                                    sb.Append($"<span class='label'>Modifier:</span> {modComp.DataTypeObjectToString()}").Append("<br/>");
                                }
                            }
                            if (detComp.ProgramCode != null)
                            {
                                foreach (var progComp in detComp.ProgramCode)
                                {
                                    sb.Append($"<span class='label'>Program Code:</span> {progComp.DataTypeObjectToString()}").Append("<br/>");
                                }
                            }
                            if (detComp.Quantity != null)
                            {
                                sb.Append($"<span class='label'>Quantity:</span> {detComp.Quantity.DataTypeObjectToString()}").Append("<br/>");
                            }
                            if (detComp.UnitPrice != null)
                            {
                                sb.Append($"<span class='label'>Unit Price:</span> {detComp.UnitPrice.DataTypeObjectToString()}").Append("<br/>");
                            }
                            if (detComp.Factor.HasValue)
                            {
                                sb.Append($"<span class='label'>Factor:</span> {detComp.Factor.DataTypeObjectToString()}").Append("<br/>");
                            }
                            if (detComp.Net != null)
                            {
                                sb.Append($"<span class='label'>Net:</span> {detComp.Net.DataTypeObjectToString()}").Append("<br/>");
                            }
                            if ((detComp.Udi != null) && detComp.Udi.Any())
                            {
                                if (sb.Length > 0)
                                {
                                    sb.Append("<br/>");
                                }
                                sb.Append("<b>Udi</b>").Append("<br/>");
                                foreach (var uComp in detComp.Udi)
                                {
                                    if (uComp != null)
                                    {
                                        sb.Append(uComp.ResourceAsString());
                                    }
                                }
                            }
                            // Sub-details are nested inside their detail, so all of a detail's
                            // sub-details appear right after its own fields and before the next
                            // detail's caption.
                            if ((detComp.SubDetail != null) && detComp.SubDetail.Any())
                            {
                                for (int x = 0; x < detComp.SubDetail.Count(); x++)
                                {
                                    var subDetComp = detComp.SubDetail[x];
                                    // A null sub-detail is skipped, including its caption. The
                                    // numbering still uses the index x, so skipping entry 2 of 3
                                    // leaves captions "Sub Detail 1" and "Sub Detail 3".
                                    if (subDetComp != null)
                                    {
                                        // Numbered the same way as details: the index x plus one,
                                        // shown only when the detail has more than one sub-detail.
                                        sb.Append($"<b>Sub Detail {(detComp.SubDetail.Count() > 1 ? x + 1 : "")}</b>").Append("<br/>");
                                        if (subDetComp.Sequence.HasValue)
                                        {
                                            sb.Append($"<span class='label'>Sequence:</span> {subDetComp.Sequence.DataTypeObjectToString()}").Append("<br/>");
                                        }
                                        if (subDetComp.Category != null)
                                        {
                                            sb.Append($"<span class='label'>Category:</span> {subDetComp.Category.DataTypeObjectToString()}").Append("<br/>");
                                        }
                                        if (subDetComp.ProductOrService != null)
                                        {
                                            sb.Append($"<span class='label'>Product Or Service:</span> {subDetComp.ProductOrService.DataTypeObjectToString()}").Append("<br/>");
                                        }
                                        if (subDetComp.Modifier != null)
                                        {
                                            foreach (var modComp in subDetComp.Modifier)
                                            {
                                                sb.Append($"<span class='label'>Modifier:</span> {modComp.DataTypeObjectToString()}").Append("<br/>");
                                            }
                                        }
                                        if (subDetComp.ProgramCode != null)
                                        {
                                            foreach (var progComp in subDetComp.ProgramCode)
                                            {
                                                sb.Append($"<span class='label'>Program Code:</span> {progComp.DataTypeObjectToString()}").Append("<br/>");
                                            }
                                        }
                                        if (subDetComp.Quantity != null)
                                        {
                                            sb.Append($"<span class='label'>Quantity:</span> {subDetComp.Quantity.DataTypeObjectToString()}").Append("<br/>");
                                        }
                                        if (subDetComp.UnitPrice != null)
                                        {
                                            sb.Append($"<span class='label'>Unit Price:</span> {subDetComp.UnitPrice.DataTypeObjectToString()}").Append("<br/>");
                                        }
                                        if (subDetComp.Factor.HasValue)
                                        {
                                            sb.Append($"<span class='label'>Factor:</span> {subDetComp.Factor.DataTypeObjectToString()}").Append("<br/>");
                                        }
                                        if (subDetComp.Net != null)
                                        {
                                            sb.Append($"<span class='label'>Net:</span> {subDetComp.Net.DataTypeObjectToString()}").Append("<br/>");
                                        }
                                        if ((subDetComp.Udi != null) && subDetComp.Udi.Any())
                                        {
                                            if (sb.Length > 0)
                                            {
                                                sb.Append("<br/>");
                                            }
                                            sb.Append("<b>Udi</b>").Append("<br/>");
                                            foreach (var uComp in subDetComp.Udi)
                                            {
                                                if (uComp != null)
                                                {
                                                    sb.Append(uComp.ResourceAsString());
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The item's extensions and its closing "<br/>" come after all its details and
                    // sub-details, and that "<br/>" separates this item from the next.
                    sb.Append(itemComp.Extension.AddAnyExtensions()).Append("<br/>");
                }
            }
            // The "Items" heading is inserted only after every item is built, so it lands at index
            // 0 ahead of all items. With only null entries the builder is empty and the heading is
            // skipped.
            if (sb.Length > 0)
            {
                sb.Insert(0, "<h3>Items</h3>").Append("<br/>");
            }
            sb.TidyUpNewLines();
        }
        // Returns an empty HtmlString for a null or empty list. Otherwise it returns the tidied
        // markup for all items under one heading.
        return new HtmlString(sb.ToString());
    }
}
