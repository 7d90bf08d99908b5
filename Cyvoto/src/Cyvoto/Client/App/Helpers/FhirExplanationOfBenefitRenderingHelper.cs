/*
 * Renders the parts of a FHIR ExplanationOfBenefit resource as HTML fragments for display, with
 * one public method per component or component list. Each method fills a StringBuilder with a
 * labelled span and a break for every field that is set. Formatting of values, references,
 * identifiers, addresses and extensions is handed to FhirRenderingHelper. An h3 heading is
 * prepended only once the method knows something was written, then the builder is passed to
 * FhirRenderingHelper.TidyUpNewLines and wrapped in an HtmlString. No state is shared between
 * calls; the private AdjudicationAsString is reused by Adjudication and by the nested levels of
 * AddItem and Item, and null or empty input yields an empty HtmlString.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Hl7.Fhir.Model.ExplanationOfBenefit;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// The class is static and keeps no fields, so every method can be called from any view in any
    /// order; each call builds its own StringBuilder and returns a new HtmlString. Razor writes an
    /// HtmlString without encoding it again, so the text interpolated here reaches the page exactly
    /// as the FhirRenderingHelper calls return it, and these methods add no encoding of their own.
    /// </summary>
    public static class FhirExplanationOfBenefitRenderingHelper
    {
        #region Payee local functions
        /// <summary>
        /// Renders the single payee of the claim, and a null component returns an empty HtmlString
        /// with no heading. Type goes through DataTypeObjectToString with a label. Party is a
        /// reference handed to ResourceAsString and appended as returned, with no label or break
        /// added around it here.
        /// </summary>
        public static HtmlString Payee(ExplanationOfBenefit.PayeeComponent item)
        {
            StringBuilder sb = new StringBuilder();
            if (item is not null)
            {
                if (item.Type is not null)
                {
                    sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                }
                if (item.Party is not null)
                {
                    sb.Append(FhirRenderingHelper.ResourceAsString(item.Party));
                }
                // The extension output is followed by a break whether or not any extensions exist.
                // So for any non-null payee the builder is never empty at the length test below,
                // and the Payee heading is written even when Type and Party are both null.
                sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                if (sb.Length > 0)
                {
                    // The heading is inserted at index 0 only after the body is built, because
                    // whether to show it depends on what was written; the trailing break then
                    // separates this block from whatever the view renders next. Example: a payee
                    // with only Type set gives the heading, the Type line and its break, the
                    // extension text and its break, then the closing break.
                    sb.Insert(0, "<h3>Payee</h3>").Append("<br/>");
                }
                // Tidying runs last, on the whole fragment including the heading and closing
                // break, so every piece is already in place when the helper sees it.
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            // When item is null this is reached with an empty builder, so the caller gets an empty
            // HtmlString it can render without a stray heading.
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region Accident local functions
        /// <summary>
        /// Renders the accident details: date, type and location. Location can hold more than one
        /// type, and the tests below pick how to show it. A value of any other type is skipped
        /// without output, while the rest of the block still renders.
        /// </summary>
        public static HtmlString Accident(ExplanationOfBenefit.AccidentComponent item)
        {
            StringBuilder sb = new StringBuilder();
            if (item is not null)
            { 
                if(item is not null)
                {
                    if (item.Date is not null)
                    {
                        sb.Append($"<span class='label'>Date:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Date)}").Append("<br/>");
                    }
                    if (item.Type is not null)
                    {
                        sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                    }
                    if (item.Location is not null)
                    {
                        // A reference location is shown through ResourceAsString with no label,
                        // while an address gets a Location label and is formatted by
                        // FhirRenderingHelper.Address. The explicit casts cannot fail because the
                        // is test just before each one matched.
                        if (item.Location is ResourceReference)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString((ResourceReference)item.Location));
                        }
                        else if (item.Location is Address)
                        {
                            sb.Append($"<span class='label'>Location:</span> {FhirRenderingHelper.Address((Address)item.Location)}").Append("<br/>");
                        }

                    }
                    // As in Payee, the break after the extensions is unconditional. This makes the
                    // length test true for any non-null accident, so the Accident heading appears
                    // even when date, type and location are all absent.
                    sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    if (sb.Length > 0)
                    {
                        sb.Insert(0, "<h3>Accident</h3>").Append("<br/>");
                    }
                }
                // Tidying sits outside the inner block but inside the outer null test, so it runs
                // exactly once for each non-null accident.
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region Payment local functions
        /// <summary>
        /// Renders the payment summary. Each of the six fields is written only when non-null, in
        /// the fixed order type, adjustment, adjustment reason, date, amount, identifier, so the
        /// layout stays the same whichever fields a claim fills. Identifier is formatted by
        /// IdentifierAsString rather than by the generic formatter.
        /// </summary>
        public static HtmlString Payment(ExplanationOfBenefit.PaymentComponent item)
        {
            StringBuilder sb = new StringBuilder();
            if (item is not null)
            {
                if (item.Type is not null)
                {
                    sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                }
                if (item.Adjustment is not null)
                {
                    sb.Append($"<span class='label'>Adjustment:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Adjustment)}").Append("<br/>");
                }
                if (item.AdjustmentReason is not null)
                {
                    sb.Append($"<span class='label'>Adjustment Reason:</span> {FhirRenderingHelper.DataTypeObjectToString(item.AdjustmentReason)}").Append("<br/>");
                }
                if (item.Date is not null)
                {
                    sb.Append($"<span class='label'>Date:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Date)}").Append("<br/>");
                }
                if (item.Amount is not null)
                {
                    sb.Append($"<span class='label'>Amount:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Amount)}").Append("<br/>");
                }
                if (item.Identifier is not null)
                {
                    sb.Append($"<span class='label'>Identifier:</span> {FhirRenderingHelper.IdentifierAsString(item.Identifier)}").Append("<br/>");
                }
                // The break after the extensions guarantees a non-empty builder for a non-null
                // payment, so the heading test that follows always passes here.
                sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Payment</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region Related local functions
        /// <summary>
        /// Renders every related-claim entry under one Related heading. Entries are written back to
        /// back in list order, separated only by the break after each entry's extensions, and null
        /// entries produce no output. Claim goes through ResourceAsString and Reference through
        /// IdentifierAsString, and neither gets a label or break added here.
        /// </summary>
        public static HtmlString Related(List<ExplanationOfBenefit.RelatedClaimComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            // A null list and an empty list are handled alike: the loop does not run, tidying is
            // skipped and an empty HtmlString is returned.
            if (items is not null && items.Any())
            {
                foreach (ExplanationOfBenefit.RelatedClaimComponent item in items)
                {
                    if (item is not null)
                    {
                        if (item.Claim is not null)
                        {
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Claim));                            
                        }
                        if (item.Relationship is not null)
                        {
                            sb.Append($"<span class='label'>Relationship:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Relationship)}").Append("<br/>");
                        }
                        if (item.Reference is not null)
                        {
                            sb.Append(FhirRenderingHelper.IdentifierAsString(item.Reference));
                        }
                        // This break closes each entry, so it also separates consecutive related
                        // claims. Example: two entries with only Relationship set give
                        // Relationship line, break, extension text, break, and then the same
                        // sequence again.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }
                // Unlike in the single-component methods, this test can fail here. When the list
                // holds only null entries nothing was appended, so no Related heading is written.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Related</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region CareTeam local functions
        /// <summary>
        /// Renders each care team member in list order: sequence, provider reference, responsible
        /// value, role and qualification, then extensions. The heading is written once for the
        /// whole list, not once per member.
        /// </summary>
        public static HtmlString CareTeam(List<ExplanationOfBenefit.CareTeamComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            if (items is not null && items.Any())
            {
                foreach (ExplanationOfBenefit.CareTeamComponent item in items)
                {
                    if (item is not null)
                    {
                        if (item.Sequence is not null)
                        {
                            sb.Append($"<span class='label'>Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Sequence)}").Append("<br/>");
                        }
                        if (item.Provider is not null)
                        {
                            // Provider is a reference shown through ResourceAsString, so unlike
                            // the fields around it, it gets no Provider label from this method.
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Provider));                            
                        }
                        if (item.Responsible is not null)
                        {
                            sb.Append($"<span class='label'>Responsible:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Responsible)}").Append("<br/>");
                        }
                        if (item.Role is not null)
                        {
                            sb.Append($"<span class='label'>Role:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Role)}").Append("<br/>");
                        }
                        if (item.Qualification is not null)
                        {
                            sb.Append($"<span class='label'>Qualification:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Qualification)}").Append("<br/>");
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }
                // The Care Team heading appears whenever at least one entry was non-null, because
                // each such entry ends with an unconditional break.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Care Team</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region SupportingInfo local functions
        /// <summary>
        /// Renders supporting-information entries in list order under one Supporting Info heading.
        /// The per-entry fields are sequence, category, code, timing, value and reason, followed by
        /// extensions.
        /// </summary>
        public static HtmlString SupportingInfo(List<ExplanationOfBenefit.SupportingInformationComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            if (items is not null && items.Any())
            {
                foreach (ExplanationOfBenefit.SupportingInformationComponent item in items)
                {
                    if (item is not null)
                    {
                        if (item.Sequence is not null)
                        {
                            sb.Append($"<span class='label'>Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Sequence)}").Append("<br/>");
                        }
                        if (item.Category is not null)
                        {
                            sb.Append($"<span class='label'>Category:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Category)}").Append("<br/>");
                        }
                        if (item.Code is not null)
                        {
                            sb.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Code)}").Append("<br/>");
                        }
                        // Timing, Value and Reason are passed directly to DataTypeObjectToString
                        // whatever concrete type they hold. How each possible type is shown
                        // therefore depends entirely on that helper.
                        if (item.Timing is not null)
                        {
                            sb.Append($"<span class='label'>Timing:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Timing)}").Append("<br/>");
                        }
                        if (item.Value is not null)
                        {
                            sb.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Value)}").Append("<br/>");
                        }
                        if (item.Reason is not null)
                        {
                            sb.Append($"<span class='label'>Reason:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Reason)}").Append("<br/>");
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Supporting Info</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region Diagnosis local functions
        /// <summary>
        /// Renders each diagnosis entry in list order. Sequence, type, on-admission and package
        /// code use the generic formatter.
        /// </summary>
        public static HtmlString Diagnosis(List<ExplanationOfBenefit.DiagnosisComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            if (items is not null && items.Any())
            {
                foreach (ExplanationOfBenefit.DiagnosisComponent item in items)
                {
                    if (item is not null)
                    {
                        if (item.Sequence is not null)
                        {
                            sb.Append($"<span class='label'>Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Sequence)}").Append("<br/>");
                        }
                        // The diagnosis value is formatted by ComplexDataTypeAsString, the same
                        // helper Procedure uses for its procedure value, and not by
                        // DataTypeObjectToString like the other fields here.
                        if (item.Diagnosis is not null)
                        {
                            sb.Append($"<span class='label'>Diagnosis:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.Diagnosis)}").Append("<br/>");
                        }
                        if (item.Type is not null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }
                        if (item.OnAdmission is not null)
                        {
                            sb.Append($"<span class='label'>On Admission:</span> {FhirRenderingHelper.DataTypeObjectToString(item.OnAdmission)}").Append("<br/>");
                        }
                        if (item.PackageCode is not null)
                        {
                            sb.Append($"<span class='label'>Package Code:</span> {FhirRenderingHelper.DataTypeObjectToString(item.PackageCode)}").Append("<br/>");
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Diagnosis</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region Procedure local functions
        /// <summary>
        /// Renders each procedure entry in list order: sequence, type, date, the procedure value
        /// through ComplexDataTypeAsString, every UDI reference, and then extensions.
        /// </summary>
        public static HtmlString Procedure(List<ExplanationOfBenefit.ProcedureComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            if (items is not null && items.Any())
            {
                foreach (ExplanationOfBenefit.ProcedureComponent item in items)
                {
                    if (item is not null)
                    {
                        if (item.Sequence is not null)
                        {
                            sb.Append($"<span class='label'>Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Sequence)}").Append("<br/>");
                        }
                        if (item.Type is not null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }
                        if (item.Date is not null)
                        {
                            sb.Append($"<span class='label'>Date:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Date)}").Append("<br/>");
                        }
                        if(item.Procedure is not null)
                        {
                            sb.Append($"<span class='label'>Procedure:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.Procedure)}").Append("<br/>");
                        }
                        // Each UDI reference is appended in list order through ResourceAsString,
                        // with no label or separator added here. An empty Udi list passes the null
                        // test and adds nothing.
                        if(item.Udi is not null)
                        {
                            foreach (ResourceReference udi in item.Udi)
                            {
                                sb.Append(FhirRenderingHelper.ResourceAsString(udi));
                            }
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Procedure</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region Insurance local functions
        /// <summary>
        /// Renders each insurance entry: the focal value, the coverage reference and the
        /// prior-authorization value, then extensions. Null entries are skipped, and the heading
        /// appears once any entry is non-null.
        /// </summary>
        public static HtmlString Insurance(List<ExplanationOfBenefit.InsuranceComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            if (items is not null && items.Any())
            {
                foreach (ExplanationOfBenefit.InsuranceComponent item in items)
                {
                    if (item is not null)
                    {
                        if (item.Focal is not null)
                        {
                            sb.Append($"<span class='label'>Focal:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Focal)}").Append("<br/>");
                        }
                        if (item.Coverage is not null)
                        {
                            // The coverage reference is rendered by ResourceAsString with no label
                            // or break added around it here. It sits between the Focal and Pre
                            // Auth Ref lines.
                            sb.Append(FhirRenderingHelper.ResourceAsString(item.Coverage));                            
                        }
                        // PreAuthRef is tested for null only and passed whole to
                        // DataTypeObjectToString, so how its content is laid out on the line is
                        // left to that helper.
                        if (item.PreAuthRef is not null)
                        {
                            sb.Append($"<span class='label'>Pre Auth Ref:</span> {FhirRenderingHelper.DataTypeObjectToString(item.PreAuthRef)}").Append("<br/>");
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Insurance</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region Total local functions
        /// <summary>
        /// Renders the adjudication totals, one category and amount pair per entry. Unlike the
        /// other list renderers it has no null check on entries and renders no extensions, so the
        /// list is expected to hold no null entries. When every category and amount is null, the
        /// builder stays empty and no Total heading is written.
        /// </summary>
        public static HtmlString Total(List<ExplanationOfBenefit.TotalComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            if (items is not null && items.Any())
            {
                foreach (ExplanationOfBenefit.TotalComponent item in items)
                {
                    if (item.Category is not null)
                    {
                        sb.Append($"<span class='label'>Category:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Category)}").Append("<br/>");
                    }
                    if (item.Amount is not null)
                    {
                        sb.Append($"<span class='label'>Amount:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Amount)}").Append("<br/>");
                    }
                }
                // No unconditional break is appended per entry, so this test depends on actual
                // field content. Example: two entries each with Category and Amount give four
                // labelled lines, and only then are the heading and closing break added.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Total</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region ProcessNote local functions
        /// <summary>
        /// Renders process notes in list order. Text is a plain string, so it is tested with
        /// IsNullOrEmpty and an empty text is skipped; Number, Type and Language are skipped only
        /// when null.
        /// </summary>
        public static HtmlString ProcessNote(List<ExplanationOfBenefit.NoteComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            if (items is not null && items.Any())
            {
                foreach (ExplanationOfBenefit.NoteComponent item in items)
                {
                    if (item is not null)
                    {
                        if (item.Number is not null)
                        {
                            sb.Append($"<span class='label'>Number:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Number)}").Append("<br/>");
                        }
                        if (item.Type is not null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }
                        if (!string.IsNullOrEmpty(item.Text))
                        {
                            sb.Append($"<span class='label'>Text:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Text)}").Append("<br/>");
                        }
                        if (item.Language is not null)
                        {
                            sb.Append($"<span class='label'>Language:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Language)}").Append("<br/>");
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Process Note</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region BenefitBalance local functions
        /// <summary>
        /// Renders each benefit balance entry together with its nested financial rows. Name and
        /// Description are plain strings tested with IsNullOrEmpty, while the coded and flag fields
        /// are tested for null only.
        /// </summary>
        public static HtmlString BenefitBalance(List<ExplanationOfBenefit.BenefitBalanceComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            if (items is not null && items.Any())
            {
                foreach (ExplanationOfBenefit.BenefitBalanceComponent item in items)
                { 
                    if (item is not null)
                    {
                        if (item.Category is not null)
                        {
                            sb.Append($"<span class='label'>Category:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Category)}").Append("<br/>");
                        }
                        if (item.Excluded is not null)
                        {
                            sb.Append($"<span class='label'>Excluded:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Excluded)}").Append("<br/>");
                        }
                        // An empty name is skipped entirely, the same as a null one. When a name
                        // is present, the raw string is handed to DataTypeObjectToString.
                        if (!string.IsNullOrEmpty(item.Name))
                        {
                            sb.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Name)}").Append("<br/>");
                        }
                        if (!string.IsNullOrEmpty(item.Description))
                        {
                            sb.Append($"<span class='label'>Description:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Description)}").Append("<br/>");
                        }
                        if (item.Network is not null)
                        {
                            sb.Append($"<span class='label'>Network:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Network)}").Append("<br/>");
                        }
                        if (item.Unit is not null)
                        {
                            sb.Append($"<span class='label'>Unit:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Unit)}").Append("<br/>");
                        }
                        if (item.Term is not null)
                        {
                            sb.Append($"<span class='label'>Term:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Term)}").Append("<br/>");
                        }
                        if (item.Financial is not null)
                        {
                            // BenefitComponent is named without its ExplanationOfBenefit prefix
                            // because of the using static directive at the top. Each financial row
                            // is flattened into its parent entry with Financial-prefixed labels
                            // and no heading of its own, is read without a null check, and has no
                            // extensions rendered. Example: two rows each holding Type and Used
                            // give Financial Type, Financial Used, Financial Type, Financial Used.
                            foreach (BenefitComponent fin in item.Financial)
                            {
                                if (fin.Type is not null)
                                { 
                                    sb.Append($"<span class='label'>Financial Type:</span> {FhirRenderingHelper.DataTypeObjectToString(fin.Type)}").Append("<br/>");
                                }
                                if (fin.Allowed is not null)
                                { 
                                    sb.Append($"<span class='label'>Financial Allowed:</span> {FhirRenderingHelper.DataTypeObjectToString(fin.Allowed)}").Append("<br/>");
                                }
                                if (fin.Used is not null)
                                {
                                    sb.Append($"<span class='label'>Financial Used:</span> {FhirRenderingHelper.DataTypeObjectToString(fin.Used)}").Append("<br/>");
                                }
                            }
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Benefit Balance</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region Adjudication local functions
        /// <summary>
        /// Builds the adjudication lines shared by Adjudication and by the item, detail and
        /// sub-detail levels of AddItem and Item. It returns a plain string with no heading, so
        /// each caller decides how to introduce the block, and null or empty input gives an empty
        /// string. Every label carries an Adjudication prefix, which keeps these lines distinct
        /// when they are mixed into an item's own fields.
        /// </summary>
        private static string AdjudicationAsString(List<ExplanationOfBenefit.AdjudicationComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            if (items is not null && items.Any())
            {
                foreach (ExplanationOfBenefit.AdjudicationComponent item in items)
                {
                    if (item is not null)
                    {
                        if (item.Category is not null)
                        {
                            sb.Append($"<span class='label'>Adjudication Category:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Category)}").Append("<br/>");
                        }
                        if (item.Reason is not null)
                        {
                            sb.Append($"<span class='label'>Adjudication Reason:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Reason)}").Append("<br/>");
                        }
                        if (item.Amount is not null)
                        {
                            sb.Append($"<span class='label'>Adjudication Amount:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Amount)}").Append("<br/>");
                        }
                        if (item.Value is not null)
                        {
                            sb.Append($"<span class='label'>Adjudication Value:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Value)}").Append("<br/>");
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }
                // Tidying is applied here to the adjudication text alone. Callers tidy again after
                // merging it into their own builder, so TidyUpNewLines runs more than once over
                // these lines.
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Public wrapper that puts the Adjudication heading and a closing break around
        /// AdjudicationAsString. The list is checked here as well as inside the helper, so a null
        /// or empty list skips the builder work and the tidying entirely.
        /// </summary>
        public static HtmlString Adjudication(List<ExplanationOfBenefit.AdjudicationComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            if (items is not null && items.Any())
            {
                sb.Append(AdjudicationAsString(items));
                // Any list with at least one non-null entry yields a non-empty string, because
                // each entry ends with a break, so the heading is written. A list holding only
                // null entries yields no heading.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Adjudication</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region AddItem local functions
        /// <summary>
        /// Renders insurer-added items, with their nested details and sub-details flattened into
        /// one block under a single Add Item heading. For each item, its own fields come first,
        /// then adjudication, then each detail followed by that detail's sub-details, and the
        /// item's extensions last. Multi-valued coded fields such as Modifier, ProgramCode and
        /// SubSite are joined with commas on one line, whereas Item writes one line per value.
        /// </summary>
        public static HtmlString AddItem(List<ExplanationOfBenefit.AddedItemComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            if (items is not null && items.Any())
            {
                foreach (ExplanationOfBenefit.AddedItemComponent item in items)
                {
                    if (item is not null)
                    {
                        if (item.ItemSequence is not null)
                        {
                            sb.Append($"<span class='label'>Item Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.ItemSequence)}").Append("<br/>");
                        }
                        if (item.DetailSequence is not null)
                        {
                            sb.Append($"<span class='label'>Detail Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.DetailSequence)}").Append("<br/>");
                        }
                        if (item.SubDetailSequence is not null)
                        {
                            sb.Append($"<span class='label'>Sub Detail Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.SubDetailSequence)}").Append("<br/>");
                        }
                        if (item.Provider is not null)
                        {
                            // Each provider reference is rendered in list order by
                            // ResourceAsString, with no label added here.
                            foreach (ResourceReference ProviderTmp in item.Provider)
                            {
                                sb.Append(FhirRenderingHelper.ResourceAsString(ProviderTmp));
                            }
                        }
                        if (item.ProductOrService is not null)
                        {
                            sb.Append($"<span class='label'>Product Or Service:</span> {FhirRenderingHelper.DataTypeObjectToString(item.ProductOrService)}").Append("<br/>");
                        }
                        if (item.Modifier is not null)
                        {
                            // Select passes each modifier through DataTypeObjectToString, and
                            // string.Join puts a comma and space between the results. Example: two
                            // modifiers rendered as A and B give Modifier: A, B. An empty list
                            // passes the null test and gives the label with nothing after it.
                            sb.Append($"<span class='label'>Modifier:</span> {string.Join(", ", item.Modifier.Select(FhirRenderingHelper.DataTypeObjectToString))}").Append("<br/>");
                        }
                        if (item.ProgramCode is not null)
                        {
                            sb.Append($"<span class='label'>Program Code:</span> {string.Join(", ", item.ProgramCode.Select(FhirRenderingHelper.DataTypeObjectToString))}").Append("<br/>");
                        }
                        if (item.Serviced is not null)
                        {
                            sb.Append($"<span class='label'>Serviced:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Serviced)}").Append("<br/>");
                        }
                        if (item.Location is not null)
                        {
                            // Location here can be a reference, an address or a coded value, and
                            // each is shown differently. A value matched by none of the three
                            // tests is left out without affecting the other fields.
                            if (item.Location is ResourceReference)
                            {
                                sb.Append(FhirRenderingHelper.ResourceAsString((ResourceReference)item.Location));
                            }
                            else if (item.Location is Address)
                            {
                                sb.Append($"<span class='label'>Location:</span> {FhirRenderingHelper.Address((Address)item.Location)}").Append("<br/>");
                            }
                            else if (item.Location is CodeableConcept)
                            {
                                sb.Append($"<span class='label'>Location:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Location)}").Append("<br/>");
                            }
                        }
                        if (item.Quantity is not null)
                        {
                            sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Quantity)}").Append("<br/>");
                        }
                        if (item.UnitPrice is not null)
                        {
                            sb.Append($"<span class='label'>Unit Price:</span> {FhirRenderingHelper.DataTypeObjectToString(item.UnitPrice)}").Append("<br/>");
                        }
                        if (item.Factor is not null)
                        {
                            sb.Append($"<span class='label'>Factor:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Factor)}").Append("<br/>");
                        }
                        if (item.Net is not null)
                        {
                            sb.Append($"<span class='label'>Net:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Net)}").Append("<br/>");
                        }
                        if (item.BodySite is not null)
                        {
                            sb.Append($"<span class='label'>Body Site:</span> {FhirRenderingHelper.DataTypeObjectToString(item.BodySite)}").Append("<br/>");
                        }
                        if (item.SubSite is not null)
                        {
                            sb.Append($"<span class='label'>Sub Site:</span> {string.Join(", ", item.SubSite.Select(FhirRenderingHelper.DataTypeObjectToString))}").Append("<br/>");
                        }
                        if(item.NoteNumber is not null)
                        {
                            sb.Append($"<span class='label'>Note Number:</span> {FhirRenderingHelper.DataTypeObjectToString(item.NoteNumber)}").Append("<br/>");
                        }
                        // At item level the adjudication lines are preceded by a plain
                        // Adjudication paragraph marker. At detail and sub-detail level below they
                        // are appended with no marker, so only their Adjudication labels set them
                        // apart from the surrounding fields.
                        if (item.Adjudication is not null && item.Adjudication.Any())
                        {
                            sb.Append("<p>Adjudication</p><br/>");
                            sb.Append(AdjudicationAsString(item.Adjudication));
                        }
                        if(item.Detail is not null && item.Detail.Any())
                        {
                            // Detail entries are read without a null check. Each one starts with a
                            // Detail paragraph marker, then lists its own fields, adjudication and
                            // sub-details before the next detail begins, so nesting is shown only
                            // by order and markers.
                            foreach(ExplanationOfBenefit.AddedItemDetailComponent detailitem in item.Detail)
                            {
                                sb.Append("<p>Detail</p><br/>");
                                if (detailitem.ProductOrService is not null)
                                {
                                    sb.Append($"<span class='label'>Product Or Service:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.ProductOrService)}").Append("<br/>");
                                }
                                if (detailitem.Modifier is not null)
                                {
                                    sb.Append($"<span class='label'>Modifier:</span> {string.Join(", ", detailitem.Modifier.Select(FhirRenderingHelper.DataTypeObjectToString))}").Append("<br/>");
                                }
                                if (detailitem.Quantity is not null)
                                {
                                    sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.Quantity)}").Append("<br/>");
                                }
                                if (detailitem.UnitPrice is not null)
                                {
                                    sb.Append($"<span class='label'>Unit Price:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.UnitPrice)}").Append("<br/>");
                                }
                                if (detailitem.Factor is not null)
                                {
                                    sb.Append($"<span class='label'>Factor:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.Factor)}").Append("<br/>");
                                }
                                if (detailitem.Net is not null)
                                {
                                    sb.Append($"<span class='label'>Net:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.Net)}").Append("<br/>");
                                }
                                if (detailitem.NoteNumber is not null)
                                {
                                    sb.Append($"<span class='label'>Note Number:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.NoteNumber)}").Append("<br/>");
                                }
                                if (detailitem.Adjudication is not null && detailitem.Adjudication.Any())
                                {
                                    sb.Append(AdjudicationAsString(detailitem.Adjudication));
                                }
                                // The sub-detail loop runs inside its detail's iteration, so
                                // sub-details appear right after that detail's adjudication and
                                // before the next detail's marker.
                                if(detailitem.SubDetail is not null && detailitem.SubDetail.Any())
                                {
                                    foreach(ExplanationOfBenefit.AddedItemDetailSubDetailComponent subdetailitem in detailitem.SubDetail)
                                    {
                                        // Details and sub-details use the same paragraph text, so
                                        // the leading dash is the only thing that marks a
                                        // sub-detail as one level deeper.
                                        sb.Append(" - <p>Detail</p><br/>");
                                        if (subdetailitem.ProductOrService is not null)
                                        {
                                            sb.Append($"<span class='label'>Product Or Service:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.ProductOrService)}").Append("<br/>");
                                        }
                                        if (subdetailitem.Modifier is not null)
                                        {
                                            sb.Append($"<span class='label'>Modifier:</span> {string.Join(", ", subdetailitem.Modifier.Select(FhirRenderingHelper.DataTypeObjectToString))}").Append("<br/>");
                                        }
                                        if (subdetailitem.Quantity is not null)
                                        {
                                            sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.Quantity)}").Append("<br/>");
                                        }
                                        if (subdetailitem.UnitPrice is not null)
                                        {
                                            sb.Append($"<span class='label'>Unit Price:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.UnitPrice)}").Append("<br/>");
                                        }
                                        if (subdetailitem.Factor is not null)
                                        {
                                            sb.Append($"<span class='label'>Factor:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.Factor)}").Append("<br/>");
                                        }
                                        if (subdetailitem.Net is not null)
                                        {
                                            sb.Append($"<span class='label'>Net:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.Net)}").Append("<br/>");
                                        }
                                        if (subdetailitem.NoteNumber is not null)
                                        {
                                            sb.Append($"<span class='label'>Note Number:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.NoteNumber)}").Append("<br/>");
                                        }
                                        if (subdetailitem.Adjudication is not null && subdetailitem.Adjudication.Any())
                                        {
                                            sb.Append(AdjudicationAsString(subdetailitem.Adjudication));
                                        }
                                    }                                        
                                }
                            }
                        }
                        // Extensions are rendered only for the added item itself; details and
                        // sub-details contribute no extension output. The unconditional break also
                        // guarantees the Add Item heading whenever any entry is non-null.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Add Item</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion

        #region Item local functions
        /// <summary>
        /// Renders claim line items, the deepest structure in the resource, with details and
        /// sub-details flattened in order under one Item heading. Each item writes its own fields,
        /// then adjudication, then its details, with each detail followed by its sub-details, and
        /// finally the item's extensions.
        /// </summary>
        public static HtmlString Item(List<ExplanationOfBenefit.ItemComponent> items)
        {
            StringBuilder sb = new StringBuilder();
            if (items is not null && items.Any())
            {
                foreach (ExplanationOfBenefit.ItemComponent item in items)
                {
                    if (item is not null)
                    {
                        if (item.Sequence is not null)
                        {
                            sb.Append($"<span class='label'>Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Sequence)}").Append("<br/>");
                        }
                        // Each sequence link list is passed whole to DataTypeObjectToString and
                        // written only when it holds at least one value, so an empty list leaves
                        // no bare label.
                        if (item.CareTeamSequence is not null && item.CareTeamSequence.Any())
                        {
                            sb.Append($"<span class='label'>Care Team Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.CareTeamSequence)}").Append("<br/>");
                        }
                        if (item.DiagnosisSequence is not null && item.DiagnosisSequence.Any())
                        {
                            sb.Append($"<span class='label'>Diagnosis Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.DiagnosisSequence)}").Append("<br/>");
                        }
                        if (item.ProcedureSequence is not null && item.ProcedureSequence.Any())
                        {
                            sb.Append($"<span class='label'>Procedure Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.ProcedureSequence)}").Append("<br/>");
                        }
                        if (item.InformationSequence is not null && item.InformationSequence.Any())
                        {
                            sb.Append($"<span class='label'>Information Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(item.InformationSequence)}").Append("<br/>");
                        }
                        if (item.Revenue is not null)
                        {
                            sb.Append($"<span class='label'>Revenue:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Revenue)}").Append("<br/>");
                        }
                        if (item.Category is not null)
                        {
                            sb.Append($"<span class='label'>Category:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Category)}").Append("<br/>");
                        }
                        if (item.ProductOrService is not null)
                        {
                            sb.Append($"<span class='label'>Product Or Service:</span> {FhirRenderingHelper.DataTypeObjectToString(item.ProductOrService)}").Append("<br/>");
                        }
                        if (item.Modifier is not null)
                        {
                            // Every modifier gets its own labelled line here, whereas AddItem
                            // joins modifiers with commas on one line. The same difference holds
                            // for ProgramCode and SubSite below.
                            foreach(CodeableConcept mod in item.Modifier)
                            {
                                sb.Append($"<span class='label'>Modifier:</span> {FhirRenderingHelper.DataTypeObjectToString(mod)}").Append("<br/>");
                            }
                        }
                        if (item.ProgramCode is not null)
                        {
                            foreach(CodeableConcept program in item.ProgramCode)
                            {
                                sb.Append($"<span class='label'>Program Code:</span> {FhirRenderingHelper.DataTypeObjectToString(program)}").Append("<br/>");
                            }
                        }
                        if (item.Serviced is not null)
                        {
                            sb.Append($"<span class='label'>Serviced:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Serviced)}").Append("<br/>");
                        }
                        // Location follows the same three-way choice as in AddItem: a reference
                        // without a label, an address through FhirRenderingHelper.Address, or a
                        // coded value through the generic formatter. Any other type is skipped.
                        if (item.Location is not null)
                        {
                            if (item.Location is ResourceReference)
                            {
                                sb.Append(FhirRenderingHelper.ResourceAsString((ResourceReference)item.Location));
                            }
                            else if (item.Location is Address)
                            {
                                sb.Append($"<span class='label'>Location:</span> {FhirRenderingHelper.Address((Address)item.Location)}").Append("<br/>");
                            }
                            else if (item.Location is CodeableConcept)
                            {
                                sb.Append($"<span class='label'>Location:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Location)}").Append("<br/>");
                            }
                        }
                        if (item.Quantity is not null)
                        {
                            sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Quantity)}").Append("<br/>");
                        }
                        if (item.UnitPrice is not null)
                        {
                            sb.Append($"<span class='label'>Unit Price:</span> {FhirRenderingHelper.DataTypeObjectToString(item.UnitPrice)}").Append("<br/>");
                        }
                        if (item.Factor is not null)
                        {
                            sb.Append($"<span class='label'>Factor:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Factor)}").Append("<br/>");
                        }
                        if (item.Net is not null)
                        {
                            sb.Append($"<span class='label'>Net:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Net)}").Append("<br/>");
                        }
                        if (item.Udi is not null)
                        {
                            foreach (ResourceReference udi in item.Udi)
                            {
                                sb.Append(FhirRenderingHelper.ResourceAsString(udi));
                            }
                        }
                        if (item.BodySite is not null)
                        {
                            sb.Append($"<span class='label'>Body Site:</span> {FhirRenderingHelper.DataTypeObjectToString(item.BodySite)}").Append("<br/>");
                        }
                        if (item.SubSite is not null)
                        {
                            foreach (CodeableConcept sub in item.SubSite)
                            {
                                sb.Append($"<span class='label'>Sub Site:</span> {FhirRenderingHelper.DataTypeObjectToString(sub)}").Append("<br/>");
                            }
                        }
                        // Every encounter reference is appended in list order through
                        // ResourceAsString, in the same way as the UDI references above, with no
                        // label or separator added here.
                        if (item.Encounter is not null)
                        {
                            foreach (ResourceReference encounter in item.Encounter)
                            {
                                sb.Append(FhirRenderingHelper.ResourceAsString(encounter));
                            }
                        }
                        // NoteNumber is a collection here and is shown as one labelled line only
                        // when it holds at least one value. AddItem, by contrast, tests its note
                        // number for null only.
                        if (item.NoteNumber is not null && item.NoteNumber.Any())
                        {
                            sb.Append($"<span class='label'>Note Number:</span> {FhirRenderingHelper.DataTypeObjectToString(item.NoteNumber)}").Append("<br/>");
                        }
                        // The Adjudication paragraph marker precedes only the item-level
                        // adjudication. Detail and sub-detail adjudication below is appended
                        // without it.
                        if (item.Adjudication is not null && item.Adjudication.Any())
                        {
                            sb.Append("<p>Adjudication</p><br/>");
                            sb.Append(AdjudicationAsString(item.Adjudication));
                        }
                        if (item.Detail is not null && item.Detail.Any())
                        {
                            // Details are read without a null check. Each one opens with a Detail
                            // paragraph marker, followed by its fields, its adjudication and its
                            // sub-details.
                            foreach (ExplanationOfBenefit.DetailComponent detailitem in item.Detail)
                            {
                                sb.Append("<p>Detail</p><br/>");
                                if (detailitem.Sequence is not null)
                                {
                                    sb.Append($"<span class='label'>Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.Sequence)}").Append("<br/>");
                                }
                                if (detailitem.Revenue is not null)
                                {
                                    sb.Append($"<span class='label'>Revenue:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.Revenue)}").Append("<br/>");
                                }
                                if (detailitem.Category is not null)
                                {
                                    sb.Append($"<span class='label'>Category:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.Category)}").Append("<br/>");
                                }
                                if (detailitem.ProductOrService is not null)
                                {
                                    sb.Append($"<span class='label'>Product Or Service:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.ProductOrService)}").Append("<br/>");
                                }
                                if (detailitem.Modifier is not null)
                                {
                                    foreach (CodeableConcept mod in detailitem.Modifier)
                                    {
                                        sb.Append($"<span class='label'>Modifier:</span> {FhirRenderingHelper.DataTypeObjectToString(mod)}").Append("<br/>");
                                    }
                                }
                                if (detailitem.ProgramCode is not null)
                                {
                                    foreach (CodeableConcept program in detailitem.ProgramCode)
                                    {
                                        sb.Append($"<span class='label'>Program Code:</span> {FhirRenderingHelper.DataTypeObjectToString(program)}").Append("<br/>");
                                    }
                                }
                                if (detailitem.Quantity is not null)
                                {
                                    sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.Quantity)}").Append("<br/>");
                                }
                                if (detailitem.UnitPrice is not null)
                                {
                                    sb.Append($"<span class='label'>Unit Price:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.UnitPrice)}").Append("<br/>");
                                }
                                if (detailitem.Factor is not null)
                                {
                                    sb.Append($"<span class='label'>Factor:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.Factor)}").Append("<br/>");
                                }
                                if (detailitem.Net is not null)
                                {
                                    sb.Append($"<span class='label'>Net:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.Net)}").Append("<br/>");
                                }
                                if (detailitem.Udi is not null)
                                {
                                    foreach (ResourceReference udi in detailitem.Udi)
                                    {
                                        sb.Append(FhirRenderingHelper.ResourceAsString(udi));
                                    }
                                }
                                if (detailitem.NoteNumber is not null && detailitem.NoteNumber.Any())
                                {
                                    sb.Append($"<span class='label'>Note Number:</span> {FhirRenderingHelper.DataTypeObjectToString(detailitem.NoteNumber)}").Append("<br/>");
                                }
                                if (detailitem.Adjudication is not null && detailitem.Adjudication.Any())
                                {
                                    // Detail-level adjudication is followed by an extra break,
                                    // which item-level adjudication does not get. This puts
                                    // additional spacing before the next sub-detail or detail.
                                    sb.Append(AdjudicationAsString(detailitem.Adjudication)).Append("<br/>");
                                }
                                if (detailitem.SubDetail is not null && detailitem.SubDetail.Any())
                                {
                                    // Sub-details have no marker of their own in this method, so
                                    // the only sign of a new sub-detail is its Sequence line
                                    // appearing again. They are read without a null check, and
                                    // their adjudication also gets the extra trailing break.
                                    foreach (ExplanationOfBenefit.SubDetailComponent subdetailitem in detailitem.SubDetail)
                                    {
                                        if (subdetailitem.Sequence is not null)
                                        {
                                            sb.Append($"<span class='label'>Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.Sequence)}").Append("<br/>");
                                        }
                                        if (subdetailitem.Revenue is not null)
                                        {
                                            sb.Append($"<span class='label'>Revenue:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.Revenue)}").Append("<br/>");
                                        }
                                        if (subdetailitem.Category is not null)
                                        {
                                            sb.Append($"<span class='label'>Category:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.Category)}").Append("<br/>");
                                        }
                                        if (subdetailitem.ProductOrService is not null)
                                        {
                                            sb.Append($"<span class='label'>Product Or Service:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.ProductOrService)}").Append("<br/>");
                                        }
                                        if (subdetailitem.Modifier is not null)
                                        {
                                            foreach (CodeableConcept mod in subdetailitem.Modifier)
                                            {
                                                sb.Append($"<span class='label'>Modifier:</span> {FhirRenderingHelper.DataTypeObjectToString(mod)}").Append("<br/>");
                                            }
                                        }
                                        if (subdetailitem.ProgramCode is not null)
                                        {
                                            foreach (CodeableConcept program in subdetailitem.ProgramCode)
                                            {
                                                sb.Append($"<span class='label'>Program Code:</span> {FhirRenderingHelper.DataTypeObjectToString(program)}").Append("<br/>");
                                            }
                                        }
                                        if (subdetailitem.Quantity is not null)
                                        {
                                            sb.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.Quantity)}").Append("<br/>");
                                        }
                                        if (subdetailitem.UnitPrice is not null)
                                        {
                                            sb.Append($"<span class='label'>Unit Price:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.UnitPrice)}").Append("<br/>");
                                        }
                                        if (subdetailitem.Factor is not null)
                                        {
                                            sb.Append($"<span class='label'>Factor:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.Factor)}").Append("<br/>");
                                        }
                                        if (subdetailitem.Net is not null)
                                        {
                                            sb.Append($"<span class='label'>Net:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.Net)}").Append("<br/>");
                                        }
                                        if (subdetailitem.Udi is not null)
                                        {
                                            foreach (ResourceReference udi in subdetailitem.Udi)
                                            {
                                                sb.Append(FhirRenderingHelper.ResourceAsString(udi));
                                            }
                                        }
                                        if (subdetailitem.NoteNumber is not null && subdetailitem.NoteNumber.Any())
                                        {
                                            sb.Append($"<span class='label'>Note Number:</span> {FhirRenderingHelper.DataTypeObjectToString(subdetailitem.NoteNumber)}").Append("<br/>");
                                        }
                                        if (subdetailitem.Adjudication is not null && subdetailitem.Adjudication.Any())
                                        {
                                            sb.Append(AdjudicationAsString(subdetailitem.Adjudication)).Append("<br/>");
                                        }
                                    }
                                }
                            }
                        }
                        // Extensions are rendered for the item only, not for its details or
                        // sub-details. The break after them ends each item's run of lines and
                        // makes the Item heading test true whenever any entry is non-null.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }
                // Example: one item with Sequence and Net set and no details gives two labelled
                // lines, then the extension text and a break. The heading is then inserted before
                // them and a closing break appended, before the whole fragment is tidied.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Item</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
        #endregion
    }
}
