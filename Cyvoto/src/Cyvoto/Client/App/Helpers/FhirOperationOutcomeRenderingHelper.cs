/*
 * Turns the issues of a FHIR OperationOutcome into an HTML fragment, and separately prepares an
 * OperationOutcomeDto for display. Issues walks the list and calls Issue once per entry, numbering
 * the blocks only when there is more than one, then runs FhirRenderingHelper.TidyUpNewLines once
 * over the joined result. Issue writes labelled lines for the issue's fields, converting each
 * value through FhirRenderingHelper, and puts an "Issue" heading above the block. Format works on
 * its own: it rewrites the DTO's text fields in place and picks an icon class from the severity.
 */
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using SolneNix.Fhir.Dto;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// Class with formatting functions specific to OperationOutcome objects
    /// </summary>
    public static class FhirOperationOutcomeRenderingHelper
    {
        /// <summary>
        /// Issue: Information about each issue will be in its own block.  The index indicates the order of the issue
        /// </summary>
        /// <param name="issue"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private static string Issue(OperationOutcome.IssueComponent issue, int? index)
        {
            StringBuilder sb = new StringBuilder();

            // A null issue leaves the builder empty, so the heading check below adds nothing and
            // an empty string is returned for that entry.
            if (issue != null)
            {
                if (issue.Code != null)
                {
                    sb.Append($"<span class='label'>Code:</span> {FhirRenderingHelper.DataTypeObjectToString(issue.Code)}").Append("<br/>");
                }
                if (issue.Severity != null)
                {
                    sb.Append($"<span class='label'>Severity:</span> {FhirRenderingHelper.DataTypeObjectToString(issue.Severity)}").Append("<br/>");
                }

                // Success and Hierarchy Level are written whatever their value, unlike the
                // null-checked fields around them.
                sb.Append($"<span class='label'>Success:</span> {FhirRenderingHelper.DataTypeObjectToString(issue.Success)}").Append("<br/>");
                sb.Append($"<span class='label'>Hierarchy Level:</span> {FhirRenderingHelper.DataTypeObjectToString(issue.HierarchyLevel)}").Append("<br/>");

                if (issue.Details != null)
                {
                    // Details get their own bold sub-heading and are rendered as a coding list
                    // rather than a single label line.
                    sb.Append("<br/>").Append("<b>Details</b>").Append("<br/>");
                    sb.Append(FhirRenderingHelper.CodingListToString(issue.Details));
                }

                if (issue.Diagnostics != null)
                {
                    // Diagnostics, Location and Expression are HTML-encoded before insertion,
                    // while Code, Severity and Success are inserted as the helper returns them.
                    sb.Append($"<span class='label'>Diagnostics:</span> {HttpUtility.HtmlEncode(FhirRenderingHelper.DataTypeObjectToString(issue.Diagnostics))}").Append("<br/>");
                }

                // Location and Expression are skipped when null or empty, so an empty list
                // produces no label at all.
                if (issue.Location != null && (issue.Location.Any()))
                {
                    sb.Append($"<span class='label'>Location:</span> {HttpUtility.HtmlEncode(FhirRenderingHelper.DataTypeObjectToString(issue.Location))}").Append("<br/>");
                }

                if (issue.Expression != null && (issue.Expression.Any()))
                {
                    sb.Append($"<span class='label'>Expression:</span> {HttpUtility.HtmlEncode(FhirRenderingHelper.DataTypeObjectToString(issue.Expression))}").Append("<br/>");
                }

                // For a non-null issue this append always adds at least the trailing break, so the
                // builder is never empty past this point.
                sb.Append(FhirRenderingHelper.AddAnyExtensions(issue.Extension)).Append("<br/>");
            }

            // The heading therefore appears for every non-null issue: index 2 gives "<h3>Issue
            // 2</h3>", and a null index leaves the heading as "Issue" with no number.
            if (sb.Length > 0)
            {
                sb.Insert(0, $"<h3>Issue {(index.HasValue ? index.ToString() : string.Empty)}</h3>").Append("<br/>");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Outputs the Issue over List<IssueComponent></IssueComponent>
        /// </summary>
        /// <param name="issues"></param>
        /// <returns></returns>
        public static HtmlString Issues(List<OperationOutcome.IssueComponent> issues)
        {
            StringBuilder sb = new StringBuilder();

            // A null or empty list returns an empty HtmlString and skips the tidy-up.
            if (issues != null && issues.Any())
            {
                var count = issues.Count;

                for (int i = 0; i < count; i++)
                {
                    // Numbers are 1-based and used only for lists longer than one: three issues
                    // get 1, 2 and 3, while a single issue gets null and an unnumbered heading.
                    sb.Append(Issue(issues[i], count > 1 ? i + 1 : null));
                }

                // Tidy-up runs once over all blocks together, after they have been joined.
                FhirRenderingHelper.TidyUpNewLines(sb);
            }

            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Counsume Fhir OperationOutcomeDto
        /// </summary>
        /// <param name="operationOutcomeDto"></param>
        /// <returns></returns>
        public static OperationOutcomeDto Format(OperationOutcomeDto operationOutcomeDto)
        {
            // The DTO passed in is changed in place and the same instance is returned, with Code,
            // Severity and Details replaced by their display strings.
            operationOutcomeDto.Code = FhirRenderingHelper.DataTypeObjectToString(operationOutcomeDto.Code);
            operationOutcomeDto.Severity = FhirRenderingHelper.DataTypeObjectToString(operationOutcomeDto.Severity);
            operationOutcomeDto.Details = FhirRenderingHelper.DataTypeObjectToString(operationOutcomeDto.Details);

            // The test is an exact, case-sensitive match on the converted severity; any other
            // value, including null, gets the warning icon classes.
            operationOutcomeDto.Icon = operationOutcomeDto.Severity == "Error" ? " dx-icon dx-icon-info" : "dx-icon dx-icon-warning";

            return operationOutcomeDto;
        }
    }
}
