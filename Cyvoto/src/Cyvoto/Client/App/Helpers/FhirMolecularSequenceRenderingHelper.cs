/*
 * Turns the parts of a FHIR MolecularSequence into HTML fragments for display: the reference
 * sequence, variants, quality entries, repositories and structural variants. Each public method
 * takes the same path. It fills a StringBuilder with one label span and value per populated field,
 * converting each value through FhirRenderingHelper.DataTypeObjectToString, and then adds the
 * element's extensions. It then prepends an h3 heading and passes the builder to
 * FhirRenderingHelper.TidyUpNewLines before wrapping it in an HtmlString. The methods share no
 * state and can be called in any order; a null argument or an empty list yields an empty
 * HtmlString, and null entries inside a list are skipped.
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
    /// Helper class for rendering Fhir MolecularSequence
    /// </summary>
    public static class FhirMolecularSequenceRenderingHelper
    {
        /// <summary>
        /// Renders ReferenceSeq
        /// </summary>
        public static HtmlString ReferenceSeq(Hl7.Fhir.Model.MolecularSequence.ReferenceSeqComponent seq)
        {
            var sb = new StringBuilder();
            // A null seq skips everything below, including the heading and the tidy step, so the
            // result is an empty HtmlString.
            if (seq != null)
            {
                if(seq.Chromosome != null)
                {
                    // Fields are written in a fixed order, each as a 'label' span, the value and a
                    // line break; a field that is null is left out entirely rather than shown with
                    // a blank value.
                    sb.Append($"<span class='label'>Chromosome:</span> {FhirRenderingHelper.DataTypeObjectToString(seq.Chromosome)}").Append("<br/>");
                }
                // GenomeBuild is a plain string, so both null and empty are skipped; the fields
                // tested with != null are skipped only when null, so an element that exists but
                // holds no value still gets its label line.
                if (!String.IsNullOrEmpty(seq.GenomeBuild))
                {
                    sb.Append($"<span class='label'>Genome Build:</span> {FhirRenderingHelper.DataTypeObjectToString(seq.GenomeBuild)}").Append("<br/>");
                }
                if (seq.Orientation != null)
                {
                    sb.Append($"<span class='label'>Orientation:</span> {FhirRenderingHelper.DataTypeObjectToString(seq.Orientation)}").Append("<br/>");
                }
                if(seq.ReferenceSeqId != null)
                {
                    sb.Append($"<span class='label'>Reference Seq Id:</span> {FhirRenderingHelper.DataTypeObjectToString(seq.ReferenceSeqId)}").Append("<br/>");
                }
                if(seq.ReferenceSeqPointer != null)
                {
                    // The pointer is rendered through ResourceAsString with a null second argument
                    // and, unlike the other fields, gets no label and no trailing break from this
                    // method.
                    sb.Append(FhirRenderingHelper.ResourceAsString(seq.ReferenceSeqPointer, null));
                }
                if (!String.IsNullOrEmpty(seq.ReferenceSeqString))
                {
                    sb.Append($"<span class='label'>Reference Seq String:</span> {FhirRenderingHelper.DataTypeObjectToString(seq.ReferenceSeqString)}").Append("<br/>");
                }
                if (seq.Strand != null)
                {
                    sb.Append($"<span class='label'>Strand:</span> {FhirRenderingHelper.DataTypeObjectToString(seq.Strand)}").Append("<br/>");
                }
                if(seq.WindowStart != null)
                {
                    sb.Append($"<span class='label'>Window Start:</span> {FhirRenderingHelper.DataTypeObjectToString(seq.WindowStart)}").Append("<br/>");
                }
                if (seq.WindowEnd != null)
                {
                    sb.Append($"<span class='label'>Window End:</span> {FhirRenderingHelper.DataTypeObjectToString(seq.WindowEnd)}").Append("<br/>");
                }
                // Extensions are always appended followed by a break, even when AddAnyExtensions
                // contributes nothing. The builder is therefore never empty at the length check
                // below, so the heading is written whenever seq is non-null, even if none of its
                // fields were set.
                sb.Append(FhirRenderingHelper.AddAnyExtensions(seq.Extension)).Append("<br/>");
                if (sb.Length > 0)
                {
                    // Insert(0, ...) puts the heading before everything already built, and the
                    // extra break separates this block from what follows it on the page. Example:
                    // with only Chromosome set, the result is the h3, the Chromosome line, the
                    // extension output and its break, then one more break.
                    sb.Insert(0, "<h3>Reference Seq</h3>").Append("<br/>");
                }
                // TidyUpNewLines runs on the finished builder after the heading is inserted, so it
                // sees the heading and the trailing break as well as the field lines.
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            // HtmlString marks the text as ready-made markup, so Razor writes it without
            // HTML-encoding; the spans and breaks above therefore render as tags.
            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Renders Variant
        /// </summary>
        public static HtmlString Variant(List<Hl7.Fhir.Model.MolecularSequence.VariantComponent> items)
        {
            var sb = new StringBuilder();
            // A null or empty list returns an empty HtmlString with no heading; the heading is
            // added once for the whole list, not once per variant.
            if (items != null && items.Any())
            {
                // Variants are written one after another with no per-item heading; each item ends
                // with its extension output and a break, which is the only separator between
                // consecutive variants.
                foreach (var v in items)
                {
                    // Null entries are skipped and leave no gap in the output.
                    if (v != null)
                    {
                        if (v.Start != null)
                        {
                            sb.Append($"<span class='label'>Start:</span> {FhirRenderingHelper.DataTypeObjectToString(v.Start)}").Append("<br/>");
                        }
                        if (v.End != null)
                        {
                            sb.Append($"<span class='label'>End:</span> {FhirRenderingHelper.DataTypeObjectToString(v.End)}").Append("<br/>");
                        }
                        if (!String.IsNullOrEmpty(v.ObservedAllele))
                        {
                            sb.Append($"<span class='label'>Observed Allele:</span> {FhirRenderingHelper.DataTypeObjectToString(v.ObservedAllele)}").Append("<br/>");
                        }
                        if (!String.IsNullOrEmpty(v.ReferenceAllele))
                        {
                            sb.Append($"<span class='label'>Reference Allele:</span> {FhirRenderingHelper.DataTypeObjectToString(v.ReferenceAllele)}").Append("<br/>");
                        }
                        if (!String.IsNullOrEmpty(v.Cigar))
                        {
                            sb.Append($"<span class='label'>Cigar:</span> {FhirRenderingHelper.DataTypeObjectToString(v.Cigar)}").Append("<br/>");
                        }
                        if (v.VariantPointer != null)
                        {
                            // As with ReferenceSeqPointer, the pointer is emitted unlabelled via
                            // ResourceAsString.
                            sb.Append(FhirRenderingHelper.ResourceAsString(v.VariantPointer, null));
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(v.Extension)).Append("<br/>");
                    }
                }
                // The per-item extension step always adds a break, so the heading is written once
                // at least one non-null variant exists. If every entry in the list is null, the
                // builder stays empty and no heading appears.
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Variant</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Renders Quality
        /// </summary>
        public static HtmlString Quality(List<Hl7.Fhir.Model.MolecularSequence.QualityComponent> items)
        {
            var sb = new StringBuilder();
            if (items != null && items.Any())
            {
                // Quality entries follow the same per-item pattern as Variant; the order of the
                // checks below is the order in which the fields are displayed.
                foreach (var q in items)
                {
                    if (q != null)
                    {
                        if (q.Type != null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Type)}").Append("<br/>");
                        }
                        if (q.StandardSequence != null)
                        {
                            sb.Append($"<span class='label'>Standard Sequence:</span> {FhirRenderingHelper.DataTypeObjectToString(q.StandardSequence)}").Append("<br/>");
                        }
                        if (q.Start != null)
                        {
                            sb.Append($"<span class='label'>Start:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Start)}").Append("<br/>");
                        }
                        if (q.End != null)
                        {
                            sb.Append($"<span class='label'>End:</span> {FhirRenderingHelper.DataTypeObjectToString(q.End)}").Append("<br/>");
                        }
                        if (q.Score != null)
                        {
                            sb.Append($"<span class='label'>Score:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Score)}").Append("<br/>");
                        }
                        if (q.Method != null)
                        {
                            sb.Append($"<span class='label'>Method:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Method)}").Append("<br/>");
                        }
                        if (q.TruthTP != null)
                        {
                            sb.Append($"<span class='label'>TruthTP:</span> {FhirRenderingHelper.DataTypeObjectToString(q.TruthTP)}").Append("<br/>");
                        }
                        if (q.QueryTP != null)
                        {
                            sb.Append($"<span class='label'>QueryTP:</span> {FhirRenderingHelper.DataTypeObjectToString(q.QueryTP)}").Append("<br/>");
                        }
                        if (q.TruthFN != null)
                        {
                            sb.Append($"<span class='label'>TruthFN:</span> {FhirRenderingHelper.DataTypeObjectToString(q.TruthFN)}").Append("<br/>");
                        }
                        if (q.QueryFP != null)
                        {
                            sb.Append($"<span class='label'>QueryFP:</span> {FhirRenderingHelper.DataTypeObjectToString(q.QueryFP)}").Append("<br/>");
                        }
                        if (q.GtFP != null)
                        {
                            sb.Append($"<span class='label'>GtFP:</span> {FhirRenderingHelper.DataTypeObjectToString(q.GtFP)}").Append("<br/>");
                        }
                        if (q.Precision != null)
                        {
                            sb.Append($"<span class='label'>Precision:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Precision)}").Append("<br/>");
                        }
                        if (q.Recall != null)
                        {
                            sb.Append($"<span class='label'>Recall:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Recall)}").Append("<br/>");
                        }
                        if (q.FScore != null)
                        {
                            sb.Append($"<span class='label'>FScore:</span> {FhirRenderingHelper.DataTypeObjectToString(q.FScore)}").Append("<br/>");
                        }
                        // The ROC block is entered only when Roc itself is set. Its fields are
                        // then shown individually with a 'Roc' prefix on the label, so they stay
                        // distinct from the top-level Score and Precision lines above.
                        if (q.Roc != null)
                        {
                            if (q.Roc.Score != null)
                            {
                                sb.Append($"<span class='label'>Roc Score:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Roc.Score)}").Append("<br/>");
                            }
                            if (q.Roc.NumTP != null)
                            {
                                sb.Append($"<span class='label'>Roc NumTP:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Roc.NumTP)}").Append("<br/>");
                            }
                            if (q.Roc.NumFP != null)
                            {
                                sb.Append($"<span class='label'>Roc NumFP:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Roc.NumFP)}").Append("<br/>");
                            }
                            if (q.Roc.NumFN != null)
                            {
                                sb.Append($"<span class='label'>Roc NumFN:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Roc.NumFN)}").Append("<br/>");
                            }
                            if (q.Roc.Precision != null)
                            {
                                sb.Append($"<span class='label'>Roc Precision:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Roc.Precision)}").Append("<br/>");
                            }
                            if (q.Roc.Sensitivity != null)
                            {
                                sb.Append($"<span class='label'>Roc Sensitivity:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Roc.Sensitivity)}").Append("<br/>");
                            }
                            if (q.Roc.FMeasure != null)
                            {
                                sb.Append($"<span class='label'>Roc FMeasure:</span> {FhirRenderingHelper.DataTypeObjectToString(q.Roc.FMeasure)}").Append("<br/>");
                            }
                        }
                        // Only the quality entry's own extensions are rendered, after the ROC
                        // fields; the Roc element's extensions are not read here.
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(q.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Quality</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Renders Repository
        /// </summary>
        public static HtmlString Repository(List<Hl7.Fhir.Model.MolecularSequence.RepositoryComponent> items)
        {
            var sb = new StringBuilder();
            if (items != null && items.Any())
            {
                // Repositories are rendered one after another in list order, each closed by its
                // extensions and a break.
                foreach (var r in items)
                {
                    if (r != null)
                    {
                        if (r.Type != null)
                        {
                            sb.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(r.Type)}").Append("<br/>");
                        }
                        // Url is tested only for null, so an empty value would still be shown with
                        // its label; the fields below are tested with IsNullOrEmpty and omit empty
                        // strings.
                        if (r.Url != null)
                        {
                            sb.Append($"<span class='label'>Url:</span> {FhirRenderingHelper.DataTypeObjectToString(r.Url)}").Append("<br/>");
                        }
                        if (!String.IsNullOrEmpty(r.Name))
                        {
                            sb.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(r.Name)}").Append("<br/>");
                        }
                        if (!String.IsNullOrEmpty(r.DatasetId))
                        {
                            sb.Append($"<span class='label'>DatasetId:</span> {FhirRenderingHelper.DataTypeObjectToString(r.DatasetId)}").Append("<br/>");
                        }
                        if (!String.IsNullOrEmpty(r.VariantsetId))
                        {
                            sb.Append($"<span class='label'>VariantsetId:</span> {FhirRenderingHelper.DataTypeObjectToString(r.VariantsetId)}").Append("<br/>");
                        }
                        if (!String.IsNullOrEmpty(r.ReadsetId))
                        {
                            sb.Append($"<span class='label'>ReadsetId:</span> {FhirRenderingHelper.DataTypeObjectToString(r.ReadsetId)}").Append("<br/>");
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(r.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Repository</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }

        /// <summary>
        /// Renders StructureVariant
        /// </summary>
        public static HtmlString StructureVariant(List<Hl7.Fhir.Model.MolecularSequence.StructureVariantComponent> items)
        {
            var sb = new StringBuilder();
            if (items != null && items.Any())
            {
                foreach (var s in items)
                {
                    if (s != null)
                    {
                        if (s.VariantType != null)
                        {
                            sb.Append($"<span class='label'>Variant Type:</span> {FhirRenderingHelper.DataTypeObjectToString(s.VariantType)}").Append("<br/>");
                        }
                        if (s.Exact != null)
                        {
                            sb.Append($"<span class='label'>Exact:</span> {FhirRenderingHelper.DataTypeObjectToString(s.Exact)}").Append("<br/>");
                        }
                        if (s.Length != null)
                        {
                            sb.Append($"<span class='label'>Length:</span> {FhirRenderingHelper.DataTypeObjectToString(s.Length)}").Append("<br/>");
                        }
                        // Outer and Inner are optional sub-elements. Each is entered only when
                        // present, and its Start and End are labelled with the sub-element name so
                        // the two ranges can be told apart.
                        if (s.Outer != null)
                        {
                            if (s.Outer.Start != null)
                            {
                                sb.Append($"<span class='label'>Outer Start:</span> {FhirRenderingHelper.DataTypeObjectToString(s.Outer.Start)}").Append("<br/>");
                            }
                            if (s.Outer.End != null)
                            {
                                sb.Append($"<span class='label'>Outer End:</span> {FhirRenderingHelper.DataTypeObjectToString(s.Outer.End)}").Append("<br/>");
                            }
                        }
                        if (s.Inner != null)
                        {
                            if (s.Inner.Start != null)
                            {
                                sb.Append($"<span class='label'>Inner Start:</span> {FhirRenderingHelper.DataTypeObjectToString(s.Inner.Start)}").Append("<br/>");
                            }
                            if (s.Inner.End != null)
                            {
                                sb.Append($"<span class='label'>Inner End:</span> {FhirRenderingHelper.DataTypeObjectToString(s.Inner.End)}").Append("<br/>");
                            }
                        }
                        sb.Append(FhirRenderingHelper.AddAnyExtensions(s.Extension)).Append("<br/>");
                    }
                }
                if (sb.Length > 0)
                {
                    sb.Insert(0, "<h3>Structure Variant</h3>").Append("<br/>");
                }
                // Tidying happens once for the whole list, after all structural variants and the
                // heading have been written.
                FhirRenderingHelper.TidyUpNewLines(sb);
            }
            return new HtmlString(sb.ToString());
        }
    }
}
