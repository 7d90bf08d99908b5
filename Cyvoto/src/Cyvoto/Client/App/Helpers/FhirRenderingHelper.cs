using Hl7.Fhir.Introspection;
using Hl7.Fhir.Model;
using Microsoft.AspNetCore.Html;
using SolneNix.Common.Helpers;
using SolneNix.Fhir.Data.Dto.Common;
using SolneNix.Fhir.Data.Helpers;
using SolneNix.Fhir.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace Cyvoto.Client.App.Helpers
{
    /// <summary>
    /// A class to assist with rendering HTML text
    /// </summary>
    public static class FhirRenderingHelper
    {
        /// <summary>
        /// Three breaks in a row is the run TidyUpNewLines looks for. Any run of this length or
        /// longer is cut back to two breaks, so at most one blank line is left between blocks
        /// however many trailing breaks the nested renderers added.
        /// </summary>
        private const string MultiLineBreaks = "<br/><br/><br/>";
        /// <summary>
        /// Every renderer ends each labelled line with this value. TidyUpNewLines also compares the
        /// whole output against it, so output that is just one break counts as empty.
        /// </summary>
        private const string LineBreak = "<br/>";

        /// <summary>
        /// Appends a labelled value as one line.
        /// </summary>
        public static StringBuilder AppendParam(this StringBuilder sb, string label, string value)
        {
            // Label and value are written unencoded, with one space between them, so callers must
            // pass text that is already fit for HTML. The builder itself is returned so calls can
            // be chained. The literal break here is the same markup as LineBreak.
            return sb.Append($"{label} {value}").Append("<br/>");
        }

        /// <summary>
        /// Remove any extra empty lines
        /// </summary>
        /// <param name="sb"></param>
        public static void TidyUpNewLines(this StringBuilder sb)
        {
            // Each pass rescans the whole text. StringBuilder.Replace works left to right and does
            // not overlap matches, so a run of five breaks becomes four, then three, then two, and
            // the loop stops once no run of three is left. Replace returns the same builder
            // instance, so reassigning sb still changes the caller's builder.
            while (sb.ToString().IndexOf(MultiLineBreaks) != -1)
            {
                sb = sb.Replace(MultiLineBreaks, LineBreak + LineBreak);
            }
            // A result made of exactly one break has nothing visible in it. This happens when a
            // wrapper appended LineBreak after an empty inner string. Clearing it lets the
            // callers' Length > 0 checks treat the block as empty, so no heading is added for it.
            if (sb.ToString() == LineBreak)
                sb.Clear();
        }
        /// <summary>
        /// Render a timing
        /// </summary>
        /// <param name="timing"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString Timing(object timing, string title)
        {

            // A Timing goes down the structured path, which lists its repeat fields one per line
            // and uses title as the heading, or shows no heading when title is null. Any other
            // value, such as a string or a date held in a choice element, falls back to a single
            // labelled line.
            if (timing is Hl7.Fhir.Model.Timing)
            {
                string timingText = TimingAsString((Timing)timing, title);
                return new HtmlString(timingText);
            }

            StringBuilder stringBuilder = new StringBuilder();
            // DataTypeObjectToString returns an empty string for null, and also when its
            // conversion throws. In both cases nothing is appended and the method returns an empty
            // HtmlString.
            string timingStr = DataTypeObjectToString(timing);
            if (!string.IsNullOrEmpty(timingStr))
            {
                // In this fallback the heading is always the fixed word "Timing", whatever title
                // was passed. Inserting at position 0 while the builder is still empty is the same
                // as appending.
                stringBuilder.Insert(0, "<h3>Timing</h3>").Append(LineBreak);
                stringBuilder.Append(string.Format("<span class='label'> Timing:</span> {0}", timingStr)).Append(LineBreak);
            }
            return new HtmlString(stringBuilder.ToString());

        }
        /// <summary>
        /// Render a dosage
        /// </summary>
        /// <param name="dosages"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString Dosage(List<Dosage> dosages, string title = null)
        {
            // Each non-null dosage becomes its own block. The heading comes first, then the simple
            // fields, the timing, the dose and rate entries, as-needed, the additional
            // instructions and finally the extensions, in that fixed order. A null or empty list
            // gives an empty HtmlString, because TidyUpNewLines leaves an empty builder empty.
            var stringBuilder = new StringBuilder();

            if (dosages != null && dosages.Any())
            {
                for (int i = 0; i < dosages.Count; i++)
                {
                    var dosage = dosages[i];
                    if (dosage != null)
                    {
                        // With more than one dosage, the 1-based index is appended straight after
                        // title. So title "Step " with three dosages gives "Dosage Step 1" to
                        // "Dosage Step 3". When title is null, concatenating null counts as empty,
                        // which gives "Dosage 1". A single dosage shows title alone, or just
                        // "Dosage " when title is null.
                        stringBuilder.Append(string.Format("<h3>Dosage {0}</h3>", dosages.Count > 1 ? title + (i + 1).ToString() : title));
                        if (dosage.Text != null)
                            stringBuilder.Append(string.Format("<span class='label'>Text:</span> {0}", DataTypeObjectToString(dosage.Text))).Append(LineBreak);
                        if (dosage.PatientInstruction != null)
                            stringBuilder.Append(string.Format("<span class='label'>Patient Instruction:</span> {0}", DataTypeObjectToString(dosage.PatientInstruction))).Append(LineBreak);
                        if (dosage.MaxDosePerAdministration != null)
                            stringBuilder.Append(string.Format("<span class='label'>Max Dose Per Administration:</span> {0}", DataTypeObjectToString(dosage.MaxDosePerAdministration))).Append(LineBreak);
                        if (dosage.MaxDosePerPeriod != null)
                            stringBuilder.Append(string.Format("<span class='label'>Max Dose Per Period:</span> {0}", DataTypeObjectToString(dosage.MaxDosePerPeriod))).Append(LineBreak);
                        if (dosage.MaxDosePerLifetime != null)
                            stringBuilder.Append(string.Format("<span class='label'>Max Dose Per Lifetime:</span> {0}", DataTypeObjectToString(dosage.MaxDosePerLifetime))).Append(LineBreak);
                        if (dosage.Method != null)
                            stringBuilder.Append(string.Format("<span class='label'>Method:</span> {0}", DataTypeObjectToString(dosage.Method))).Append(LineBreak);
                        if (dosage.Route != null)
                            stringBuilder.Append(string.Format("<span class='label'>Route:</span> {0}", DataTypeObjectToString(dosage.Route))).Append(LineBreak);
                        if (dosage.Site != null)
                            stringBuilder.Append(string.Format("<span class='label'>Site:</span> {0}", DataTypeObjectToString(dosage.Site))).Append(LineBreak);

                        // The timing is rendered with a null title, so TimingAsString adds no h3
                        // of its own. The bold "Timing" label written here takes the place of a
                        // sub-heading, and it is left out when the timing produced no text.
                        if (dosage.Timing != null)
                        {
                            var str = TimingAsString(dosage.Timing, null);
                            if (!string.IsNullOrEmpty(str))
                            {
                                stringBuilder.Append("<b>Timing</b>").Append(LineBreak);
                                stringBuilder.Append(str);
                            }
                        }

                        if (dosage.DoseAndRate != null)
                        {
                            // The section label is written only if at least one entry is non-null,
                            // so a list that holds only nulls leaves no empty "Dose and Rate"
                            // label.
                            if (dosage.DoseAndRate.Any(a => a != null))
                            {
                                // By this point the builder holds at least the dosage heading, so
                                // a break is added to separate this section from the lines before
                                // it.
                                if (stringBuilder.Length > 0)
                                    stringBuilder.Append(LineBreak);
                                stringBuilder.Append("<b>Dose and Rate</b>").Append(LineBreak);
                                // Despite its name, first turns true after the first entry that is
                                // rendered. From then on a break goes before each further entry,
                                // giving one blank line between entries and none before the first
                                // one.
                                bool first = false;
                                foreach (var item in dosage.DoseAndRate)
                                {
                                    if (item != null)
                                    {
                                        if (first)
                                            stringBuilder.Append(LineBreak);
                                        first = true;
                                        if (item.Dose != null)
                                            stringBuilder.Append(string.Format("<span class='label'>Dose:</span> {0}", DataTypeObjectToString(item.Dose))).Append(LineBreak);
                                        if (item.Rate != null)
                                            stringBuilder.Append(string.Format("<span class='label'>Rate:</span> {0}", DataTypeObjectToString(item.Rate))).Append(LineBreak);
                                        if (item.Type != null)
                                            stringBuilder.Append(string.Format("<span class='label'>Type:</span> {0}", DataTypeObjectToString(item.Type))).Append(LineBreak);
                                        // Each entry's extensions are written right after that
                                        // entry's dose, rate and type lines, so they stay grouped
                                        // with it.
                                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                                    }
                                }

                            }
                        }
                        if (dosage.AsNeeded != null)
                            stringBuilder.Append(string.Format("<span class='label'>As Needed:</span> {0}", DataTypeObjectToString(dosage.AsNeeded))).Append(LineBreak);



                        // Each instruction is passed straight to the CodeableConcept overload of
                        // CodingListToString, which reads Text on its argument. Entries in
                        // AdditionalInstruction are therefore expected to be non-null.
                        if (dosage.AdditionalInstruction != null && dosage.AdditionalInstruction.Any())
                        {
                            StringBuilder additionalInstructions = new StringBuilder();
                            foreach (CodeableConcept item in dosage.AdditionalInstruction)
                            {
                                additionalInstructions.Append(CodingListToString(item)).Append(LineBreak);
                            }
                            // Every instruction adds at least one break, so the label appears
                            // whenever the list has entries, even if those concepts are blank. The
                            // resulting run of breaks is cut back later by TidyUpNewLines.
                            if (additionalInstructions.Length > 0)
                                stringBuilder.Append("<br/><b>Additional Instructions</b>").Append(LineBreak).Append(additionalInstructions);
                        }
                        // The extra break closes this dosage's block, so the next dosage heading
                        // starts after a gap. Any longer runs made here are reduced to two breaks
                        // by the final TidyUpNewLines.
                        stringBuilder.Append(AddAnyExtensions(dosage.Extension)).Append(LineBreak);
                    }
                }
            }
            // TidyUpNewLines runs once over the finished text, after all dosages are written, so
            // separators between dosages are squeezed as well.
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render a Parameter
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static HtmlString Parameter(List<ParameterDefinition> parameter)
        {
            // Entries in the list are not null-checked, so it must hold no null items. Each
            // parameter lists the fields it has, then its extensions, then a break that separates
            // it from the next parameter.
            var stringBuilder = new StringBuilder();
            if (parameter != null && parameter.Any())
            {

                foreach (ParameterDefinition item in parameter)
                {
                    if (item.Name != null)
                        stringBuilder.Append(string.Format("<span class='label'>Name:</span> {0}", DataTypeObjectToString(item.Name))).Append(LineBreak);
                    if (item.Use != null)
                        stringBuilder.Append(string.Format("<span class='label'>Use:</span> {0}", DataTypeObjectToString(item.Use))).Append(LineBreak);
                    if (item.Min != null)
                        stringBuilder.Append(string.Format("<span class='label'>Min:</span> {0}", DataTypeObjectToString(item.Min))).Append(LineBreak);
                    if (item.Max != null)
                        stringBuilder.Append(string.Format("<span class='label'>Max:</span> {0}", DataTypeObjectToString(item.Max))).Append(LineBreak);
                    if (item.Documentation != null)
                        stringBuilder.Append(string.Format("<span class='label'>Documentation:</span> {0}", DataTypeObjectToString(item.Documentation))).Append(LineBreak);
                    if (item.Type != null)
                        stringBuilder.Append(string.Format("<span class='label'>Type:</span> {0}", DataTypeObjectToString(item.Type))).Append(LineBreak);
                    if (item.Profile != null)
                        stringBuilder.Append(string.Format("<span class='label'>Profile:</span> {0}", DataTypeObjectToString(item.Profile))).Append(LineBreak);
                    stringBuilder.Append(AddAnyExtensions(item.Extension)).Append(LineBreak);
                }
                // Every item ends with a break, so any non-empty list produces content and gets
                // the "Parameter" heading, even when all of its fields were null. Only the heading
                // is inserted at the front; the trailing break is appended at the end.
                if (stringBuilder.Length > 0)
                    stringBuilder.Insert(0, "<h3>Parameter</h3>").Append(LineBreak);
                TidyUpNewLines(stringBuilder);
            }

            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render a data requirement
        /// </summary>
        /// <param name="dataRequirement"></param>
        /// <returns></returns>
        public static HtmlString DataRequirement(List<DataRequirement> dataRequirement)
        {
            // Entries must be non-null. Subject is a choice element, so it goes through
            // ComplexDataTypeAsString, which picks the reference, codeable-concept or plain
            // rendering to match its runtime type. The other scalar fields use
            // DataTypeObjectToString.
            var stringBuilder = new StringBuilder();
            if (dataRequirement != null && dataRequirement.Any())
            {
                foreach (DataRequirement item in dataRequirement)
                {
                    if (item.Type != null)
                        stringBuilder.Append(string.Format("<span class='label'>Type:</span> {0}", DataTypeObjectToString(item.Type))).Append(LineBreak);
                    if (item.Profile != null)
                        stringBuilder.Append(string.Format("<span class='label'>Profile:</span> {0}", DataTypeObjectToString(item.Profile))).Append(LineBreak);
                    if (item.Subject != null)
                        stringBuilder.Append(string.Format("<span class='label'>Subject:</span> {0}", ComplexDataTypeAsString(item.Subject))).Append(LineBreak);
                    if (item.MustSupport != null)
                        stringBuilder.Append(string.Format("<span class='label'>Must Support:</span> {0}", DataTypeObjectToString(item.MustSupport))).Append(LineBreak);
                    if (item.Limit != null)
                        stringBuilder.Append(string.Format("<span class='label'>Limit:</span> {0}", DataTypeObjectToString(item.Limit))).Append(LineBreak);
                    // Code, date and sort filters each get a blank line and a bold sub-label when
                    // their list has entries. Null entries inside these lists are skipped, but the
                    // sub-label is still written as long as the list is non-empty.
                    if (item.CodeFilter != null && item.CodeFilter.Any())
                    {
                        stringBuilder.Append(LineBreak).Append("<b>Code Filter</b>").Append(LineBreak);
                        foreach (DataRequirement.CodeFilterComponent codeFilter in item.CodeFilter)
                        {
                            if (codeFilter != null)
                            {                                
                                if (codeFilter.Path != null)
                                    stringBuilder.Append(string.Format("<span class='label'>Path:</span> {0}", DataTypeObjectToString(codeFilter.Path))).Append(LineBreak);
                                if (codeFilter.SearchParam != null)
                                    stringBuilder.Append(string.Format("<span class='label'>Search Param:</span> {0}", DataTypeObjectToString(codeFilter.SearchParam))).Append(LineBreak);
                                if (codeFilter.Code != null)
                                    stringBuilder.Append(string.Format("<span class='label'>Code:</span> {0}", DataTypeObjectToString(codeFilter.Code))).Append(LineBreak);
                                if (codeFilter.ValueSet != null)
                                    stringBuilder.Append(string.Format("<span class='label'>ValueSet:</span> {0}", DataTypeObjectToString(codeFilter.ValueSet))).Append(LineBreak);
                            }
                        }
                    }
                    if (item.DateFilter != null && item.DateFilter.Any())
                    {
                        stringBuilder.Append(LineBreak).Append("<b>Date Filter</b>").Append(LineBreak);
                        foreach (DataRequirement.DateFilterComponent dateFilter in item.DateFilter)
                        {
                            if (dateFilter != null)
                            {
                                if (dateFilter.Path != null)
                                    stringBuilder.Append(string.Format("<span class='label'>Path:</span> {0}", DataTypeObjectToString(dateFilter.Path))).Append(LineBreak);
                                if (dateFilter.SearchParam != null)
                                    stringBuilder.Append(string.Format("<span class='label'>Search Param:</span> {0}", DataTypeObjectToString(dateFilter.SearchParam))).Append(LineBreak);
                                if (dateFilter.Value != null)
                                    stringBuilder.Append(string.Format("<span class='label'>Value:</span> {0}", DataTypeObjectToString(dateFilter.Value))).Append(LineBreak);
                            }
                        }
                    }
                    if (item.Sort != null && item.Sort.Any())
                    {
                        stringBuilder.Append(LineBreak).Append("<b>Sort</b>").Append(LineBreak);
                        foreach (DataRequirement.SortComponent sort in item.Sort)
                        {
                            if (sort != null)
                            {
                                if (sort.Path != null)
                                    stringBuilder.Append(string.Format("<span class='label'>Path:</span> {0}", DataTypeObjectToString(sort.Path))).Append(LineBreak);
                                if (sort.Direction != null)
                                    stringBuilder.Append(string.Format("<span class='label'>Direction:</span> {0}", DataTypeObjectToString(sort.Direction))).Append(LineBreak);
                            }
                        }
                    }
                    // Extensions and a closing break end each requirement, which keeps consecutive
                    // requirements apart before the single heading is put at the top.
                    stringBuilder.Append(AddAnyExtensions(item.Extension)).Append(LineBreak);
                }
                // The heading is inserted only inside the non-empty branch. TidyUpNewLines runs in
                // both cases, so a null or empty list returns an empty HtmlString.
                if (stringBuilder.Length > 0)
                    stringBuilder.Insert(0, "<h3>Data Requirement</h3>").Append(LineBreak);
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render a trigger
        /// </summary>
        /// <param name="triggers"></param>
        /// <returns></returns>
        public static HtmlString Triggers(List<TriggerDefinition> triggers)
        {
            // Entries must be non-null. For each trigger's Data entries, only their Type and
            // Subject are shown, not the full rendering that the DataRequirement method produces.
            // Each trigger ends with its extensions and a break.
            var stringBuilder = new StringBuilder();
            if (triggers != null && triggers.Any())
            {
                foreach (TriggerDefinition item in triggers)
                {
                    if (item.Type != null)
                        stringBuilder.Append(string.Format("<span class='label'>Type:</span> {0}", DataTypeObjectToString(item.Type))).Append(LineBreak);
                    if (item.Name != null)
                        stringBuilder.Append(string.Format("<span class='label'>Name:</span> {0}", DataTypeObjectToString(item.Name))).Append(LineBreak);
                    if (item.Timing != null)
                        stringBuilder.Append(string.Format("<span class='label'>Timing:</span> {0}", DataTypeObjectToString(item.Timing))).Append(LineBreak);
                    if (item.Condition != null)
                        stringBuilder.Append(string.Format("<span class='label'>Condition:</span> {0}", DataTypeObjectToString(item.Condition))).Append(LineBreak);
                    // The bold "Data" sub-label is written whenever the list has entries, even if
                    // each of those entries turns out to be null.
                    if (item.Data != null && item.Data.Any())
                    {
                        stringBuilder.Append(LineBreak).Append("<b>Data</b>").Append(LineBreak);

                        foreach (DataRequirement data in item.Data)
                        {
                            if (data != null)
                            {

                                if (data.Type != null)
                                    stringBuilder.Append(string.Format("<span class='label'>Condition:</span> {0}", DataTypeObjectToString(data.Type))).Append(LineBreak);
                                if (data.Subject != null)
                                    stringBuilder.Append(string.Format("<span class='label'>Subject:</span> {0}", DataTypeObjectToString(data.Subject))).Append(LineBreak);
                            }
                        }
                    }
                    stringBuilder.Append(AddAnyExtensions(item.Extension)).Append(LineBreak);
                }
                if (stringBuilder.Length > 0)
                    stringBuilder.Insert(0, "<h3>Triggers</h3>").Append(LineBreak);
                TidyUpNewLines(stringBuilder);
            }
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render a RelatedArtifact
        /// </summary>
        /// <param name="artifact"></param>
        /// <param name="parentId"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static string RelatedArtifactAsString(RelatedArtifact artifact, string parentId, string prefix = null)
        {
            // The artifact must be non-null. prefix goes inside every label just before the field
            // name, so prefix "Related " gives labels such as "Related Type:". The Document
            // attachment is rendered by AttachmentToString, which passes parentId on to the
            // document link. The result always ends with a break after the extensions, and it is
            // not tidied here.
            var stringBuilder = new StringBuilder();
            if (artifact.Type != null)
                stringBuilder.Append(string.Format("<span class='label'>{0}Type:</span> {1}", prefix, DataTypeObjectToString(artifact.Type))).Append(LineBreak);
            if (artifact.Label != null)
                stringBuilder.Append(string.Format("<span class='label'>{0}Label:</span> {1}", prefix, DataTypeObjectToString(artifact.Label))).Append(LineBreak);
            if (artifact.Display != null)
                stringBuilder.Append(string.Format("<span class='label'>{0}Display:</span> {1}", prefix, DataTypeObjectToString(artifact.Display))).Append(LineBreak);
            if (artifact.Citation != null)
                stringBuilder.Append(string.Format("<span class='label'>{0}Citation:</span> {1}", prefix, DataTypeObjectToString(artifact.Citation))).Append(LineBreak);
            if (artifact.Url != null)
                stringBuilder.Append(string.Format("<span class='label'>{0}Url:</span> {1}", prefix, DataTypeObjectToString(artifact.Url))).Append(LineBreak);
            if (artifact.Resource != null)
                stringBuilder.Append(string.Format("<span class='label'>{0}Resource:</span> {1}", prefix, DataTypeObjectToString(artifact.Resource))).Append(LineBreak);
            if (artifact.Document != null)
                stringBuilder.Append(AttachmentToString(artifact.Document, parentId));
            stringBuilder.Append(AddAnyExtensions(artifact.Extension)).Append(LineBreak);

            return stringBuilder.ToString();

        }
        /// <summary>
        /// Render a list of RelatedArtifacts
        /// </summary>
        /// <param name="artifacts"></param>
        /// <param name="parentId"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static HtmlString RelatedArtifacts(List<RelatedArtifact> artifacts, string parentId, string prefix = null)
        {
            // Entries are passed straight to RelatedArtifactAsString, which reads their fields, so
            // they must be non-null. Each artifact adds at least a break, so any non-empty list
            // gets the "Related Artifact" heading.
            var stringBuilder = new StringBuilder();
            if (artifacts != null && artifacts.Any())
            {
                foreach (RelatedArtifact item in artifacts)
                {
                    stringBuilder.Append(RelatedArtifactAsString(item, parentId, prefix));
                }
                if (stringBuilder.Length > 0)
                    stringBuilder.Insert(0, "<h3>Related Artifact</h3>").Append(LineBreak);
                TidyUpNewLines(stringBuilder);
            }
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render a timing
        /// </summary>
        /// <param name="timing"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static string TimingAsString(Timing timing, string title)
        {
            // Returns raw HTML for use inside larger blocks; Dosage calls it with a null title and
            // supplies its own label. A null timing, or one with no fields set, returns an empty
            // string.
            var stringBuilder = new StringBuilder();
            if (timing != null)
            {

                if (timing.Code != null)
                    stringBuilder.Append(string.Format("<span class='label'>Code:</span> {0}", DataTypeObjectToString(timing.Code))).Append(LineBreak);

                if (timing.Event != null && timing.Event.Any())
                    stringBuilder.Append(string.Format("<span class='label'>Event:</span> {0}", DataTypeObjectToString(timing.Event))).Append(LineBreak);

                if (timing.Repeat != null)
                {

                    // The repeat fields are written in a fixed order. Bounds is a choice of
                    // duration, range or period, so DataTypeObjectToString shows it using
                    // whichever of its branches matches the runtime type.
                    if (timing.Repeat.Count != null)
                        stringBuilder.Append(string.Format("<span class='label'>Count:</span> {0}", DataTypeObjectToString(timing.Repeat.Count))).Append(LineBreak);

                    if (timing.Repeat.CountMax != null)
                        stringBuilder.Append(string.Format("<span class='label'>Count Max:</span> {0}", DataTypeObjectToString(timing.Repeat.CountMax))).Append(LineBreak);

                    if (timing.Repeat.Bounds != null)
                        stringBuilder.Append(string.Format("<span class='label'>Bounds:</span> {0}", DataTypeObjectToString(timing.Repeat.Bounds))).Append(LineBreak);

                    if (timing.Repeat.Duration != null)
                        stringBuilder.Append(string.Format("<span class='label'>Duration:</span> {0}", DataTypeObjectToString(timing.Repeat.Duration))).Append(LineBreak);

                    if (timing.Repeat.DurationMax != null)
                        stringBuilder.Append(string.Format("<span class='label'>Duration Max:</span> {0}", DataTypeObjectToString(timing.Repeat.DurationMax))).Append(LineBreak);

                    if (timing.Repeat.DurationUnit != null)
                        stringBuilder.Append(string.Format("<span class='label'>Duration Unit:</span> {0}", DataTypeObjectToString(timing.Repeat.DurationUnit))).Append(LineBreak);

                    if (timing.Repeat.Frequency != null)
                        stringBuilder.Append(string.Format("<span class='label'>Frequency:</span> {0}", DataTypeObjectToString(timing.Repeat.Frequency))).Append(LineBreak);

                    if (timing.Repeat.FrequencyMax != null)
                        stringBuilder.Append(string.Format("<span class='label'>FrequencyMax:</span> {0}", DataTypeObjectToString(timing.Repeat.FrequencyMax))).Append(LineBreak);

                    if (timing.Repeat.Period != null)
                        stringBuilder.Append(string.Format("<span class='label'>Period:</span> {0}", DataTypeObjectToString(timing.Repeat.Period))).Append(LineBreak);

                    if (timing.Repeat.PeriodMax != null)
                        stringBuilder.Append(string.Format("<span class='label'>Period Max:</span> {0}", DataTypeObjectToString(timing.Repeat.PeriodMax))).Append(LineBreak);

                    if (timing.Repeat.PeriodUnit != null)
                        stringBuilder.Append(string.Format("<span class='label'>Period Unit:</span> {0}", DataTypeObjectToString(timing.Repeat.PeriodUnit))).Append(LineBreak);

                    // string.Join calls ToString on each element of the list and separates them
                    // with ", ". The joined text is then passed to DataTypeObjectToString as a
                    // string, which HTML-encodes it. An empty list joins to an empty string and no
                    // line is written.
                    if (timing.Repeat.DayOfWeek != null)
                    {
                        string doWStr = string.Join(", ", timing.Repeat.DayOfWeek);
                        if (!string.IsNullOrEmpty(doWStr))
                        {
                            stringBuilder.Append(string.Format("<span class='label'>Day of Week:</span> {0}", DataTypeObjectToString(doWStr))).Append(LineBreak);
                        }


                    }
                    if (timing.Repeat.TimeOfDay != null)
                    {
                        // Same join-then-encode approach as the day-of-week list. An empty list
                        // gives nothing.
                        string todStr = string.Join(", ", timing.Repeat.TimeOfDay);
                        if (!string.IsNullOrEmpty(todStr))
                        {
                            stringBuilder.Append(string.Format("<span class='label'>Time of Day:</span> {0}", DataTypeObjectToString(todStr))).Append(LineBreak);
                        }

                    }
                    if (timing.Repeat.When != null)
                    {
                        // The When values are joined the same way, with each element's ToString
                        // text separated by commas.
                        string whenStr = string.Join(", ", timing.Repeat.When);
                        if (!string.IsNullOrEmpty(whenStr))
                        {
                            stringBuilder.Append(string.Format("<span class='label'>When:</span> {0}", DataTypeObjectToString(whenStr))).Append(LineBreak);
                        }
                    }
                    // Offset is written through DataTypeObjectToString, so its shown form is
                    // whatever the matching branch, or the ToString fallback, produces.
                    if (timing.Repeat.Offset != null)
                    {
                        stringBuilder.Append(string.Format("<span class='label'>Offset:</span> {0}", DataTypeObjectToString(timing.Repeat.Offset))).Append(LineBreak);
                    }
                }
                // The timing's extensions come after all the repeat fields. With no repeat set,
                // they follow straight after the Code and Event lines.
                stringBuilder.Append(AddAnyExtensions(timing.Extension));
            }
            // A heading is added only when there is both content and a title. With a null title
            // the caller is expected to supply its own label, as Dosage does.
            if (stringBuilder.Length > 0 && title != null)
            {
                stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
            }
            TidyUpNewLines(stringBuilder);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Render a Data Type
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ComplexDataTypeAsString(this object data)
        {
            // Checks run in order: a ResourceReference first, then a List of CodeableConcept, then
            // a single CodeableConcept, and finally the general converter. The concept branches
            // use the labelled CodingListToString, not the plain "display | code" text that
            // DataTypeObjectToString would give.
            var stringBuilder = new StringBuilder();

            if (data != null)
            {
                if (data is ResourceReference)
                {
                    // ResourceAsString already ends its lines with breaks, so no extra break is
                    // added in this branch.
                    stringBuilder.Append(ResourceAsString((ResourceReference)data));
                }
                else
                {
                    if (data is List<CodeableConcept>)
                    {
                        List<CodeableConcept> codes = (List<CodeableConcept>)data;
                        foreach (CodeableConcept code in codes)
                        {
                            // Concepts in the list must be non-null, because CodingListToString
                            // reads Text on each one. Each concept is followed by a break, which
                            // separates consecutive concepts.
                            stringBuilder.Append(CodingListToString(code)).Append(LineBreak);
                        }
                    }
                    else if (data is CodeableConcept)
                    {
                        stringBuilder.Append(CodingListToString((CodeableConcept)data)).Append(LineBreak);
                    }
                    else
                    {
                        // If DataTypeObjectToString returns an empty string, the builder holds
                        // just one break. TidyUpNewLines then clears it, so the method returns an
                        // empty string instead of a stray break.
                        stringBuilder.Append(DataTypeObjectToString(data)).Append(LineBreak);
                    }
                }
            }

            TidyUpNewLines(stringBuilder);
            return stringBuilder.ToString();

        }


        /// <summary>
        /// Render a Data Type
        /// </summary>
        /// <param name="data"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString ComplexDataType(object data, string title)
        {
            // The inner text is already tidied. The heading is added only when that text is
            // non-empty and title is non-null, so an empty value never shows a bare heading.
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(ComplexDataTypeAsString(data));
            if (stringBuilder.Length > 0 && title != null)
            {
                stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }


        /// <summary>
        /// Render batch
        /// </summary>
        /// <param name="batch"></param>
        /// <returns></returns>
        public static HtmlString MedicationBatch(Medication.BatchComponent batch)
        {
            // A null batch gives an empty result. Otherwise the lot number and expiration date
            // lines are followed by the batch's extensions, with no trailing break between them.
            var stringBuilder = new StringBuilder();
            if (batch != null)
            {
                if (batch.LotNumber != null)
                {
                    stringBuilder.Append(string.Format("<span class='label'>Lot Number:</span> {0}", DataTypeObjectToString(batch.LotNumber))).Append(LineBreak);
                }
                if (batch.ExpirationDate != null)
                {
                    stringBuilder.Append(string.Format("<span class='label'>Expiration Date:</span> {0}", DataTypeObjectToString(batch.ExpirationDate))).Append(LineBreak);
                }
                stringBuilder.Append(AddAnyExtensions(batch.Extension));
            }
            // The "Batch" heading is added only when something was written, so a batch with no
            // fields and no extensions renders as nothing.
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Batch</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);

            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render ingredients
        /// </summary>
        /// <param name="ingredients"></param>
        /// <returns></returns>
        public static HtmlString MedicationIngredients(List<Medication.IngredientComponent> ingredients)
        {
            // Null ingredients are skipped. Each ingredient that is rendered ends with a break, so
            // any non-null entry makes the builder non-empty and causes the "Ingredients" heading
            // to be added.
            var stringBuilder = new StringBuilder();
            if (ingredients != null && ingredients.Any())
            {
                foreach (Medication.IngredientComponent item in ingredients)
                {
                    if (item != null)
                    {
                        if (item.Item != null)
                        {
                            // A referenced item is shown by ResourceAsString, which writes its own
                            // labelled lines, so no "Item:" label is written for it. Any other
                            // item type gets a single labelled line from DataTypeObjectToString.
                            if (item.Item is ResourceReference)
                            {
                                stringBuilder.Append(ResourceAsString((ResourceReference)item.Item));
                            }
                            else
                                stringBuilder.Append(string.Format("<span class='label'>Item:</span> {0}", DataTypeObjectToString(item.Item))).Append(LineBreak);
                        }
                        if (item.IsActive != null)
                            stringBuilder.Append(string.Format("<span class='label'>Is Active:</span> {0}", DataTypeObjectToString(item.IsActive))).Append(LineBreak);
                        if (item.Strength != null)
                            stringBuilder.Append(string.Format("<span class='label'>Strength:</span> {0}", DataTypeObjectToString(item.Strength))).Append(LineBreak);
                        stringBuilder.Append(AddAnyExtensions((item.Extension)));
                        // This closing break separates one ingredient from the next. Runs of
                        // breaks are trimmed once at the end.
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Ingredients</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render hours
        /// </summary>
        /// <param name="hours"></param>
        /// <returns></returns>
        public static HtmlString LocationHours(List<Location.HoursOfOperationComponent> hours)
        {
            // Null entries are skipped. Each entry lists its opening time, closing time, all-day
            // flag and days, then its extensions and a break that separates it from the next
            // entry.
            var stringBuilder = new StringBuilder();
            if (hours != null && hours.Any())
            {
                foreach (Location.HoursOfOperationComponent item in hours)
                {
                    if (item != null)
                    {

                        if (item.OpeningTime != null)
                            stringBuilder.Append(string.Format("<span class='label'>Opening Time:</span> {0}", DataTypeObjectToString(item.OpeningTime))).Append(LineBreak);
                        if (item.ClosingTime != null)
                            stringBuilder.Append(string.Format("<span class='label'>Closing Time:</span> {0}", DataTypeObjectToString(item.ClosingTime))).Append(LineBreak);
                        if (item.AllDay != null)
                            stringBuilder.Append(string.Format("<span class='label'>All Day:</span> {0}", DataTypeObjectToString(item.AllDay))).Append(LineBreak);
                        if (item.DaysOfWeek != null && item.DaysOfWeek.Any())
                        {
                            // string.Join writes each day's ToString text separated by commas. The
                            // joined string is then HTML-encoded by DataTypeObjectToString before
                            // it goes into the label line.
                            var day = string.Join(", ", item.DaysOfWeek);
                            stringBuilder.Append(string.Format("<span class='label'>Days of Week:</span> {0}", DataTypeObjectToString(day))).Append(LineBreak);
                        }
                        stringBuilder.Append(AddAnyExtensions(item.Extension)).Append(LineBreak);
                    }
                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Hours of Operation</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render location position
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public static HtmlString LocationPosition(Location.PositionComponent position)
        {
            // A null position gives an empty result. Longitude comes before latitude and altitude,
            // and each one uses DataTypeObjectToString on its value.
            var stringBuilder = new StringBuilder();
            if (position != null)
            {
                if (position.Longitude != null)
                    stringBuilder.Append(string.Format("<span class='label'>Longitude:</span> {0}", DataTypeObjectToString(position.Longitude))).Append(LineBreak);
                if (position.Latitude != null)
                    stringBuilder.Append(string.Format("<span class='label'>Latitude:</span> {0}", DataTypeObjectToString(position.Latitude))).Append(LineBreak);
                if (position.Altitude != null)
                    stringBuilder.Append(string.Format("<span class='label'>Altitude:</span> {0}", DataTypeObjectToString(position.Altitude))).Append(LineBreak);
                stringBuilder.Append(AddAnyExtensions(position.Extension));
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Position</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render protocols
        /// </summary>
        /// <param name="protocols"></param>
        /// <returns></returns>
        public static HtmlString ImmunizationProtocolApplied(List<Immunization.ProtocolAppliedComponent> protocols)
        {
            // Null protocols are skipped. Each protocol writes its authority reference, series and
            // dose fields, then its target diseases, extensions and a closing break.
            var stringBuilder = new StringBuilder();
            if (protocols != null && protocols.Any())
            {
                foreach (Immunization.ProtocolAppliedComponent item in protocols)
                {
                    if (item != null)
                    {

                        // The authority reference is written by ResourceAsString with its own
                        // labels and breaks, with no "Authority" label of its own.
                        if (item.Authority != null)
                            stringBuilder.Append(ResourceAsString(item.Authority));
                        if (item.Series != null)
                            stringBuilder.Append(string.Format("<span class='label'>Series:</span> {0}", DataTypeObjectToString(item.Series))).Append(LineBreak);
                        if (item.DoseNumber != null)
                            stringBuilder.Append(string.Format("<span class='label'>Dose Number:</span> {0}", DataTypeObjectToString(item.DoseNumber))).Append(LineBreak);
                        if (item.SeriesDoses != null)
                            stringBuilder.Append(string.Format("<span class='label'>Series Doses:</span> {0}", DataTypeObjectToString(item.SeriesDoses))).Append(LineBreak);
                        if (item.TargetDisease != null)
                        {
                            // The label is written only when at least one target disease is
                            // non-null. The loop below does not skip nulls itself and passes each
                            // concept to CodingListToString, so entries are expected to be
                            // non-null.
                            if (item.TargetDisease.Any(a => a != null))
                            {
                                stringBuilder.Append("<br/><b>Target Diseases</b><br/>");
                                foreach (CodeableConcept codeableConcept in item.TargetDisease)
                                {
                                    stringBuilder.Append(CodingListToString(codeableConcept));
                                    stringBuilder.Append(LineBreak);
                                }
                            }
                        }
                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Protocol Applied</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render reaction
        /// </summary>
        /// <param name="reactions"></param>
        /// <returns></returns>
        public static HtmlString ImmunizationReaction(List<Immunization.ReactionComponent> reactions)
        {
            // Null reactions are skipped. The detail reference is written with ResourceAsString's
            // own labels, followed by the reported flag, the date and the extensions.
            var stringBuilder = new StringBuilder();
            if (reactions != null && reactions.Any())
            {
                foreach (Immunization.ReactionComponent item in reactions)
                {
                    if (item != null)
                    {
                        if (item.Detail != null)
                            stringBuilder.Append(ResourceAsString(item.Detail));

                        if (item.Reported != null)
                            stringBuilder.Append(string.Format("<span class='label'>Reported:</span> {0}", DataTypeObjectToString(item.Reported))).Append(LineBreak);
                        if (item.Date != null)
                            stringBuilder.Append(string.Format("<span class='label'>Date:</span> {0}", DataTypeObjectToString(item.Date))).Append(LineBreak);
                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Reactions</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render education
        /// </summary>
        /// <param name="education"></param>
        /// <returns></returns>
        public static HtmlString ImmunizationEducation(List<Immunization.EducationComponent> education)
        {
            // Null entries are skipped. Each education entry lists its reference, document type
            // and the two dates, then its extensions and a closing break.
            var stringBuilder = new StringBuilder();
            if (education != null && education.Any())
            {
                foreach (Immunization.EducationComponent item in education)
                {
                    if (item != null)
                    {
                        if (item.Reference != null)
                            stringBuilder.Append(string.Format("<span class='label'>Reference:</span> {0}", DataTypeObjectToString(item.Reference))).Append(LineBreak);
                        if (item.DocumentType != null)
                            stringBuilder.Append(string.Format("<span class='label'>Document Type:</span> {0}", DataTypeObjectToString(item.DocumentType))).Append(LineBreak);
                        if (item.PublicationDate != null)
                            stringBuilder.Append(string.Format("<span class='label'>Publication Date:</span> {0}", DataTypeObjectToString(item.PublicationDate))).Append(LineBreak);
                        if (item.PresentationDate != null)
                            stringBuilder.Append(string.Format("<span class='label'>Presentation Date:</span> {0}", DataTypeObjectToString(item.PresentationDate))).Append(LineBreak);
                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Education</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render performers
        /// </summary>
        /// <param name="performers"></param>
        /// <returns></returns>
        public static HtmlString ImmunizationPerformers(List<Immunization.PerformerComponent> performers)
        {
            // Null performers are skipped. Each actor reference is written by ResourceAsString,
            // followed by the function line, the extensions and a break.
            var stringBuilder = new StringBuilder();
            if (performers != null && performers.Any())
            {
                foreach (Immunization.PerformerComponent item in performers)
                {
                    if (item != null)
                    {
                        if (item.Actor != null)
                            stringBuilder.Append(ResourceAsString(item.Actor));
                        if (item.Function != null)
                            stringBuilder.Append(string.Format("<span class='label'>Function:</span> {0}", DataTypeObjectToString(item.Function))).Append(LineBreak);
                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Performers</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render a location
        /// </summary>
        /// <param name="locations"></param>
        /// <returns></returns>
        public static HtmlString EncounterLocation(List<Encounter.LocationComponent> locations)
        {
            // Null locations are skipped. Each location reference comes first, then its status,
            // physical type, period and extensions, with a break that separates consecutive
            // locations.
            var stringBuilder = new StringBuilder();
            if (locations != null && locations.Any())
            {
                foreach (Encounter.LocationComponent item in locations)
                {
                    if (item != null)
                    {
                        if (item.Location != null)
                            stringBuilder.Append(ResourceAsString(item.Location));
                        if (item.Status != null)
                            stringBuilder.Append(string.Format("<span class='label'>Status:</span> {0}", DataTypeObjectToString(item.Status))).Append(LineBreak);
                        if (item.PhysicalType != null)
                            stringBuilder.Append(string.Format("<span class='label'>Physical Type:</span> {0}", DataTypeObjectToString(item.PhysicalType))).Append(LineBreak);
                        if (item.Period != null)
                            stringBuilder.Append(string.Format("<span class='label'>Period:</span> {0}", DataTypeObjectToString(item.Period))).Append(LineBreak);
                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Locations</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render hospitalization
        /// </summary>
        /// <param name="hospitalization"></param>
        /// <returns></returns>
        public static HtmlString EncounterHospitalization(Encounter.HospitalizationComponent hospitalization)
        {
            // A null hospitalization gives an empty result. Fields are written in a fixed order:
            // origin and destination references, the coded fields, three code lists, the
            // pre-admission identifier and finally the extensions.
            var stringBuilder = new StringBuilder();

            if (hospitalization != null)
            {
                // Origin and Destination are passed without a null check because ResourceAsString
                // returns an empty string for a null reference.
                stringBuilder.Append(ResourceAsString(hospitalization.Origin));
                stringBuilder.Append(ResourceAsString(hospitalization.Destination));

                if (hospitalization.DischargeDisposition != null)
                    stringBuilder.Append(string.Format("<span class='label'>Discharge Disposition:</span> {0}", DataTypeObjectToString(hospitalization.DischargeDisposition))).Append(LineBreak);
                if (hospitalization.ReAdmission != null)
                    stringBuilder.Append(string.Format("<span class='label'>ReAdmission:</span> {0}", DataTypeObjectToString(hospitalization.ReAdmission))).Append(LineBreak);
                if (hospitalization.AdmitSource != null)
                    stringBuilder.Append(string.Format("<span class='label'>Admit Source:</span> {0}", DataTypeObjectToString(hospitalization.AdmitSource))).Append(LineBreak);

                if (hospitalization.SpecialArrangement != null)
                {
                    // Each of the three code lists gets its bold label only if it has a non-null
                    // entry. The loops pass every entry to CodingListToString, which reads Text,
                    // so the entries are expected to be non-null.
                    if (hospitalization.SpecialArrangement.Any(a => a != null))
                    {
                        stringBuilder.Append("<b>Special Arrangement</b><br/>");
                        foreach (CodeableConcept codeableConcept in hospitalization.SpecialArrangement)
                        {
                            stringBuilder.Append(CodingListToString(codeableConcept));
                            stringBuilder.Append(LineBreak);
                        }
                    }
                }
                if (hospitalization.SpecialCourtesy != null)
                {
                    if (hospitalization.SpecialCourtesy.Any(a => a != null))
                    {
                        stringBuilder.Append("<b>Special Courtesy</b><br/>");
                        foreach (CodeableConcept codeableConcept in hospitalization.SpecialCourtesy)
                        {
                            stringBuilder.Append(CodingListToString(codeableConcept));
                            stringBuilder.Append(LineBreak);
                        }
                    }
                }
                if (hospitalization.DietPreference != null)
                {
                    if (hospitalization.DietPreference.Any(a => a != null))
                    {
                        stringBuilder.Append("<b>Diet Preference</b><br/>");
                        foreach (CodeableConcept codeableConcept in hospitalization.DietPreference)
                        {
                            stringBuilder.Append(CodingListToString(codeableConcept));
                            stringBuilder.Append(LineBreak);
                        }
                    }
                }

                if (hospitalization.PreAdmissionIdentifier != null)
                {
                    // IdentifierAsString gets the prefix "PreAdmission", so its inner labels read
                    // "PreAdmissionIdentifier Value:" and "PreAdmission Identifier System:". These
                    // inner lines are placed after the outer "Pre-Admission Identifier:" label.
                    stringBuilder.Append(string.Format("<span class='label'>Pre-Admission Identifier:</span> {0}", IdentifierAsString(hospitalization.PreAdmissionIdentifier, "PreAdmission"))).Append(LineBreak);
                }
                stringBuilder.Append(AddAnyExtensions(hospitalization.Extension));
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Hospitalization</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render diagnosis
        /// </summary>
        /// <param name="diagnosis"></param>
        /// <returns></returns>
        public static HtmlString EncounterDiagnosis(List<Encounter.DiagnosisComponent> diagnosis)
        {
            // Null entries are skipped. Each diagnosis shows its condition reference, then its
            // rank and use, then its extensions and a closing break.
            var stringBuilder = new StringBuilder();
            if (diagnosis != null && diagnosis.Any())
            {
                foreach (Encounter.DiagnosisComponent item in diagnosis)
                {
                    if (item != null)
                    {
                        if (item.Condition != null)
                            stringBuilder.Append(ResourceAsString(item.Condition));
                        if (item.Rank != null)
                            stringBuilder.Append(string.Format("<span class='label'>Rank:</span> {0}", DataTypeObjectToString(item.Rank))).Append(LineBreak);
                        if (item.Use != null)
                            stringBuilder.Append(string.Format("<span class='label'>Use:</span> {0}", DataTypeObjectToString(item.Use))).Append(LineBreak);

                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Diagnosis</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render participants
        /// </summary>
        /// <param name="participants"></param>
        /// <returns></returns>
        public static HtmlString EncounterParticipants(List<Encounter.ParticipantComponent> participants)
        {
            // Null participants are skipped. Each participant's individual reference comes first,
            // then the period and one "Type:" line per concept.
            var stringBuilder = new StringBuilder();
            if (participants != null && participants.Any())
            {
                foreach (Encounter.ParticipantComponent item in participants)
                {
                    if (item != null)
                    {
                        if (item.Individual != null)
                            stringBuilder.Append(ResourceAsString(item.Individual));
                        if (item.Period != null)
                            stringBuilder.Append(string.Format("<span class='label'>Period:</span> {0}", DataTypeObjectToString(item.Period))).Append(LineBreak);
                        if (item.Type != null)
                        {
                            // Each type concept uses DataTypeObjectToString's plain-text form, so
                            // it reads as "text, display | code" on one line instead of the
                            // labelled multi-line form.
                            foreach (CodeableConcept type in item.Type)
                            {
                                stringBuilder.Append(string.Format("<span class='label'>Type:</span> {0}", DataTypeObjectToString(type))).Append(LineBreak);
                            }
                        }

                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Participants</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render history
        /// </summary>
        /// <param name="history"></param>
        /// <returns></returns>
        public static HtmlString EncounterClassHistory(List<Encounter.ClassHistoryComponent> history)
        {
            // Null entries are skipped. Each entry lists its class and period, then its extensions
            // and a break between entries.
            var stringBuilder = new StringBuilder();
            if (history != null && history.Any())
            {
                foreach (Encounter.ClassHistoryComponent item in history)
                {
                    if (item != null)
                    {
                        if (item.Class != null)
                            stringBuilder.Append(string.Format("<span class='label'>Class:</span> {0}", DataTypeObjectToString(item.Class))).Append(LineBreak);
                        if (item.Period != null)
                            stringBuilder.Append(string.Format("<span class='label'>Period:</span> {0}", DataTypeObjectToString(item.Period))).Append(LineBreak);

                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Class History</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render a status history
        /// </summary>
        /// <param name="history"></param>
        /// <returns></returns>
        public static HtmlString EncounterStatusHistory(List<Encounter.StatusHistoryComponent> history)
        {
            // Null entries are skipped. The status is written with its own ToString, not with
            // DataTypeObjectToString, and the period is shown as a start–end range.
            var stringBuilder = new StringBuilder();
            if (history != null && history.Any())
            {
                foreach (Encounter.StatusHistoryComponent item in history)
                {
                    if (item != null)
                    {
                        if (item.Status != null)
                            stringBuilder.Append(string.Format("<span class='label'>Status:</span> {0}", item.Status.ToString())).Append(LineBreak);
                        if (item.Period != null)
                            stringBuilder.Append(string.Format("<span class='label'>Period:</span> {0}", DataTypeObjectToString(item.Period))).Append(LineBreak);

                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Status History</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render a DocumentReference Context Component
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static HtmlString DocumentContext(DocumentReference.ContextComponent context)
        {
            // A null context gives an empty result. The lines are written in order: period, event
            // codes, facility type, practice setting, source patient, related references,
            // encounter references and extensions.
            var stringBuilder = new StringBuilder();

            if (context != null)
            {
                
                if (context.Period != null)
                    stringBuilder.Append(string.Format("<span class='label'>Period:</span> {0}", DataTypeObjectToString(context.Period))).Append(LineBreak);
                if (context.Event != null && context.Event.Any())
                {
                    foreach (CodeableConcept item in context.Event)
                    {
                        stringBuilder.Append(CodingListToString(item));
                        stringBuilder.Append(LineBreak);
                    }
                }
                // Facility type and practice setting are written only when EnumerateElements
                // yields at least one element, so an empty concept does not add a blank line.
                if (context.FacilityType != null && context.FacilityType.EnumerateElements().Any())
                {
                        stringBuilder.Append(CodingListToString(context.FacilityType)).Append(LineBreak);
                }
                if (context.PracticeSetting != null && context.PracticeSetting.EnumerateElements().Any())
                {
                        stringBuilder.Append(CodingListToString(context.PracticeSetting)).Append(LineBreak);

                }
                // The source patient reference goes through ResourceAsString. The extra break
                // after it separates it from the related references that follow.
                if (context.SourcePatientInfo != null)
                        stringBuilder.Append(ResourceAsString(context.SourcePatientInfo)).Append(LineBreak);
                
                if (context.Related != null && context.Related.Any())
                {
                    // The Related and Encounters groups each get a bold label when their list has
                    // entries. Each reference in them is followed by an extra break, so the
                    // references are separated from each other.
                    stringBuilder.Append("<b>Related</b>").Append(LineBreak);
                    foreach (ResourceReference item in context.Related)
                    {
                        stringBuilder.Append(ResourceAsString(item)).Append(LineBreak);
                    }
                }
                if (context.Encounter != null && context.Encounter.Any())
                {
                    stringBuilder.Append("<b>Encounters</b>").Append(LineBreak);
                    foreach (ResourceReference item in context.Encounter)
                    {
                        stringBuilder.Append(ResourceAsString(item)).Append(LineBreak);
                    }
                }
                stringBuilder.Append(AddAnyExtensions(context.Extension));
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Context</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render a DocumentReference RelatesTo
        /// </summary>
        /// <param name="relatesToList"></param>
        /// <returns></returns>
        public static HtmlString DocumentRelatesTo(List<DocumentReference.RelatesToComponent> relatesToList)
        {
            // A null list gives an empty result, and null items are skipped. Items are not
            // separated by an extra break. Each item's code and target reference lines end with
            // their own breaks.
            var stringBuilder = new StringBuilder();
            if (relatesToList != null)
            {
                foreach (DocumentReference.RelatesToComponent item in relatesToList)
                {
                    if (item != null)
                    {
                        if (item.Code != null)
                            stringBuilder.Append(string.Format("<span class='label'>Code:</span> {0}", item.Code.ToString())).Append(LineBreak);
                        if (item.Target != null)
                            stringBuilder.Append(ResourceAsString(item.Target));    
                         stringBuilder.Append(AddAnyExtensions(item.Extension));
                    }
                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Relates To</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render a list of DocumentReference Content
        /// </summary>
        /// <param name="documents"></param>
        /// <param name="title"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public static HtmlString Documents(List<DocumentReference.ContentComponent> documents, string title, string parentId)
        {
            // Entries must be non-null. Each content item writes its format line, its attachment
            // through AttachmentToString (with parentId passed on for the link) and its
            // extensions.
            var stringBuilder = new StringBuilder();
            if (documents != null && documents.Any())
            {

                foreach (DocumentReference.ContentComponent item in documents)
                {
                    if (item.Format != null)
                        stringBuilder.Append(string.Format("<span class='label'>Format:</span> {0}", DataTypeObjectToString(item.Format))).Append(LineBreak);

                    stringBuilder.Append(AttachmentToString(item.Attachment, parentId));

                    stringBuilder.Append(AddAnyExtensions(item.Extension));
                }
            }
            // The heading needs a non-empty title, not just a non-null one. An empty title returns
            // the content with no heading.
            if (stringBuilder.Length > 0 && !string.IsNullOrEmpty(title))
            {
                stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render text and code items (eg. CarePlan activity details)
        /// </summary>
        /// <param name="text"></param>
        /// <param name="codes"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString TextAndCondableBlock(string text, List<CodeableConcept> codes, string title)
        {
            // The free text is HTML-encoded and written as its own line, with no label.
            var stringBuilder = new StringBuilder();
            if (!string.IsNullOrEmpty(text))
            {
                stringBuilder.Append(WebUtility.HtmlEncode(text)).Append(LineBreak);
            }
            if (codes != null && codes.Any())
            {
                // When text came first, an extra break leaves a blank line before the codes.
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(LineBreak);
                // Concepts must be non-null. No break is added between concepts here, because each
                // coding line that CodingListToString writes already ends with one.
                foreach (CodeableConcept codeableConcept in codes)
                {
                    stringBuilder.Append(CodingListToString(codeableConcept));
                }
            }

            if (stringBuilder.Length > 0 && !string.IsNullOrEmpty(title))
            {
                stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render diagnostic medias
        /// </summary>
        /// <param name="medias"></param>
        /// <returns></returns>
        public static HtmlString Media(List<DiagnosticReport.MediaComponent> medias)
        {
            // medias must be non-null, because Enumerable.Any throws on a null source. Null
            // entries inside the list are skipped, and each item ends with a break.
            var stringBuilder = new StringBuilder();

            if (medias.Any())
            {
                foreach (DiagnosticReport.MediaComponent item in medias)
                {
                    if (item != null)
                    {
                        if (item.Comment != null)
                            stringBuilder.Append(string.Format("<span class='label'>Comment:</span> {0}", WebUtility.HtmlEncode(item.Comment))).Append(LineBreak);

                        if (item.Link != null)
                            stringBuilder.Append(ResourceAsString(item.Link));
                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
                if (stringBuilder.Length > 0)
                    stringBuilder.Insert(0, "<h3>Media</h3>").Append(LineBreak);
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render stage
        /// </summary>
        /// <param name="stages"></param>
        /// <returns></returns>
        public static HtmlString Stages(List<Condition.StageComponent> stages)
        {
            // stages must be non-null, because Enumerable.Any throws on a null source. Each stage
            // gets its own numbered h3, and no single heading is added over the whole list.
            var stringBuilder = new StringBuilder();
            if (stages.Any())
            {
                // The loop counter starts at 1 so it can be used directly as the visible number,
                // and the list is read at i - 1. Null stages are skipped but still use up their
                // number, so [null, stage] shows only "Stage 2".
                for (int i = 1; i <= stages.Count; i++)
                {
                    Condition.StageComponent item = stages[i - 1];
                    if (item != null)
                    {
                        stringBuilder.Append(string.Format("<h3>Stage {0}</h3>", i));
                        if (item.Type != null)
                            stringBuilder.Append(string.Format("<span class='label'>Type:</span> {0}", DataTypeObjectToString(item.Type))).Append(LineBreak);
                        if (item.Summary != null)
                            stringBuilder.Append(string.Format("<span class='label'>Summary:</span> {0}", DataTypeObjectToString(item.Summary))).Append(LineBreak);
                        if (item.Assessment != null && item.Assessment.Any())
                        {
                            foreach (ResourceReference resourceReference in item.Assessment)
                            {
                                // Each assessment reference is written by ResourceAsString with
                                // its own labels. Consecutive references rely on the breaks that
                                // ResourceAsString already put at the end of its lines.
                                stringBuilder.Append(ResourceAsString(resourceReference));
                            }
                        }
                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render evidence
        /// </summary>
        /// <param name="evidences"></param>
        /// <returns></returns>
        public static HtmlString Evidences(List<Condition.EvidenceComponent> evidences)
        {
            // evidences must be non-null, because Enumerable.Any throws on null. Numbering and
            // null-skipping work as in Stages: the number follows list position, so skipped nulls
            // leave gaps.
            var stringBuilder = new StringBuilder();
            if (evidences.Any())
            {
                for (int i = 1; i <= evidences.Count; i++)
                {
                    Condition.EvidenceComponent item = evidences[i - 1];
                    if (item != null)
                    {
                        stringBuilder.Append(string.Format("<h3>Stage {0}</h3>", i));
                        if (item.Code != null)
                            foreach (CodeableConcept codeableConcept in item.Code)
                            {
                                // Each code concept is one line in DataTypeObjectToString's
                                // plain-text form: "text, display | code".
                                stringBuilder.Append(string.Format("<span class='label'>Code:</span> {0}", DataTypeObjectToString(codeableConcept))).Append(LineBreak);
                            }
                        if (item.Detail != null && item.Detail.Any())
                        {
                            foreach (ResourceReference resourceReference in item.Detail)
                            {
                                stringBuilder.Append(ResourceAsString(resourceReference));
                            }
                        }

                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render participants
        /// </summary>
        /// <param name="participants"></param>
        /// <returns></returns>
        public static HtmlString Participants(List<Appointment.ParticipantComponent> participants)
        {
            // participants must be non-null, because Enumerable.Any throws on null. Each non-null
            // participant gets a heading numbered by list position, and null entries are skipped
            // without renumbering.
            var stringBuilder = new StringBuilder();
            if (participants.Any())
            {
                for (int i = 1; i <= participants.Count; i++)
                {
                    Appointment.ParticipantComponent item = participants[i - 1];

                    if (item != null)
                    {
                        stringBuilder.Append(string.Format("<h3>Participant {0}</h3>", i));
                        if (item.Type != null)
                        {
                            foreach (CodeableConcept codeableConcept in item.Type)
                            {
                                stringBuilder.Append(string.Format("<span class='label'>Type:</span> {0}", DataTypeObjectToString(codeableConcept))).Append(LineBreak);
                            }
                        }

                        if (item.Actor != null)
                            stringBuilder.Append(ResourceAsString(item.Actor));
                        // Required and Status are written with their own ToString, not passed
                        // through DataTypeObjectToString.
                        if (item.Required != null)
                            stringBuilder.Append(string.Format("<span class='label'>Required:</span> {0}", item.Required.ToString())).Append(LineBreak);
                        if (item.Status != null)
                            stringBuilder.Append(string.Format("<span class='label'>Status:</span> {0}", item.Status.ToString())).Append(LineBreak);
                        if (item.Period != null)
                            stringBuilder.Append(string.Format("<span class='label'>Period:</span> {0}", DataTypeObjectToString(item.Period))).Append(LineBreak);

                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render reaction
        /// </summary>
        /// <param name="reactions"></param>
        /// <returns></returns>
        public static HtmlString Reactions(List<AllergyIntolerance.ReactionComponent> reactions)
        {
            // reactions must be non-null, because Enumerable.Any throws on null. Each non-null
            // reaction gets a heading numbered by list position. Description and Onset are plain
            // strings and are HTML-encoded directly.
            var stringBuilder = new StringBuilder();
            if (reactions.Any())
            {
                for (int i = 1; i <= reactions.Count; i++)
                {
                    AllergyIntolerance.ReactionComponent item = reactions[i - 1];

                    if (item != null)
                    {
                        stringBuilder.Append(string.Format("<h3>Reaction {0}</h3>", i));
                        if (!string.IsNullOrEmpty(item.Description))
                            stringBuilder.Append(string.Format("<span class='label'>Description:</span> {0}", WebUtility.HtmlEncode(item.Description))).Append(LineBreak);
                        if (!string.IsNullOrEmpty(item.Onset))
                            stringBuilder.Append(string.Format("<span class='label'>Onset:</span> {0}", WebUtility.HtmlEncode(item.Onset))).Append(LineBreak);
                        if (item.Substance != null)
                            stringBuilder.Append(string.Format("<span class='label'>Substance:</span> {0}", DataTypeObjectToString(item.Substance))).Append(LineBreak);
                        if (item.Manifestation != null)
                        {
                            foreach (CodeableConcept codeableConcept in item.Manifestation)
                            {
                                // Each manifestation concept is one line in
                                // DataTypeObjectToString's plain-text form.
                                stringBuilder.Append(string.Format("<span class='label'>Manifestation:</span> {0}", DataTypeObjectToString(codeableConcept))).Append(LineBreak);
                            }
                        }
                        if (item.Severity != null)
                            stringBuilder.Append(string.Format("<span class='label'>Severity:</span> {0}", item.Severity?.ToString())).Append(LineBreak);
                        if (item.ExposureRoute != null)
                            stringBuilder.Append(string.Format("<span class='label'>Exposure Route:</span> {0}", DataTypeObjectToString(item.ExposureRoute))).Append(LineBreak);
                        // Note must be non-null here, because Enumerable.Any throws on null. Each
                        // annotation is rendered with "Note" as its text label.
                        if (item.Note.Any())
                        {
                            foreach (Annotation annotation in item.Note)
                            {
                                stringBuilder.Append(Annotation(annotation, "Note"));
                            }
                        }
                        stringBuilder.Append(AddAnyExtensions(item.Extension));
                        stringBuilder.Append(LineBreak);
                    }
                }
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render an Annotation
        /// </summary>
        /// <param name="annotation"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static string Annotation(Annotation annotation, string title)
        {
            // A null annotation gives an empty string. Otherwise the text line comes first with
            // title as its label, then the time, the author and the extensions.
            var stringBuilder = new StringBuilder();
            if (annotation != null)
            {
                // A null title falls back to "Text", so the first line is never left without a
                // label.
                if (title == null)
                    title = "Text";

                // This line is written even when Text is null. It then shows the label with an
                // empty value.
                stringBuilder.Append(string.Format("<span class='label'>{0}:</span> {1}", title, WebUtility.HtmlEncode(annotation.Text?.ToString()))).Append(LineBreak);
                if (!string.IsNullOrEmpty(annotation.Time))
                    stringBuilder.Append(string.Format("<span class='label'>Time:</span> {0}", WebUtility.HtmlEncode(annotation.Time))).Append(LineBreak);
                // Author is a choice element, so DataTypeObjectToString picks the branch for its
                // runtime type. A reference becomes ResourceAsString's multi-line labelled text,
                // and a string becomes encoded text. An empty result writes no line.
                var authorStr = DataTypeObjectToString(annotation.Author);
                if (!string.IsNullOrEmpty(authorStr))
                    stringBuilder.Append(string.Format("<span class='label'>Author:</span> {0}", authorStr)).Append(LineBreak);

                stringBuilder.Append(AddAnyExtensions(annotation.Extension));
            }
            TidyUpNewLines(stringBuilder);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Render annotations
        /// </summary>
        /// <param name="annotations"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString Annotations(List<Annotation> annotations, string title)
        {
            // annotations must be non-null, because Enumerable.Any throws on null. The same title
            // is used as the section heading and as each annotation's text label. A null title
            // gives "Text" labels and no heading.
            var stringBuilder = new StringBuilder();
            if (annotations.Any())
            {
                foreach (Annotation annotation in annotations)
                {
                    stringBuilder.Append(Annotation(annotation, title));
                }
                if (stringBuilder.Length > 0 && title != null)
                {
                    stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
                }
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render shel life and storage
        /// </summary>
        /// <param name="shelfLife"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString ShelfLifeStorage(List<ProductShelfLife> shelfLife, string title)
        {
            // shelfLife must be non-null, because Enumerable.Any throws on null. The heading is
            // added only when content was written and a title was given.
            var stringBuilder = new StringBuilder();
            if (shelfLife.Any())
            {
                foreach (ProductShelfLife item in shelfLife)
                {
                    if (item.Identifier != null)
                    {
                        // IdentifierAsString writes its own labelled Value and System lines. They
                        // follow straight after this outer label.
                        stringBuilder.Append(string.Format("<span class='label'>Identifier:</span> {0}", IdentifierAsString(item.Identifier))).Append(LineBreak);
                    }
                    if (item.Type != null)
                    {
                        stringBuilder.Append(string.Format("<span class='label'>Identifier:</span> {0}", DataTypeObjectToString(item.Type)));
                    }
                    if (item.Period != null)
                    {
                        stringBuilder.Append(string.Format("<span class='label'>Period:</span> {0}", DataTypeObjectToString(item.Period)));
                    }
                    // SpecialPrecautionsForStorage must be non-null, because foreach on a null
                    // collection throws. Each concept uses DataTypeObjectToString's plain-text
                    // form.
                    foreach (CodeableConcept codeableConcept in item.SpecialPrecautionsForStorage)
                    {
                        stringBuilder.Append(string.Format("<span class='label'>Special Precautions For Storage:</span> {0}", DataTypeObjectToString(codeableConcept)));
                    }
                }
                if (stringBuilder.Length > 0 && title != null)
                {
                    stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
                }
            }

            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render physical characteristics 
        /// </summary>
        /// <param name="prodCharacteristic"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString PhysicalCharacteristics(ProdCharacteristic prodCharacteristic, string title)
        {
            // A null characteristic gives an empty result. The dimension, volume and appearance
            // fields are written in a fixed order, each through DataTypeObjectToString.
            var stringBuilder = new StringBuilder();
            if (prodCharacteristic != null)
            {
                if (prodCharacteristic.Height != null)
                {
                    stringBuilder.Append(string.Format("<span class='label'>Height:</span> {0}", DataTypeObjectToString(prodCharacteristic.Height))).Append(LineBreak);
                }
                if (prodCharacteristic.Width != null)
                {
                    stringBuilder.Append(string.Format("<span class='label'>Width:</span> {0}", DataTypeObjectToString(prodCharacteristic.Width))).Append(LineBreak);
                }
                if (prodCharacteristic.Depth != null)
                {
                    stringBuilder.Append(string.Format("<span class='label'>Depth:</span> {0}", DataTypeObjectToString(prodCharacteristic.Depth))).Append(LineBreak);
                }
                if (prodCharacteristic.Weight != null)
                {
                    stringBuilder.Append(string.Format("<span class='label'>Weight:</span> {0}", DataTypeObjectToString(prodCharacteristic.Weight))).Append(LineBreak);
                }
                if (prodCharacteristic.NominalVolume != null)
                {
                    stringBuilder.Append(string.Format("<span class='label'>Nominal Volume:</span> {0}", DataTypeObjectToString(prodCharacteristic.NominalVolume))).Append(LineBreak);
                }
                if (prodCharacteristic.ExternalDiameter != null)
                {
                    stringBuilder.Append(string.Format("<span class='label'>External Diameter:</span> {0}", DataTypeObjectToString(prodCharacteristic.ExternalDiameter))).Append(LineBreak);
                }
                if (prodCharacteristic.Shape != null)
                {
                    stringBuilder.Append(string.Format("<span class='label'>Shape:</span> {0}", DataTypeObjectToString(prodCharacteristic.Shape))).Append(LineBreak);
                }
                if (prodCharacteristic.Color != null)
                {
                    stringBuilder.Append(string.Format("<span class='label'>Color:</span> {0}", DataTypeObjectToString(prodCharacteristic.Color))).Append(LineBreak);
                }
                if (prodCharacteristic.Imprint != null)
                {
                    stringBuilder.Append(string.Format("<span class='label'>Imprint:</span> {0}", DataTypeObjectToString(prodCharacteristic.Imprint))).Append(LineBreak);
                }
                if (prodCharacteristic.Scoring != null)
                {
                    stringBuilder.Append(string.Format("<span class='label'>Scoring:</span> {0}", DataTypeObjectToString(prodCharacteristic.Scoring))).Append(LineBreak);
                }

                // Image must be non-null, because Enumerable.Any throws on null. Images themselves
                // are not drawn; a fixed placeholder line is written when any are present.
                if (prodCharacteristic.Image.Any())
                {
                    stringBuilder.Append("<span class='label'>Image:</span> Not supported<br/>");
                }
            }



            if (stringBuilder.Length > 0 && title != null)
            {
                stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render code block
        /// </summary>
        /// <param name="code"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString CodeableConceptSingle(CodeableConcept code, string title)
        {
            // A null code becomes a one-item list holding null. CodeableConceptList skips that
            // null, so the result is empty.
            List<CodeableConcept> codes = new List<CodeableConcept>() { code };

            return CodeableConceptList(codes, title);
        }
        /// <summary>
        /// Render code block
        /// </summary>
        /// <param name="value"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString StringAsSection(FhirString value, string title)
        {
            // A null value gives an empty result. The heading is added whenever text or extensions
            // were written; title is not checked for null here.
            var stringBuilder = new StringBuilder();
            if (value != null)
            {
                if (!string.IsNullOrEmpty(value.Value))
                {
                    stringBuilder.Append(WebUtility.HtmlEncode(value.Value)).Append(LineBreak);
                }
                stringBuilder.Append(AddAnyExtensions(value.Extension));
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
                }

                TidyUpNewLines(stringBuilder);
            }
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render code block
        /// </summary>
        /// <param name="codes"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString CodeableConceptList(List<CodeableConcept> codes, string title)
        {
            // codes must be non-null, because Enumerable.Any throws on null. Null concepts are
            // skipped, and each concept that is rendered is followed by a break.
            var stringBuilder = new StringBuilder();
            if (codes.Any())
            {
                foreach (CodeableConcept code in codes)
                {
                    if (code != null)
                    {
                        stringBuilder.Append(CodingListToString(code));
                        stringBuilder.Append(LineBreak);
                    }
                }
                if (stringBuilder.Length > 0 && title != null)
                {
                    stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
                }
            }

            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render codes
        /// </summary>
        /// <param name="code"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static string CodingListToString(CodeableConcept code, string prefix = null)
        {
            // code must be non-null, because its Text and Coding are read without a check. This
            // overload builds labelled HTML lines. The List<Coding> overload with the same name
            // returns plain "display | code" text instead, and the compiler picks between them by
            // argument type. prefix is passed on to every coding's labels.
            var stringBuilder = new StringBuilder();

            if (!string.IsNullOrEmpty(code.Text))
            {
                stringBuilder.Append(string.Format("<span class='label'>{0}Text:</span> {1}", prefix, WebUtility.HtmlEncode(code.Text))).Append(LineBreak);
            }
            // The concept's own extensions are written after its text and before its codings.
            stringBuilder.Append(AddAnyExtensions(code.Extension));

            foreach (Coding item in code.Coding)
            {
                // Each coding is followed by one more break. Since CodingItemToString's lines
                // already end in a break, consecutive codings are separated by a blank line. An
                // empty coding still adds a single break, which is not trimmed here.
                stringBuilder.Append(CodingItemToString(item, prefix)).Append(LineBreak);
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Render a list of codings
        /// </summary>
        /// <param name="codes"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString CodingList(List<Coding> codes, string title)
        {
            // A null list, or one holding only nulls, gives an empty result.
            var stringBuilder = new StringBuilder();
            if (codes != null)
            {
                if (codes.Any(a => a != null))
                {
                    // The caller's list is assigned to a new concept that has no Text, so only the
                    // codings are rendered. Null entries reach CodingItemToString, which returns
                    // an empty string for them.
                    stringBuilder.Append(CodingListToString(new CodeableConcept() { Coding = codes }));

                    if (stringBuilder.Length > 0 && title != null)
                    {
                        stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
                    }
                }
            }

            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render a codeable concept list
        /// </summary>
        /// <param name="code"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString CodingList(CodeableConcept code, string title)
        {
            // A null concept gives an empty result. Otherwise its text, extensions and codings are
            // rendered by CodingListToString, and the heading is added when content and title are
            // both present.
            var stringBuilder = new StringBuilder();
            if (code != null)
            {

                stringBuilder.Append(CodingListToString(code));

                if (stringBuilder.Length > 0 && title != null)
                {
                    stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
                }
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render a single coding
        /// </summary>
        /// <param name="coding"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static string CodingItemToString(Coding coding, string prefix = null)
        {
            // A null coding gives an empty string. Lines are written in order: display, code,
            // system, user-selected flag, then extensions.
            var stringBuilder = new StringBuilder();

            if (coding != null)
            {

                if (!string.IsNullOrEmpty(coding.Display))
                    stringBuilder.Append(string.Format("<span class='label'>{0}Display:</span> {1}", prefix, WebUtility.HtmlEncode(coding.Display))).Append(LineBreak);
                // The code is left out when it equals the display, so Display "kg" with Code "kg"
                // shows only the Display line. The comparison is exact and case-sensitive.
                if (!string.IsNullOrEmpty(coding.Code) && coding.Code != coding.Display)
                    stringBuilder.Append(string.Format("<span class='label'>{0}Code:</span> {1}", prefix, WebUtility.HtmlEncode(coding.Code))).Append(LineBreak);

                if (!string.IsNullOrEmpty(coding.System))
                    stringBuilder.Append(string.Format("<span class='label'>{0}System:</span> {1}", prefix, WebUtility.HtmlEncode(coding.System))).Append(LineBreak);

                if (coding.UserSelected != null)
                    stringBuilder.Append(string.Format("<span class='label'>{0}User Selected:</span> {1}", prefix, coding.UserSelected.Value.ToString())).Append(LineBreak);

                stringBuilder.Append(AddAnyExtensions(coding.Extension));
            }
            TidyUpNewLines(stringBuilder);
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Render a list of links
        /// </summary>
        /// <param name="links"></param>
        /// <returns></returns>
        public static HtmlString Links(List<Patient.LinkComponent> links)
        {
            // links and its entries must be non-null. Each link's type is written with its own
            // ToString, and the other reference is rendered by ResourceAsString.
            var stringBuilder = new StringBuilder();

            foreach (Patient.LinkComponent link in links)
            {
                if (link.Type != null)
                    stringBuilder.Append(string.Format("<span class='label'>Type:</span> {0}", link.Type.ToString())).Append(LineBreak);
                if (link.Other != null)
                    stringBuilder.Append(ResourceAsString(link.Other));
            }

            if (stringBuilder.Length > 0)
            {
                stringBuilder.Insert(0, "<h3>Links</h3>").Append(LineBreak);
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render attachment with an link to document viewer or downpal link
        /// </summary>
        /// <param name="attachment"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public static string AttachmentToString(Attachment attachment, string parentId)
        {
            // A null attachment gives an empty string. The returned text is not tidied, so it may
            // end with several breaks.
            var stringBuilder = new StringBuilder();
            if (attachment != null)
            {
                // The DTO is built first, but it is used only on the URL line below. Its
                // Base64Data therefore matters only when Url is set.
                DocumentDto doc = new DocumentDto
                {
                    ParentId = parentId,
                    Url = attachment.Url,
                    ContentType = attachment.ContentType
                };
                // Any exception during the Base64 conversion is logged through
                // Utilities.WriteToDebugLogFile with its message. Rendering then carries on
                // without the data.
                try
                {
                    if (attachment.Data != null && attachment.Data.Length > 0)
                    {
                        try
                        {
                            doc.Base64Data = Convert.ToBase64String(attachment.Data);
                        }
                        catch (Exception exc)
                        {
                            Utilities.WriteToDebugLogFile(exc.Message);
                        }
                    }
                }
                catch (Exception exc)
                {
                    Utilities.WriteToDebugLogFile(exc.Message);
                }
                if (!string.IsNullOrEmpty(attachment.Title))
                    stringBuilder.Append(string.Format("<span class='label'>Title:</span> {0}", WebUtility.HtmlEncode(attachment.Title))).Append(LineBreak);

                if (!string.IsNullOrEmpty(attachment.Creation))
                    stringBuilder.Append(string.Format("<span class='label'>Created Date:</span> {0}", WebUtility.HtmlEncode(attachment.Creation))).Append(LineBreak);

                if (!string.IsNullOrEmpty(attachment.Language))
                    stringBuilder.Append(string.Format("<span class='label'>Language:</span> {0}", WebUtility.HtmlEncode(attachment.Language))).Append(LineBreak);

                // Size is a number and is formatted directly, with no HTML encoding.
                if (attachment.Size != null)
                    stringBuilder.Append(string.Format("<span class='label'>Size:</span> {0}", attachment.Size)).Append(LineBreak);

                if (!string.IsNullOrEmpty(attachment.ContentType))
                    stringBuilder.Append(string.Format("<span class='label'>Content type:</span> {0}", WebUtility.HtmlEncode(attachment.ContentType))).Append(LineBreak);

                if (attachment.Url != null)
                {
                    // The link markup comes from ToStringHelper for a one-item list holding the
                    // DTO, and it is inserted after the URL label without further encoding.
                    string _newFileName = ToStringHelper.AttachementsListToCellString(new List<DocumentDto> { doc });
                    stringBuilder.Append(string.Format("<span class='label'>URL:</span> {0}", _newFileName)).Append(LineBreak);
                }
                stringBuilder.Append(AddAnyExtensions(attachment.Extension));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Render a list of attachments
        /// </summary>
        /// <param name="attachments"></param>
        /// <param name="title"></param>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public static HtmlString Attachments(List<Attachment> attachments, string title, string parentId)
        {
            // attachments must be non-null, because foreach on a null collection throws. A heading
            // is added whenever there is content; title is not checked for null or empty.
            var stringBuilder = new StringBuilder();

            foreach (Attachment attachment in attachments)
            {
                stringBuilder.Append(AttachmentToString(attachment, parentId));
            }
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render a resource as string
        /// </summary>
        /// <param name="resource"></param>
        /// <returns></returns>
        public static string ResourceAsString(this Resource resource)
        {
            // A null resource gives an empty string. Otherwise a display line is built from the
            // reference helpers, followed by the encoded resource Id.
            var stringBuilder = new StringBuilder();
            if (resource != null)
            {
                // The reference helper takes a list, so the resource is wrapped in a one-item list
                // and only the first result is used.
                List<ReferenceDetailsDto> referenceDtos = FhirResourceHelper.ReferenceDtoFromResourceList(new List<Resource> { resource });
                ReferenceDetailsDto referenceDto = referenceDtos.FirstOrDefault();
                string display = ToStringHelper.ResourceToCellString(referenceDto);
                if (!string.IsNullOrEmpty(display))
                {
                    // The display text from ToStringHelper is written after the "Resource Type:"
                    // label without encoding.
                    stringBuilder.Append(string.Format("<span class='label'>Resource Type:</span> {0}", display)).Append(LineBreak);
                }

                if (resource.Id != null)
                    stringBuilder.Append(string.Format("<span class='label'>Resource Id:</span> {0}", WebUtility.HtmlEncode(resource.Id))).Append(LineBreak);
            }
            TidyUpNewLines(stringBuilder);
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Render a ResourceReference
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="extraData"></param>
        /// <returns></returns>
        public static string ResourceAsString(this ResourceReference resource, object extraData = null)
        {
            // A null reference gives an empty string. Otherwise the reference is shown either by
            // its identifier or by its type and display, then its extensions, then any extra data.
            var stringBuilder = new StringBuilder();
            if (resource != null)
            {
                ReferenceDetailsDto referenceDto = FhirResourceHelper.ReferenceDtoFromObject(resource);
                // IdentifierAsString returns non-empty text for any non-null identifier, because
                // it always writes both labels. So this branch is taken whenever the reference has
                // an Identifier, even a blank one, and the reference type and URL lines are then
                // skipped.
                string display = IdentifierAsString(resource.Identifier);
                if (!string.IsNullOrEmpty(display))
                {
                    stringBuilder.Append(IdentifierAsString(resource.Identifier));
                    if (!string.IsNullOrEmpty(resource.Display))
                        stringBuilder.Append(string.Format("<span class='label'>Display:</span> {0}", WebUtility.HtmlEncode(resource.Display))).Append(LineBreak);
                }
                else
                {
                    // Without an identifier, the label is the reference type from the helper DTO,
                    // such as "Patient:", followed by the helper's display text. The URL goes on
                    // its own line.
                    display = ToStringHelper.ResourceToCellString(referenceDto);
                    if (!string.IsNullOrEmpty(display))
                    {
                        stringBuilder.Append(string.Format("<span class='label'>{0}:</span> {1}", WebUtility.HtmlEncode(referenceDto.Type?.ToString()), display)).Append(LineBreak);
                    }
                    if (resource.Url != null)
                        stringBuilder.Append(string.Format("<span class='label'>URL:</span> {0}", WebUtility.HtmlEncode(resource.Url.ToString()))).Append(LineBreak);
                }
                stringBuilder.Append(AddAnyExtensions(resource.Extension));
                // extraData lets callers add lines under the reference. A List of CodeableConcept
                // gives one labelled block per concept, each followed by a break. Any other object
                // is converted by DataTypeObjectToString with no break after it.
                if (extraData != null)
                {
                    if (extraData is List<CodeableConcept>)
                    {
                        List<CodeableConcept> codes = (List<CodeableConcept>)extraData;
                        foreach (CodeableConcept code in codes)
                        {
                            stringBuilder.Append(CodingListToString(code)).Append(LineBreak);
                        }
                    }
                    else
                    {
                        stringBuilder.Append(DataTypeObjectToString(extraData));
                    }
                }
            }
            TidyUpNewLines(stringBuilder);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Render a ResourceReference
        /// </summary>
        /// <param name="resource"></param>
        /// <param name="title"></param>
        /// <param name="extraData"></param>
        /// <returns></returns>
        public static HtmlString Resource(ResourceReference resource, string title = null, object extraData = null)
        {
            // A null reference gives an empty result. The heading needs a non-empty title and
            // non-empty content.
            var stringBuilder = new StringBuilder();
            if (resource != null)

            {
                stringBuilder.Append(ResourceAsString(resource, extraData));
                if (stringBuilder.Length > 0 && !string.IsNullOrEmpty(title))
                {
                    stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
                }
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());

        }

        /// <summary>
        /// Render a list of ResourceReference
        /// </summary>
        /// <param name="resources"></param>
        /// <param name="title"></param>
        /// <param name="extraData"></param>
        /// <returns></returns>
        public static HtmlString Resources(List<ResourceReference> resources, string title = null, object extraData = null)
        {
            // resources must be non-null, because Enumerable.Any throws on null. Each reference is
            // followed by a break, and the same extraData is written under every reference.
            var stringBuilder = new StringBuilder();
            if (resources.Any())
            {
                foreach (ResourceReference resource in resources)
                {
                    stringBuilder.Append(ResourceAsString(resource, extraData)).Append(LineBreak);
                }
                if (stringBuilder.Length > 0 && !string.IsNullOrEmpty(title))
                {
                    stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
                }
            }

            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render an identifier
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static HtmlString Identifier(Identifier identifier, string prefix = null)
        {
            // This is a thin HtmlString wrapper over IdentifierAsString that also tidies the break
            // runs.
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(IdentifierAsString(identifier, prefix));
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render an identifier as a string
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static string IdentifierAsString(this Identifier identifier, string prefix = null)
        {
            // A null identifier gives an empty string. Otherwise both lines are always written,
            // and a null Value or System shows the label with an empty value. With prefix "X" the
            // labels read "XIdentifier Value:" and "X Identifier System:".
            var stringBuilder = new StringBuilder();
            if (identifier != null)
            {
                stringBuilder.Append(string.Format("<span class='label'>{0}Identifier Value:</span> {1}", prefix, WebUtility.HtmlEncode(identifier.Value))).Append(LineBreak);
                stringBuilder.Append(string.Format("<span class='label'>{0} Identifier System:</span> {1}", prefix, WebUtility.HtmlEncode(identifier.System))).Append(LineBreak);
                // No tidying is done here, so the caller's own TidyUpNewLines handles the trailing
                // break.
                stringBuilder.Append(AddAnyExtensions(identifier.Extension));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Render an object parameter complimant
        /// </summary>
        /// <param name="ob"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static HtmlString ObjectParameter(object ob, string name)
        {
            // An empty conversion writes nothing. A non-empty name gives a labelled line;
            // otherwise the value is written on its own, with no label.
            StringBuilder stringBuilder = new StringBuilder();
            string dataStr = DataTypeObjectToString(ob);

            if (!string.IsNullOrEmpty(dataStr))
            {
                if (!string.IsNullOrEmpty(name))
                {
                    stringBuilder.Append(string.Format("<span class='label'>{0}:</span> {1}", name, dataStr)).Append(LineBreak);
                }
                else
                {
                    stringBuilder.Append(dataStr).Append(LineBreak);
                }
            }

            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render a list of contacts
        /// </summary>
        /// <param name="contacts"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString Contacts(List<ContactDetail> contacts, string title = null)
        {
            // contacts must be non-null, and each contact's Telecom list too, because foreach
            // throws on null collections.
            var stringBuilder = new StringBuilder();

            foreach (ContactDetail item in contacts)
            {
                // A break goes before every contact except the first, leaving a blank line between
                // contacts.
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(LineBreak);
                if (!string.IsNullOrEmpty(item.Name))
                    stringBuilder.Append(string.Format("<span class='label'>Name:</span> {0}", WebUtility.HtmlEncode(item.Name))).Append(LineBreak);
                foreach (ContactPoint contacPoint in item.Telecom)
                {
                    // The prefix "Telecom " gives labels such as "Telecom Value:", and an extra
                    // break separates consecutive contact points.
                    stringBuilder.Append(Telecom(contacPoint, "Telecom ")).Append(LineBreak);
                }
            }

            if (stringBuilder.Length > 0)
            {
                // A trailing break is added before the heading. TidyUpNewLines then cuts any
                // resulting run back to two breaks.
                stringBuilder.Append(LineBreak);
                if (!string.IsNullOrEmpty(title))
                {

                    stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
                }
            }

            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render a list of strings
        /// </summary>
        /// <param name="list"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString StringList(IEnumerable<string> list, string title = null)
        {
            // list must be non-null, because foreach throws on a null collection. Null and empty
            // strings are skipped, and each remaining string is HTML-encoded on its own line.
            var stringBuilder = new StringBuilder();

            foreach (var str in list)
            {
                if (!string.IsNullOrEmpty(str))
                    stringBuilder.Append(WebUtility.HtmlEncode(str)).Append(LineBreak);
            }

            if (stringBuilder.Length > 0)
            {
                stringBuilder.Append(LineBreak);
                if (!string.IsNullOrEmpty(title))
                {

                    stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);
                }
            }

            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render a list of contacts
        /// </summary>
        /// <param name="contacts"></param>
        /// <returns></returns>
        public static HtmlString Contacts(List<Patient.ContactComponent> contacts)
        {
            // contacts must be non-null. Each contact block carries its own heading, and no
            // heading is added over the whole list.
            var stringBuilder = new StringBuilder();
            for (int i = 0; i < contacts.Count; i++)
            {
                // A number is passed only when there is more than one contact. So three contacts
                // get "Contact 1" to "Contact 3", and a single contact gets the heading "Contact "
                // with no number.
                stringBuilder.Append(Contact(contacts[i], contacts.Count > 1 ? i + 1 : null));
            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Builds one patient contact block: name, relationships, gender, period, address,
        /// telecoms, organization and extensions, with the heading inserted last and only if
        /// something was written.
        /// </summary>
        private static string Contact(Patient.ContactComponent contact, int? index)
        {
            var stringBuilder = new StringBuilder();
            if (contact != null)
            {
                // Name writes the name text and its own lines, with no label in front. A null name
                // adds nothing.
                stringBuilder.Append(Name(contact.Name));
                // Relationship must be non-null, because foreach throws on null. Each concept uses
                // DataTypeObjectToString's plain-text form.
                foreach (CodeableConcept codeableConcept in contact.Relationship)
                {
                    stringBuilder.Append(string.Format("<span class='label'>Relationship:</span> {0}", DataTypeObjectToString(codeableConcept))).Append(LineBreak);
                }
                if (contact.Gender != null)
                    stringBuilder.Append(string.Format("<span class='label'>Gender:</span> {0}", DataTypeObjectToString(contact.Gender))).Append(LineBreak);
                if (contact.Period != null)
                    stringBuilder.Append(string.Format("<span class='label'>Period:</span> {0}", DataTypeObjectToString(contact.Period))).Append(LineBreak);
                // Address returns an empty string for a null address. Trim is used so that text
                // made only of whitespace counts as empty. The address lines already end in
                // breaks, so none is added after them.
                var addressStr = Address(contact.Address);
                if (!string.IsNullOrEmpty(addressStr.Trim()))
                {
                    stringBuilder.Append(string.Format("<span class='label'>Address: </span>{0}", addressStr));
                }
                // Telecom must be non-null. Each contact point is labelled with the "Telecom "
                // prefix, and no extra break is added between contact points here.
                foreach (var telecom in contact.Telecom)
                {
                    stringBuilder.Append(Telecom(telecom, "Telecom "));
                }
                // The organization reference goes to the helpers even when it is null. A line is
                // written only when the helper's display text comes back non-empty.
                ReferenceDetailsDto referenceDto = FhirResourceHelper.ReferenceDtoFromObject(contact.Organization);
                string currentValue = ToStringHelper.ResourceToCellString(referenceDto);
                if (!string.IsNullOrEmpty(currentValue))
                {
                    stringBuilder.Append(string.Format("<span class='label'>Organization:</span> {0}", currentValue)).Append(LineBreak);
                }
                stringBuilder.Append(AddAnyExtensions(contact.Extension));
                // The heading is inserted at position 0 only after everything else was written,
                // and only if something was. A contact with no data therefore gives an empty
                // string and adds nothing to Contacts.
                if (stringBuilder.Length > 0)
                    stringBuilder.Insert(0, string.Format("<h3>Contact {0}</h3>", index.HasValue ? index.Value : string.Empty)).Append(LineBreak);

            }
            TidyUpNewLines(stringBuilder);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Render a telecom 
        /// </summary>
        /// <param name="com"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static string Telecom(ContactPoint com, string prefix = null)
        {
            // A null contact point gives an empty string. prefix goes inside each label, so prefix
            // "Telecom " gives labels like "Telecom System:".
            var stringBuilder = new StringBuilder();
            if (com != null)
            {
                if (com.Value != null)
                    stringBuilder.Append(string.Format("<span class='label'>{0}Value:</span> {1}", prefix, WebUtility.HtmlEncode(com.Value))).Append(LineBreak);
                if (com.System != null)
                    stringBuilder.Append(string.Format("<span class='label'>{0}System:</span> {1}", prefix, com.System.ToString())).Append(LineBreak);

                if (com.Use != null)
                    stringBuilder.Append(string.Format("<span class='label'>{0}Use:</span> {1}", prefix, com.Use.ToString())).Append(LineBreak);
                if (com.Period != null)
                    stringBuilder.Append(string.Format("<span class='label'>{0}Period:</span> {1}", prefix, DataTypeObjectToString(com.Period))).Append(LineBreak);

                if (com.Rank != null)
                    stringBuilder.Append(string.Format("<span class='label'>{0}Rank:</span> {1}", prefix, com.Rank.ToString())).Append(LineBreak);
                stringBuilder.Append(AddAnyExtensions(com.Extension));
            }
            TidyUpNewLines(stringBuilder);
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Render a list of telecoms
        /// </summary>
        /// <param name="telecoms"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString Telecoms(List<ContactPoint> telecoms, string title = null)
        {
            // telecoms must be non-null. A break goes between contact points, and their labels
            // have no prefix.
            var stringBuilder = new StringBuilder();
            foreach (ContactPoint item in telecoms)
            {
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(LineBreak);
                stringBuilder.Append(Telecom(item));
            }
            if (stringBuilder.Length > 0)
            {
                // The default heading is "Telecoms". A custom title is put into the h3 as-is,
                // without encoding.
                if (string.IsNullOrEmpty(title))
                    stringBuilder.Insert(0, "<h3>Telecoms</h3>").Append(LineBreak);
                else
                    stringBuilder.Insert(0, "<h3>" + title + "</h3>").Append(LineBreak);

            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Render a list of identifiers
        /// </summary>
        /// <param name="identifiers"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static HtmlString Identifiers(List<Identifier> identifiers, string prefix = null)
        {
            // This wrapper returns the same HTML as IdentifiersStr, including its heading and
            // tidying.
            return new HtmlString(IdentifiersStr(identifiers, prefix));
        }
        /// <summary>
        /// Render a string of identifiers
        /// </summary>
        /// <param name="identifiers"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static string IdentifiersStr(List<Identifier> identifiers, string prefix)
        {
            // identifiers must be non-null. Null entries write nothing, but the separator logic
            // still runs for them.
            var stringBuilder = new StringBuilder();

            foreach (Identifier item in identifiers)
            {
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(LineBreak);
                if (item != null)
                {
                    // For each non-null identifier the Value line is always written. System is
                    // written only when present.
                    stringBuilder.Append(string.Format("<span class='label'>Value:</span> {0}", WebUtility.HtmlEncode(item.Value))).Append(LineBreak);
                    if (!string.IsNullOrEmpty(item.System))
                        stringBuilder.Append(string.Format("<span class='label'>System:</span> {0}", WebUtility.HtmlEncode(item.System))).Append(LineBreak);

                    // The type concept is rendered with the prefix "(Type) ", so its labels read
                    // "(Type) Display:" and "(Type) Code:".
                    if (item.Type != null)
                        stringBuilder.Append(CodingListToString(item.Type, "(Type) "));
                    stringBuilder.Append(AddAnyExtensions(item.Extension));

                }
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, string.Format("<h3>{0}Identifiers</h3>", prefix)).Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Render a name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string Name(HumanName name)
        {
            // A null name gives an empty string. The parts are encoded and written in the order
            // prefix, given, family, suffix, with a space after each prefix, given and suffix
            // part.
            var stringBuilder = new StringBuilder();

            if (name != null)
            {

                foreach (string item in name.Prefix)
                {
                    stringBuilder.Append(WebUtility.HtmlEncode(item));
                    stringBuilder.Append(" ");
                }

                foreach (string item in name.Given)
                {
                    stringBuilder.Append(WebUtility.HtmlEncode(item));
                    stringBuilder.Append(" ");
                }
                if (!string.IsNullOrEmpty(name.Family))
                {
                    stringBuilder.Append(WebUtility.HtmlEncode(name.Family));
                }

                foreach (string item in name.Suffix)
                {
                    stringBuilder.Append(WebUtility.HtmlEncode(item));
                    stringBuilder.Append(" ");
                }
                // The break is added only when some name text was written, so Use and Period start
                // on their own lines without a blank line in front.
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(LineBreak);

                if (name.Use != null)
                    stringBuilder.Append(string.Format("<span class='label'>Use:</span> {0}", name.Use.ToString())).Append(LineBreak);
                if (name.Period != null)
                    stringBuilder.Append(string.Format("<span class='label'>Period:</span> {0}", DataTypeObjectToString(name.Period))).Append(LineBreak);
                stringBuilder.Append(AddAnyExtensions(name.Extension));
            }
            TidyUpNewLines(stringBuilder);
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Render a list of names
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
        public static HtmlString Names(List<HumanName> names)
        {
            // names must be non-null. A break goes between names, and the "Names" heading is added
            // when any content was written.
            var stringBuilder = new StringBuilder();

            foreach (HumanName item in names)
            {
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(LineBreak);
                stringBuilder.Append(Name(item));
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Names</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render an address
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static string Address(Address address)
        {
            // A null address gives an empty string. Each street line, then city, district, state,
            // postal code and country, is encoded on its own row with no labels. Line must be
            // non-null, because foreach throws on null.
            var stringBuilder = new StringBuilder();

            if (address != null)
            {

                foreach (string line in address.Line)
                {
                    stringBuilder.Append(WebUtility.HtmlEncode(line)).Append(LineBreak);
                }
                if (!string.IsNullOrEmpty(address.City))
                    stringBuilder.Append(WebUtility.HtmlEncode(address.City)).Append(LineBreak);
                if (!string.IsNullOrEmpty(address.District))
                    stringBuilder.Append(WebUtility.HtmlEncode(address.District)).Append(LineBreak);
                if (!string.IsNullOrEmpty(address.State))
                    stringBuilder.Append(WebUtility.HtmlEncode(address.State)).Append(LineBreak);
                if (!string.IsNullOrEmpty(address.PostalCode))
                    stringBuilder.Append(WebUtility.HtmlEncode(address.PostalCode)).Append(LineBreak);
                if (!string.IsNullOrEmpty(address.Country))
                    stringBuilder.Append(WebUtility.HtmlEncode(address.Country)).Append(LineBreak);
                // Only the free-text form gets a label. The literal break is the same markup as
                // LineBreak.
                if (!string.IsNullOrEmpty(address.Text))
                    stringBuilder.Append(string.Format("<span class='label'>Text:</span> {0}", WebUtility.HtmlEncode(address.Text)) + "<br/>");
                // Type and Use are written with their own ToString, and Period as a start–end
                // range.
                if (address.Type != null)
                    stringBuilder.Append(string.Format("<span class='label'>Type:</span> {0}", address.Type.ToString())).Append(LineBreak);
                if (address.Use != null)
                    stringBuilder.Append(string.Format("<span class='label'>Use:</span> {0}", address.Use.ToString())).Append(LineBreak);
                if (address.Period != null)
                    stringBuilder.Append(string.Format("<span class='label'>Period:</span> {0}", DataTypeObjectToString(address.Period))).Append(LineBreak);
                stringBuilder.Append(AddAnyExtensions(address.Extension));
            }
            TidyUpNewLines(stringBuilder);
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Render a single address
        /// </summary>
        /// <param name="address"></param>
        /// <param name="noHeader"></param>
        /// <returns></returns>
        public static HtmlString SingleAddress(Address address, bool noHeader = false)
        {
            // This wraps Address. The "Address" heading is added when there is content, unless
            // noHeader is true.
            var stringBuilder = new StringBuilder();

            stringBuilder.Append(Address(address));

            if (stringBuilder.Length > 0 && !noHeader)
                stringBuilder.Insert(0, "<h3>Address</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render a list of addresses
        /// </summary>
        /// <param name="addresses"></param>
        /// <param name="noHeader"></param>
        /// <returns></returns>
        public static HtmlString Addresses(List<Address> addresses, bool noHeader = false)
        {
            // addresses must be non-null. A break goes between addresses, and a single "Address"
            // heading covers the whole list unless noHeader is true.
            var stringBuilder = new StringBuilder();

            foreach (Address item in addresses)
            {
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(LineBreak);

                stringBuilder.Append(Address(item));
            }
            if (stringBuilder.Length > 0 && !noHeader)
                stringBuilder.Insert(0, "<h3>Address</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }
        /// <summary>
        /// Renders an extension as a string
        /// </summary>
        /// <param name="extension"></param>
        /// <param name="prefix"></param>
        /// <returns></returns>
        private static string Extension(Extension extension, string prefix = null)
        {

            // extension must be non-null. prefix goes inside each label, so AddAnyExtensions'
            // "Extension " prefix gives "Extension URL:" and "Extension Value:".
            var stringBuilder = new StringBuilder();
            if (!string.IsNullOrEmpty(extension.Url))
                stringBuilder.Append(string.Format("<span class='label'>{0}URL:</span> {1}", prefix, DataTypeObjectToString(extension.Url))).Append(LineBreak);
            if (extension.Value != null)
                stringBuilder.Append(string.Format("<span class='label'>{0}Value:</span> {1}", prefix, DataTypeObjectToString(extension.Value))).Append(LineBreak);

            // Only one level of nesting is shown. Each child's URL and Value are marked with "  ~
            // ", and any extensions nested inside a child are not listed.
            foreach (Extension ex in extension.Extension)
            {
                if (!string.IsNullOrEmpty(ex.Url))
                    stringBuilder.Append(string.Format("<span class='label'>  ~ {0}URL:</span> {1}", prefix, DataTypeObjectToString(ex.Url))).Append(LineBreak);
                if (ex.Value != null)
                    stringBuilder.Append(string.Format("<span class='label'>  ~ {0}Value:</span> {1}", prefix, DataTypeObjectToString(ex.Value))).Append(LineBreak);
            }
            TidyUpNewLines(stringBuilder);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Render a list of extensions
        /// </summary>
        /// <param name="extensions"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static HtmlString Extensions(List<Extension> extensions, string title = null)
        {
            // Unlike AddAnyExtensions, this accepts a null list. Extensions here get no prefix, so
            // their labels read "URL:" and "Value:". A break separates each extension from the
            // next.
            var stringBuilder = new StringBuilder();

            if (extensions != null)
                foreach (Extension ext in extensions)
                {
                    stringBuilder.Append(Extension(ext)).Append(LineBreak);
                }
            if (stringBuilder.Length > 0)
            {
                // A null title gives the default "Extensions" heading. An empty title gives an
                // empty h3.
                if (title == null)
                    stringBuilder.Insert(0, "<h3>Extensions</h3>").Append(LineBreak);
                else
                    stringBuilder.Insert(0, string.Format("<h3>{0}</h3>", title)).Append(LineBreak);

            }
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Convert an object to a string
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string DataTypeObjectToString(this object obj)
        {
            string str = string.Empty;
            // An exception thrown inside any branch is caught, and whatever str held at that point
            // is returned. A failing conversion therefore gives an empty string, or a partial
            // result, instead of an error.
            try
            {
                // The type checks run in order and the first match wins, so a value whose type
                // derives from an earlier-listed type takes that earlier branch.
                if (obj != null)
                {

                    if (obj is string)
                    {
                        // Strings are HTML-encoded. In general, the result of every branch is
                        // meant to be placed straight into HTML markup.
                        str = WebUtility.HtmlEncode((string)obj);
                    }
                    else if (obj is Markdown)
                    {
                        str = WebUtility.HtmlEncode(((Markdown)obj).Value.ToString());
                    }
                    else if (obj is Quantity)
                    {
                        Quantity quantity = (Quantity)obj;
                        // The value and unit are joined by a space, so Value 5 and Unit "mg" give
                        // "5 mg". A null unit leaves a trailing space.
                        str = WebUtility.HtmlEncode(quantity.Value + " " + quantity.Unit);
                    }
                    else if (obj is Money)
                    {
                        Money money = (Money)obj;
                        // The currency code comes first, then the amount. A null currency gives a
                        // leading space.
                        str = WebUtility.HtmlEncode(string.Format("{0} {1}", money.Currency?.ToString(), money.Value.ToString()));
                    }
                    else if (obj is Age)
                    {
                        Age age = (Age)obj;
                        str = WebUtility.HtmlEncode(age.Value + string.Empty);
                    }
                    else if (obj is CodeableConcept)
                    {
                        CodeableConcept code = (CodeableConcept)obj;
                        // The concept's Text comes first, then each coding as "display | code",
                        // all separated by ", ". For example, Text "Pain" with Display "Headache"
                        // and Code "H1" gives "Pain, Headache | H1".
                        str = WebUtility.HtmlEncode(CodingListToString(code.Coding, code.Text));
                    }
                    else if (obj is Coding)
                    {
                        // A single Coding is wrapped in a one-item list so it uses the same
                        // "display | code" form.
                        str = WebUtility.HtmlEncode(CodingListToString(new List<Coding> { (Coding)obj }));
                    }
                    else if (obj is List<Coding>)
                    {
                        str = WebUtility.HtmlEncode(CodingListToString((List<Coding>)obj));
                    }
                    else if (obj is FhirString)
                    {
                        str = WebUtility.HtmlEncode(((FhirString)obj)?.ToString());
                    }
                    else if (obj is Integer)
                    {
                        str = WebUtility.HtmlEncode(((Integer)obj).Value?.ToString());
                    }
                    else if (obj is FhirBoolean)
                    {
                        str = WebUtility.HtmlEncode(((FhirBoolean)obj).Value?.ToString());
                    }
                    else if (obj is Hl7.Fhir.Model.Range)
                    {
                        // The value and unit are written with no space between them, and "-" goes
                        // before the high end. Low 5 mg and high 10 mg give "5mg-10mg"; only a
                        // high end gives "-10mg".
                        Quantity low = ((Hl7.Fhir.Model.Range)obj).Low;
                        Quantity high = ((Hl7.Fhir.Model.Range)obj).High;
                        StringBuilder stringBuilder = new StringBuilder();
                        if (low != null)
                        {
                            stringBuilder.Append(low.Value);
                            stringBuilder.Append(low.Unit);
                        }
                        if (high != null)
                        {
                            stringBuilder.Append("-");
                            stringBuilder.Append(high.Value);
                            stringBuilder.Append(high.Unit);
                        }
                        str = WebUtility.HtmlEncode(stringBuilder.ToString());
                    }
                    else if (obj is Ratio)
                    {
                        Ratio ratio = (Ratio)obj;
                        // Only the numerator and denominator values are shown, and units are
                        // dropped. Values 1 and 2 give "1:2".
                        str = WebUtility.HtmlEncode(string.Format("{0}:{1}", ratio.Numerator?.Value, ratio.Denominator?.Value));
                    }
                    else if (obj is SampledData)
                    {
                        str = WebUtility.HtmlEncode(((SampledData)obj).Data);
                    }
                    else if (obj is FhirDateTime)
                    {

                        FhirDateTime dt = (FhirDateTime)obj;
                        // The value is converted to a UTC offset. When hours and minutes are both
                        // zero, only the short date in the current culture is shown, because
                        // seconds are ignored. A time of 00:30 shows the full date and time, while
                        // 00:00:45 shows the date only.
                        var dateTimeOffset = dt.ToDateTimeOffset(TimeSpan.Zero);
                        if (dateTimeOffset.TimeOfDay.Hours == 0 && dateTimeOffset.TimeOfDay.Minutes == 0)
                            str = dateTimeOffset.Date.ToShortDateString();
                        else
                            str = dateTimeOffset.DateTime.ToString();
                    }
                    else if (obj is Period)
                    {
                        // Start and end are joined by an en dash. A missing end gives "start–",
                        // and a missing start gives "–end".
                        var start = FhirDateTimeToString(((Period)obj).StartElement);
                        var end = FhirDateTimeToString(((Period)obj).EndElement);
                        str = string.Format("{0}–{1}", start, end);
                    }
                    else if (obj is List<Period>)
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        // Null periods in the list are allowed; through the null-conditional
                        // access they show as a bare "–". Periods are separated by ", ".
                        foreach (Period period in (List<Period>)obj)
                        {
                            var start = FhirDateTimeToString(period?.StartElement);
                            var end = FhirDateTimeToString(period?.EndElement);
                            if (stringBuilder.Length > 0)
                                stringBuilder.Append(", ");
                            stringBuilder.Append(string.Format("{0}–{1}", start, end));
                        }
                        str = stringBuilder.ToString();
                    }
                    else if (obj is Instant)
                    {
                        // The same midnight rule applies, but the Instant's own stored offset is
                        // used, not a conversion to UTC.
                        DateTimeOffset? dt = ((Instant)obj).Value;
                        if (dt != null && dt != null)
                        {
                            if (dt.Value.TimeOfDay.Hours == 0 && dt.Value.TimeOfDay.Minutes == 0)
                                str = dt.Value.Date.ToShortDateString();
                            else
                                str = dt.Value.DateTime.ToString();
                        }

                    }
                    else if (obj is DateTimeOffset)
                    {
                        // A DateTimeOffset is also checked in its own offset. The formatted date
                        // strings are not passed through the encoder.
                        DateTimeOffset dt = (DateTimeOffset)obj;
                        if (dt.TimeOfDay.Hours == 0 && dt.TimeOfDay.Minutes == 0)
                            str = dt.Date.ToShortDateString();
                        else
                            str = dt.DateTime.ToString();
                    }
                    else if (obj is Hl7.Fhir.Model.Address)
                    {
                        // The address is flattened by ToStringHelper, using "," as the separator,
                        // and then encoded.
                        str = WebUtility.HtmlEncode(ToStringHelper.AddressToString(new List<Address>() { (Address)obj }, ","));
                    }
                    else if (obj is IEnumerable<string>)
                    {
                        // Null and empty strings are dropped, and the rest are each encoded and
                        // put on separate lines. A list with no usable strings leaves str empty.
                        var items = ((IEnumerable<string>)obj).Where(a => !string.IsNullOrEmpty(a));
                        if (items.Any())
                            str = string.Join(LineBreak, items.Select(a => WebUtility.HtmlEncode(a)));
                    }
                    else if (obj is IEnumerable<int?>)
                    {
                        // Null integers are dropped, and the rest are joined one per line.
                        var items = ((IEnumerable<int?>)obj).Where(a => a != null);
                        if (items.Any())
                            str = string.Join(LineBreak, items);
                    }
                    else if (obj is Signature || obj is List<Signature>)
                    {
                        // Signatures are not rendered. A fixed placeholder is returned for a
                        // single signature, or for a list that holds at least one non-null
                        // signature.
                        if (obj is Signature && obj != null)
                        {
                            str = "Signature not yet supported";
                        }
                        else if (obj is List<Signature>)
                        {
                            var listOfSignatures = obj as List<Signature>;
                            if (listOfSignatures != null)
                            {
                                if (listOfSignatures.Any(a => a != null))
                                {
                                    str = "Signature not yet supported";
                                }
                            }
                        }

                    }
                    else if (obj is Attachment)
                    {
                        // The URL is preferred, then the title. An attachment with neither gets a
                        // fixed message pointing to the JSON tab.
                        var dto = obj as Attachment;
                        if (!string.IsNullOrEmpty(dto.Url))
                        {
                            str = WebUtility.HtmlEncode(dto.Url);
                        }
                        else if (!string.IsNullOrEmpty(dto.Title))
                        {
                            str = WebUtility.HtmlEncode(dto.Title);
                        }
                        else
                        {
                            str = "[Attachment not fully supported. View the JSON tab for full details.]";
                        }
                    }
                    else if (obj is ResourceReference)
                    {
                        // A reference returns ResourceAsString's multi-line labelled HTML, not a
                        // single value. That text is not encoded again.
                        str = ResourceAsString((ResourceReference)obj);
                    }
                    else if (obj is Expression)
                    {
                        Expression item = (Expression)obj;
                        // The non-empty parts are joined with ", " in the order name, description,
                        // expression text, language and reference.
                        List<string> definitions = new List<string> { item.Name, item.Description, item.Expression_, item.Language, item.Reference };
                        str = WebUtility.HtmlEncode(string.Join(", ", definitions.Where(a => !string.IsNullOrEmpty(a))));
                    }
                    else if (obj is Hl7.Fhir.Model.Identifier)
                    {
                        Identifier item = (Identifier)obj;
                        // The identifier is shown as "value | system". A null System leaves "value
                        // | ".
                        str = WebUtility.HtmlEncode(string.Format("{0} | {1}", item.Value, item.System));
                    }

                    else
                    {
                        // Any other type, including enums and other primitive wrappers, falls back
                        // to its own ToString, encoded, and is returned directly.
                        return WebUtility.HtmlEncode(obj.ToString());
                    }

                }
            }
            catch
            {

            }

            return str;
        }
        /// <summary>
        /// Convert a Fhir data type to String
        /// </summary>
        /// <param name="fhirDate"></param>
        /// <returns></returns>
        public static string FhirDateTimeToString(FhirDateTime fhirDate)
        {
            // A null value gives an empty string. Otherwise the same midnight rule as the
            // FhirDateTime branch of DataTypeObjectToString applies, after conversion to a UTC
            // offset.
            string currentValue = string.Empty;
            if (fhirDate != null)
            {
                var dateTimeOffset = fhirDate.ToDateTimeOffset(TimeSpan.Zero);
                if (dateTimeOffset.TimeOfDay.Hours == 0 && dateTimeOffset.TimeOfDay.Minutes == 0)
                    currentValue = dateTimeOffset.Date.ToShortDateString();
                else
                    currentValue = dateTimeOffset.DateTime.ToString();
            }
            return currentValue;

        }
        /// <summary>
        /// convert a list of codes to string
        /// </summary>
        /// <param name="lst"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string CodingListToString(List<Coding> lst, string text = null)
        {

            // Returns plain text, not HTML, and does no encoding. Callers such as
            // DataTypeObjectToString encode the result. The optional text goes first, then the
            // non-null codings.
            var stringBuilder = new StringBuilder();
            if (text != null)
            {
                stringBuilder.Append(text);
            }
            if (lst != null)
            {
                for (int i = 0; i < lst.Count; i++)
                {
                    if ((lst[i] != null))
                    {
                        // A ", " goes before every non-null coding once the builder holds text,
                        // including right after the text argument.
                        if (stringBuilder.Length > 0)
                        {
                            stringBuilder.Append(", ");
                        }
                        string code = !string.IsNullOrEmpty(lst[i].Code) ? lst[i].Code : string.Empty;
                        string display = !string.IsNullOrEmpty(lst[i].Display) ? lst[i].Display : string.Empty;
                        // A non-empty display and code give "Aspirin | A1". Code alone gives "A1",
                        // and display alone gives "Aspirin". A coding with neither still adds its
                        // ", " separator when something came before it.
                        string delimeter = !string.IsNullOrEmpty(code) && !string.IsNullOrEmpty(display) ? " | " : string.Empty;
                        stringBuilder.Append(string.Format("{0}{1}{2}", display, delimeter, code));
                    }
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Render a Usage Context
        /// </summary>
        /// <param name="contexts"></param>
        /// <returns></returns>
        public static HtmlString UsageContext(List<UsageContext> contexts)
        {
            // contexts and its entries must be non-null. Each context writes its code, its value,
            // its extensions and a closing break. The value is a choice element shown through
            // DataTypeObjectToString.
            var stringBuilder = new StringBuilder();

            foreach (UsageContext item in contexts)
            {
                if (item.Code != null)
                    stringBuilder.Append(string.Format("<span class='label'>Value:</span> {0}", DataTypeObjectToString(item.Code))).Append(LineBreak);
                if (item.Value != null)
                    stringBuilder.Append(string.Format("<span class='label'>Value:</span> {0}", DataTypeObjectToString(item.Value))).Append(LineBreak);
                stringBuilder.Append(AddAnyExtensions(item.Extension)).Append(LineBreak);
            }
            if (stringBuilder.Length > 0)
                stringBuilder.Insert(0, "<h3>Use Context</h3>").Append(LineBreak);
            TidyUpNewLines(stringBuilder);
            return new HtmlString(stringBuilder.ToString());
        }

        /// <summary>
        /// Render any extensions
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static string AddAnyExtensions(this List<Extension> extension)
        {
            // The list must be non-null, because Enumerable.Any throws on a null source. Almost
            // every renderer calls this for its element's Extension list, so each extension's
            // lines end up inline just after that element's fields.
            var stringBuilder = new StringBuilder();
            if (extension.Any())
            {
                foreach (Extension ext in extension)
                {
                    // The "Extension " prefix marks these lines apart from the element's own
                    // fields, for example "Extension URL:" and, for children, "  ~ Extension
                    // Value:".
                    stringBuilder.Append(Extension(ext, "Extension "));
                }
            }
            return stringBuilder.ToString();
        }


        /// <summary>
        /// Render an element definition
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static string ElementDefinition(ElementDefinition element)
        {
            // element must be non-null. Unlike most renderers, this one adds no heading and does
            // no tidying, and its result always ends with the extensions and a break.
            var stringBuilder = new StringBuilder();
            if (element.Path != null)
                stringBuilder.Append(string.Format("<span class='label'>Path:</span> {0}", DataTypeObjectToString(element.Path))).Append(LineBreak);
            // Representation values are joined by their ToString text and separated by commas,
            // then encoded as a single string.
            if (element.Representation?.Any() == true)
            {
                string representationStr = string.Join(", ", element.Representation);
                stringBuilder.Append(string.Format("<span class='label'>Representation:</span> {0}", DataTypeObjectToString(representationStr))).Append(LineBreak);
            }

            if (element.SliceName != null)
                stringBuilder.Append(string.Format("<span class='label'>Slice Name:</span> {0}", DataTypeObjectToString(element.SliceName))).Append(LineBreak);
            if (element.SliceIsConstraining != null)
                stringBuilder.Append(string.Format("<span class='label'>Slice Is Constraining:</span> {0}", DataTypeObjectToString(element.SliceIsConstraining))).Append(LineBreak);

            if (element.Slicing != null)
            {
                if (element.Slicing.Discriminator != null && element.Slicing.Discriminator.Any())
                {
                    foreach (var item in element.Slicing.Discriminator)
                    {
                        if (item.Type != null)
                            stringBuilder.Append(string.Format("<span class='label'>Discriminator Type:</span> {0}", DataTypeObjectToString(item.Type))).Append(LineBreak);
                        if (item.Path != null)
                            stringBuilder.Append(string.Format("<span class='label'>Discriminator Path:</span> {0}", DataTypeObjectToString(item.Path))).Append(LineBreak);
                    }
                }
                if (element.Slicing.Description != null)
                    stringBuilder.Append(string.Format("<span class='label'>Description:</span> {0}", DataTypeObjectToString(element.Slicing.Description))).Append(LineBreak);
                if (element.Slicing.Ordered != null)
                    stringBuilder.Append(string.Format("<span class='label'>Ordered:</span> {0}", DataTypeObjectToString(element.Slicing.Ordered))).Append(LineBreak);
                if (element.Slicing.Rules != null)
                    stringBuilder.Append(string.Format("<span class='label'>Rules:</span> {0}", DataTypeObjectToString(element.Slicing.Rules))).Append(LineBreak);
            }
            if (element.Short != null)
                stringBuilder.Append(string.Format("<span class='label'>Short:</span> {0}", DataTypeObjectToString(element.Short))).Append(LineBreak);
            if (element.Definition != null)
                stringBuilder.Append(string.Format("<span class='label'>Definition:</span> {0}", DataTypeObjectToString(element.Definition))).Append(LineBreak);
            if (element.Comment != null)
                stringBuilder.Append(string.Format("<span class='label'>Comment:</span> {0}", DataTypeObjectToString(element.Comment))).Append(LineBreak);
            if (element.Requirements != null)
                stringBuilder.Append(string.Format("<span class='label'>Requirements:</span> {0}", DataTypeObjectToString(element.Requirements))).Append(LineBreak);
            // The alias list goes through DataTypeObjectToString's string-list branch, so each
            // alias is encoded and shown on its own line.
            if (element.Alias != null && element.Alias.Any())
                stringBuilder.Append(string.Format("<span class='label'>Alias:</span> {0}", DataTypeObjectToString(element.Alias))).Append(LineBreak);
            if (element.Min != null)
                stringBuilder.Append(string.Format("<span class='label'>Min:</span> {0}", DataTypeObjectToString(element.Min))).Append(LineBreak);
            if (element.Max != null)
                stringBuilder.Append(string.Format("<span class='label'>Max:</span> {0}", DataTypeObjectToString(element.Max))).Append(LineBreak);
            if (element.Base != null)
            {
                if (element.Base.Path != null)
                    stringBuilder.Append(string.Format("<span class='label'>Base Path:</span> {0}", DataTypeObjectToString(element.Base.Path))).Append(LineBreak);
                if (element.Base.Min != null)
                    stringBuilder.Append(string.Format("<span class='label'>Base Min:</span> {0}", DataTypeObjectToString(element.Base.Min))).Append(LineBreak);
                if (element.Base.Max != null)
                    stringBuilder.Append(string.Format("<span class='label'>Base Max:</span> {0}", DataTypeObjectToString(element.Base.Max))).Append(LineBreak);
            }
            if (element.ContentReference != null)
                stringBuilder.Append(string.Format("<span class='label'>Content Reference:</span> {0}", DataTypeObjectToString(element.ContentReference))).Append(LineBreak);
            // This block also holds DefaultValue through Mapping, so those fields are written only
            // for an element that has at least one type.
            if (element.Type != null && element.Type.Any())
            {
                foreach (var types in element.Type)
                {
                    if (types.Code != null)
                        stringBuilder.Append(string.Format("<span class='label'>Type Code:</span> {0}", DataTypeObjectToString(types.Code))).Append(LineBreak);
                    // Profile and TargetProfile lists go through the string-list branch, giving
                    // one encoded profile per line.
                    if (types.Profile?.Any() == true)
                        stringBuilder.Append(string.Format("<span class='label'>Type Profile:</span> {0}", DataTypeObjectToString(types.Profile))).Append(LineBreak);
                    if (types.TargetProfile?.Any() == true)
                        stringBuilder.Append(string.Format("<span class='label'>Type Target Profile:</span> {0}", DataTypeObjectToString(types.TargetProfile))).Append(LineBreak);
                    if (types.Aggregation?.Any() == true)
                    {
                        // Aggregation values are joined by their ToString text, separated by
                        // commas, before encoding.
                        string aggregationStr = string.Join(", ", types.Aggregation);
                        stringBuilder.Append(string.Format("<span class='label'>Type Aggregation:</span> {0}", DataTypeObjectToString(aggregationStr))).Append(LineBreak);
                    }

                    if (types.Versioning != null)
                        stringBuilder.Append(string.Format("<span class='label'>Versioning:</span> {0}", DataTypeObjectToString(types.Versioning))).Append(LineBreak);
                }
                if (element.DefaultValue != null)
                    stringBuilder.Append(string.Format("<span class='label'>Default Value:</span> {0}", DataTypeObjectToString(element.DefaultValue))).Append(LineBreak);

                if (element.MeaningWhenMissing != null)
                    stringBuilder.Append(string.Format("<span class='label'>Meaning When Missing:</span> {0}", DataTypeObjectToString(element.MeaningWhenMissing))).Append(LineBreak);

                if (element.OrderMeaning != null)
                    stringBuilder.Append(string.Format("<span class='label'>Order Meaning:</span> {0}", DataTypeObjectToString(element.OrderMeaning))).Append(LineBreak);

                if (element.Fixed != null)
                    stringBuilder.Append(string.Format("<span class='label'>Fixed:</span> {0}", DataTypeObjectToString(element.Fixed))).Append(LineBreak);

                if (element.Pattern != null)
                    stringBuilder.Append(string.Format("<span class='label'>Pattern:</span> {0}", DataTypeObjectToString(element.Pattern))).Append(LineBreak);

                if (element.Example != null)
                {
                    foreach (ElementDefinition.ExampleComponent item in element.Example)
                    {
                        if (item.Label != null)
                            stringBuilder.Append(string.Format("<span class='label'>Example Label:</span> {0}", DataTypeObjectToString(item.Label))).Append(LineBreak);
                        if (item.Value != null)
                            stringBuilder.Append(string.Format("<span class='label'>Example Value:</span> {0}", DataTypeObjectToString(item.Value))).Append(LineBreak);
                    }
                }
                if (element.MinValue != null)
                    stringBuilder.Append(string.Format("<span class='label'>Min Value:</span> {0}", DataTypeObjectToString(element.MinValue))).Append(LineBreak);

                if (element.MaxValue != null)
                    stringBuilder.Append(string.Format("<span class='label'>Max Value:</span> {0}", DataTypeObjectToString(element.MaxValue))).Append(LineBreak);

                if (element.MaxLength != null)
                    stringBuilder.Append(string.Format("<span class='label'>Max Length:</span> {0}", DataTypeObjectToString(element.MaxLength))).Append(LineBreak);

                // The condition list uses the string-list branch, so each entry is shown on its
                // own line.
                if (element.Condition?.Any() == true)
                    stringBuilder.Append(string.Format("<span class='label'>Condition:</span> {0}", DataTypeObjectToString(element.Condition))).Append(LineBreak);

                if (element.Constraint != null)
                {
                    // Each constraint writes its key, requirements, severity, human text,
                    // expression, XPath and source in that order. The constraints themselves are
                    // not separated by extra breaks.
                    foreach (ElementDefinition.ConstraintComponent item in element.Constraint)
                    {
                        if (item.Key != null)
                            stringBuilder.Append(string.Format("<span class='label'>Constraint Key:</span> {0}", DataTypeObjectToString(item.Key))).Append(LineBreak);
                        if (item.Requirements != null)
                            stringBuilder.Append(string.Format("<span class='label'>Constraint Requirements:</span> {0}", DataTypeObjectToString(item.Requirements))).Append(LineBreak);
                        if (item.Severity != null)
                            stringBuilder.Append(string.Format("<span class='label'>Constraint Severity:</span> {0}", DataTypeObjectToString(item.Severity))).Append(LineBreak);
                        if (item.Human != null)
                            stringBuilder.Append(string.Format("<span class='label'>Constraint Human:</span> {0}", DataTypeObjectToString(item.Human))).Append(LineBreak);
                        if (item.Expression != null)
                            stringBuilder.Append(string.Format("<span class='label'>Constraint Expression:</span> {0}", DataTypeObjectToString(item.Expression))).Append(LineBreak);
                        if (item.Xpath != null)
                            stringBuilder.Append(string.Format("<span class='label'>Constraint Xpath:</span> {0}", DataTypeObjectToString(item.Xpath))).Append(LineBreak);
                        if (item.Source != null)
                            stringBuilder.Append(string.Format("<span class='label'>Constraint Source:</span> {0}", DataTypeObjectToString(item.Source))).Append(LineBreak);
                    }
                }
                if (element.MustSupport != null)
                    stringBuilder.Append(string.Format("<span class='label'>Must Support:</span> {0}", DataTypeObjectToString(element.MustSupport))).Append(LineBreak);

                if (element.IsModifier != null)
                    stringBuilder.Append(string.Format("<span class='label'>Is Modifier:</span> {0}", DataTypeObjectToString(element.IsModifier))).Append(LineBreak);

                if (element.IsModifierReason != null)
                    stringBuilder.Append(string.Format("<span class='label'>Is Modifier Reason:</span> {0}", DataTypeObjectToString(element.IsModifierReason))).Append(LineBreak);

                if (element.IsSummary != null)
                    stringBuilder.Append(string.Format("<span class='label'>Is Summary:</span> {0}", DataTypeObjectToString(element.IsSummary))).Append(LineBreak);

                if (element.Binding != null)
                {
                    if (element.Binding.Strength != null)
                        stringBuilder.Append(string.Format("<span class='label'>Binding Strength:</span> {0}", DataTypeObjectToString(element.Binding.Strength))).Append(LineBreak);
                    if (element.Binding.Description != null)
                        stringBuilder.Append(string.Format("<span class='label'>Binding Description:</span> {0}", DataTypeObjectToString(element.Binding.Description))).Append(LineBreak);
                    if (element.Binding.ValueSet != null)
                        stringBuilder.Append(string.Format("<span class='label'>Binding ValueSet:</span> {0}", DataTypeObjectToString(element.Binding.ValueSet))).Append(LineBreak);
                }
                if (element.Mapping != null && element.Mapping.Any())
                {
                    // Each mapping writes its identity, language, map and comment lines in that
                    // order, with no separator between mappings.
                    foreach (ElementDefinition.MappingComponent mapping in element.Mapping)
                    {
                        if (mapping.Identity != null)
                            stringBuilder.Append(string.Format("<span class='label'>Mapping Identity:</span> {0}", DataTypeObjectToString(mapping.Identity))).Append(LineBreak);
                        if (mapping.Language != null)
                            stringBuilder.Append(string.Format("<span class='label'>Mapping Language:</span> {0}", DataTypeObjectToString(mapping.Language))).Append(LineBreak);
                        if (mapping.Map != null)
                            stringBuilder.Append(string.Format("<span class='label'>Mapping Map:</span> {0}", DataTypeObjectToString(mapping.Map))).Append(LineBreak);
                        if (mapping.Comment != null)
                            stringBuilder.Append(string.Format("<span class='label'>Mapping Comment:</span> {0}", DataTypeObjectToString(mapping.Comment))).Append(LineBreak);
                    }
                }
            }

            // The element's extensions and a final break are added whether or not the
            // type-dependent block above was written.
            stringBuilder.Append(AddAnyExtensions(element.Extension)).Append(LineBreak);
            return stringBuilder.ToString();
        }
    }
}
