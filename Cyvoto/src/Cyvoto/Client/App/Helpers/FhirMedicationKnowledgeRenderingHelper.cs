/*
 * Renders the repeating and nested parts of a MedicationKnowledge as HTML fragments, one method
 * per component kind. Packaging takes a single component; every other method takes a list, skips
 * null entries, and returns an empty HtmlString for a null or empty list. Within an entry, each
 * populated field becomes a label span followed by its value and a line break. References and
 * dosages are rendered by FhirRenderingHelper, and extensions plus a break close the entry. After
 * the loop an h3 heading is put in front of any collected text, and the builder goes through
 * TidyUpNewLines before being wrapped in an HtmlString.
 */
using System;
using Microsoft.AspNetCore.Html;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Hl7.Fhir.Model;

namespace Cyvoto.Client.App.Helpers {

    public static class FhirMedicationKnowledgeRenderingHelper {

        /// <summary>
        /// Unlike the other methods here, this takes one component, not a list; a null component
        /// gives an empty HtmlString and skips TidyUpNewLines.
        /// </summary>
        public static HtmlString Packaging(MedicationKnowledge.PackagingComponent item) {
            StringBuilder strResults = new StringBuilder();
            if (item != null) {
                if (item != null) {
                    if (item.Type != null) {
                        strResults.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                    }
                    if (item.Quantity != null) {
                        strResults.Append($"<span class='label'>Quantity:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Quantity)}").Append("<br/>");
                    }
                    // The break after the extensions is always written, so a non-null packaging
                    // component always gets the Packaging heading, even with Type and Quantity
                    // unset.
                    strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    if (strResults.Length > 0) {
                        strResults.Insert(0, $"<h3>Packaging</h3>").Append("<br/>");
                    }
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        /// <summary>
        /// Renders every related-medication entry under one Related Medication Knowledge heading;
        /// entries follow one another, separated only by the break after their extensions.
        /// </summary>
        public static HtmlString RelatedMedicationKnowledge(List<MedicationKnowledge.RelatedMedicationKnowledgeComponent> items) {
            StringBuilder strResults = new StringBuilder();
            if (items != null && items.Any()) {
                foreach (var item in items) {
                    if (item != null) {
                        if (item.Type != null) {
                            strResults.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }
                        // All references of the entry are rendered one after another through
                        // ResourceAsString, with no label or separator added here.
                        foreach (var Reference in item.Reference) {
                            strResults.Append(FhirRenderingHelper.ResourceAsString(Reference, null));
                        }
                        strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // Any non-null entry leaves at least a break in the builder, so the heading is
                // added whenever the list holds one; a list of only nulls leaves the builder empty
                // and gets no heading.
                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Related Medication Knowledge</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        /// <summary>
        /// Each monograph writes its Type line and then its Source reference.
        /// </summary>
        public static HtmlString Monograph(List<MedicationKnowledge.MonographComponent> items) {
            StringBuilder strResults = new StringBuilder();
            if (items != null && items.Any()) {
                foreach (var item in items) {
                    if (item != null) {
                        if (item.Type != null) {
                            strResults.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }
                        if (item.Source != null) {
                            // The monograph source is a reference, so it goes through
                            // ResourceAsString and gets no label.
                            strResults.Append(FhirRenderingHelper.ResourceAsString(item.Source, null));
                        }
                        strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Monograph</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        public static HtmlString Ingredient(List<MedicationKnowledge.IngredientComponent> items) {
            StringBuilder strResults = new StringBuilder();
            if (items != null && items.Any()) {
                foreach (var item in items) {
                    if (item != null) {
                        if (item.Item != null) {
                            // Item holds a choice-typed value, so it is formatted by
                            // ComplexDataTypeAsString rather than DataTypeObjectToString.
                            strResults.Append($"<span class='label'>Item:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.Item)}").Append("<br/>");
                        }
                        if (item.IsActive != null) {
                            // IsActive and Strength are each formatted as a single value by
                            // DataTypeObjectToString.
                            strResults.Append($"<span class='label'>Is Active:</span> {FhirRenderingHelper.DataTypeObjectToString(item.IsActive)}").Append("<br/>");
                        }
                        if (item.Strength != null) {
                            strResults.Append($"<span class='label'>Strength:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Strength)}").Append("<br/>");
                        }
                        strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Ingredient</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        /// <summary>
        /// Writes Type, Source and Cost for each cost entry, with Cost formatted as one value by
        /// DataTypeObjectToString.
        /// </summary>
        public static HtmlString Cost(List<MedicationKnowledge.CostComponent> items) {
            StringBuilder strResults = new StringBuilder();
            if (items != null && items.Any()) {
                foreach (var item in items) {
                    if (item != null) {
                        if (item.Type != null) {
                            strResults.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }
                        // Source is a plain string, so an empty value is skipped as well as null.
                        if (!String.IsNullOrEmpty(item.Source)) {
                            strResults.Append($"<span class='label'>Source:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Source)}").Append("<br/>");
                        }
                        if (item.Cost != null) {
                            strResults.Append($"<span class='label'>Cost:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Cost)}").Append("<br/>");
                        }
                        strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Cost</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        public static HtmlString MonitoringProgram(List<MedicationKnowledge.MonitoringProgramComponent> items) {
            StringBuilder strResults = new StringBuilder();
            if (items != null && items.Any()) {
                foreach (var item in items) {
                    if (item != null) {
                        if (item.Type != null) {
                            strResults.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }
                        // Name is a plain string; empty and null names are both left out.
                        if (!String.IsNullOrEmpty(item.Name)) {
                            strResults.Append($"<span class='label'>Name:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Name)}").Append("<br/>");
                        }
                        strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Monitoring Program</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        public static HtmlString MedicineClassification(List<MedicationKnowledge.MedicineClassificationComponent> items) {
            StringBuilder strResults = new StringBuilder();
            if (items != null && items.Any()) {
                foreach (var item in items) {
                    if (item != null) {
                        if (item.Type != null) {
                            strResults.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }
                        if (item.Classification != null) {
                            // All classification codes of the entry share one line, formatted
                            // individually and joined with a comma and space; for example two
                            // codes give Classification: A, B.
                            strResults.Append($"<span class='label'>Classification:</span> {string.Join(", ", item.Classification.Select(FhirRenderingHelper.DataTypeObjectToString))}").Append("<br/>");
                        }
                        strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Medicine Classification</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        /// <summary>
        /// Each drug characteristic contributes at most a Type line and a Value line before its
        /// extensions.
        /// </summary>
        public static HtmlString DrugCharacteristic(List<MedicationKnowledge.DrugCharacteristicComponent> items) {
            StringBuilder strResults = new StringBuilder();
            if (items != null && items.Any()) {
                foreach (var item in items) {
                    if (item != null) {
                        if (item.Type != null) {
                            strResults.Append($"<span class='label'>Type:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Type)}").Append("<br/>");
                        }
                        // Value is passed straight to DataTypeObjectToString, whatever type it
                        // holds.
                        if (item.Value != null) {
                            strResults.Append($"<span class='label'>Value:</span> {FhirRenderingHelper.DataTypeObjectToString(item.Value)}").Append("<br/>");
                        }
                        strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Drug Characteristic</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        public static HtmlString Kinetics(List<MedicationKnowledge.KineticsComponent> items) {
            StringBuilder strResults = new StringBuilder();
            if (items != null && items.Any()) {
                foreach (var item in items) {
                    if (item != null) {
                        if (item.AreaUnderCurve != null) {
                            // AreaUnderCurve and LethalDose50 are lists, each collapsed into a
                            // single comma-separated line; HalfLifePeriod is a single value.
                            strResults.Append($"<span class='label'>Area Under Curve:</span> {string.Join(", ", item.AreaUnderCurve.Select(FhirRenderingHelper.DataTypeObjectToString))}").Append("<br/>");
                        }
                        if (item.LethalDose50 != null) {
                            strResults.Append($"<span class='label'>Lethal Dose 50:</span> {string.Join(", ", item.LethalDose50.Select(FhirRenderingHelper.DataTypeObjectToString))}").Append("<br/>");
                        }
                        if (item.HalfLifePeriod != null) {
                            strResults.Append($"<span class='label'>Half Life Period:</span> {FhirRenderingHelper.DataTypeObjectToString(item.HalfLifePeriod)}").Append("<br/>");
                        }
                        strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (strResults.Length > 0) {
                    // As in the other list methods, an entry with every field unset still leaves a
                    // break, so a list with at least one non-null kinetics entry always produces
                    // the heading.
                    strResults.Insert(0, $"<h3>Kinetics</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        /// <summary>
        /// A regulatory entry can nest three lists and an optional MaxDispense component; each is
        /// flattened into labelled lines inside the one entry.
        /// </summary>
        public static HtmlString Regulatory(List<MedicationKnowledge.RegulatoryComponent> items) {
            StringBuilder strResults = new StringBuilder();
            if (items != null && items.Any()) {
                foreach (var item in items) {
                    if (item != null) {
                        if (item.RegulatoryAuthority != null) {
                            // The regulatory authority reference is written first, without a
                            // label, followed by the entry's substitutions, schedules and maximum
                            // dispense details in that order.
                            strResults.Append(FhirRenderingHelper.ResourceAsString(item.RegulatoryAuthority, null));
                        }
                        foreach (var Substitution in item.Substitution) {
                            // Substitution labels carry a Substitution prefix so their Type and
                            // Allowed lines stay distinct from other fields of the entry.
                            if (Substitution.Type != null) {
                                strResults.Append($"<span class='label'>Substitution Type:</span> {FhirRenderingHelper.DataTypeObjectToString(Substitution.Type)}").Append("<br/>");
                            }
                            if (Substitution.Allowed != null) {
                                strResults.Append($"<span class='label'>Substitution Allowed:</span> {FhirRenderingHelper.DataTypeObjectToString(Substitution.Allowed)}").Append("<br/>");
                            }
                        }
                        // Only the Schedule value of each schedule entry is shown, one line per
                        // entry, each labelled Schedule.
                        foreach (var Schedule in item.Schedule) {
                            if (Schedule.Schedule != null) {
                                strResults.Append($"<span class='label'>Schedule:</span> {FhirRenderingHelper.DataTypeObjectToString(Schedule.Schedule)}").Append("<br/>");
                            }
                        }
                        // MaxDispense may be absent; the null-conditional call then falls back to
                        // an empty sequence, so the loop writes nothing. Otherwise each element
                        // name/value pair it yields becomes a line, with the key used verbatim as
                        // the label.
                        foreach (var MaxDispense in item.MaxDispense?.EnumerateElements() ?? Enumerable.Empty<KeyValuePair<string, object>>()) {
                            strResults.Append($"<span class='label'>{MaxDispense.Key}:</span> {FhirRenderingHelper.DataTypeObjectToString(MaxDispense.Value)}").Append("<br/>");
                        }
                        // Extensions are taken from the regulatory entry itself; extensions on its
                        // nested substitution and schedule components are not passed to
                        // AddAnyExtensions here.
                        strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Regulatory</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }

        /// <summary>
        /// Guideline entries are written with dosage groups first, then the indication, then
        /// patient characteristics, then extensions.
        /// </summary>
        public static HtmlString AdministrationGuidelines(List<MedicationKnowledge.AdministrationGuidelinesComponent> items) {
            StringBuilder strResults = new StringBuilder();
            if (items != null && items.Any()) {
                foreach (var item in items) {
                    if (item != null) {
                        // Each dosage group writes its Type line, then hands its Dosage list to
                        // FhirRenderingHelper.Dosage, whose output is appended without a label.
                        foreach (var Dosage in item.Dosage) {
                            if (Dosage.Type != null) {
                                strResults.Append($"<span class='label'>Dosage Type:</span> {FhirRenderingHelper.DataTypeObjectToString(Dosage.Type)}").Append("<br/>");
                            }
                            // A dosage group with a null Dosage list adds only its Type line.
                            if (Dosage.Dosage != null) {
                                strResults.Append(FhirRenderingHelper.Dosage(Dosage.Dosage));
                            }
                        }
                        if (item.Indication != null) {
                            // Indication is a choice-typed value and, like Ingredient.Item, is
                            // formatted through ComplexDataTypeAsString.
                            strResults.Append($"<span class='label'>Indication:</span> {FhirRenderingHelper.ComplexDataTypeAsString(item.Indication)}").Append("<br/>");
                        }
                        foreach (var PatientCharacteristics in item.PatientCharacteristics) {
                            // Every patient characteristic gets its own line; only its
                            // Characteristic value is shown.
                            strResults.Append($"<span class='label'>Characteristic:</span> {FhirRenderingHelper.ComplexDataTypeAsString(PatientCharacteristics.Characteristic)}").Append("<br/>");
                        }
                        strResults.Append(FhirRenderingHelper.AddAnyExtensions(item.Extension)).Append("<br/>");
                    }
                }

                // The heading is prefixed only after all guideline entries are written, so it
                // appears once at the top of the section.
                if (strResults.Length > 0) {
                    strResults.Insert(0, $"<h3>Administration Guidelines</h3>").Append("<br/>");
                }
                FhirRenderingHelper.TidyUpNewLines(strResults);
            }
            return new HtmlString(strResults.ToString());
        }
    }
}
