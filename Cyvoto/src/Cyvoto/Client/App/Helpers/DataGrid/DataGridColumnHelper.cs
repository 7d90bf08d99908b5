/*
 * Sets up DevExtreme data grids that list FHIR DTO rows. A grid gets an element id built from its
 * view model. Its columns come from a fixed list chosen by DTO type name, which is either passed
 * as a string or taken from the grid's row type T. GetConfiguration wraps the string form in a
 * delegate, so the columns are added only when the grid builder invokes it. Both
 * ConfigureTypeColumns overloads hold the same three column lists in the same order, so an edit to
 * one must be repeated in the other for the grids to match.
 */
using DevExtreme.AspNet.Mvc.Builders;
using Hl7.Fhir.Model;
using SolneNix.Fhir.Dto;
using System;
using System.Linq;
using System.Web;
using System.Linq.Expressions;
using DevExtreme.AspNet.Mvc.Factories;
using Cyvoto.Client.App.Models.Resources;

namespace Cyvoto.Client.App.Helpers.DataGrid
{
    public static class DataGridColumnHelper
    {
        /// <summary>
        /// Shared by every call, so successive grids draw their id suffixes from one sequence.
        /// </summary>
        private static readonly Random rnd = new();
        public static DataGridBuilder<T> IDUsingResourceViewModel<T>(this DataGridBuilder<T> builder, ResourceViewModel resourceViewModel) where T : BaseDto
        {
            // The id is the type name, then the row ids joined by dashes, then a random number
            // from 0 to 9999. For example, type "Patient" with rows "a" and "b" and a draw of 42
            // gives "results-grid-Patienta-b-42". The suffix makes it unlikely that two grids over
            // the same rows share an id on one page.
            builder.ID($"results-grid-{resourceViewModel.ResourceTypeAsString}{string.Join('-', resourceViewModel.Resources.Select(r => r.ID))}-{(rnd.Next(10000))}");

            return builder;
        }
        /// <summary>
        /// Nothing runs until the returned delegate is called with the grid's column factory.
        /// </summary>
        public static Action<CollectionFactory<DataGridColumnBuilder<T>>> GetConfiguration<T>(string fhirType) where T : BaseDto
        {
            return factory =>
            {
                factory.ConfigureTypeColumns(fhirType);
            };
        }
        /// <summary>
        /// Adds no columns when the name matches none of the three types. A null name throws at the
        /// first Equals call.
        /// </summary>
        public static CollectionFactory<DataGridColumnBuilder<T>> ConfigureTypeColumns<T>(this CollectionFactory<DataGridColumnBuilder<T>> columns, string fhirType) where T : BaseDto
        {
            var explicitType = fhirType;

            // The name must match exactly, case included, such as "EncounterDto" and not
            // "Encounter".
            if (explicitType.Equals("EncounterDto"))
            {
                // The cast lets each expression reach a member of the derived DTO while the
                // factory is typed to T. Columns appear in the order they are added.
                // EncodeHtml(false) makes the grid show the cell value as HTML instead of escaped
                // text.
                columns.AddFor(m => (m as EncounterDto).Status).Width(100);
                columns.AddFor(m => (m as EncounterDto).Class).Width(100).EncodeHtml(false);
                columns.AddFor(m => (m as EncounterDto).Type).EncodeHtml(false);
                columns.AddFor(m => (m as EncounterDto).Period);
                columns.AddFor(m => (m as EncounterDto).SubjectStr).Width(100).EncodeHtml(false);
                columns.AddFor(m => (m as EncounterDto).ParticipantsStr).Width(100).EncodeHtml(false);
                columns.AddFor(m => (m as EncounterDto).LastUpdatedStr).Width(150);
            }

            if (explicitType.Equals("PatientDto"))
            {
                columns.AddFor(m => (m as PatientDto).Name).EncodeHtml(false).Width(200);
                columns.AddFor(m => (m as PatientDto).Address).EncodeHtml(false);
                columns.AddFor(m => (m as PatientDto).Gender).Width(100);
                columns.AddFor(m => (m as PatientDto).DateOfBirth).Width(100);
                columns.AddFor(m => (m as PatientDto).LastUpdatedStr).Width(150);
            }

            if (explicitType.Equals("ObservationDto"))
            {
                columns.AddFor(m => (m as ObservationDto).Status).Width(100);
                columns.AddFor(m => (m as ObservationDto).Category).EncodeHtml(false);
                columns.AddFor(m => (m as ObservationDto).Code).EncodeHtml(false);
                columns.AddFor(m => (m as ObservationDto).Value).EncodeHtml(false);
                columns.AddFor(m => (m as ObservationDto).Components).Width(150).EncodeHtml(false);
                columns.AddFor(m => (m as ObservationDto).SubjectStr).Width(100).EncodeHtml(false);
                columns.AddFor(m => (m as ObservationDto).LastUpdatedStr).Width(150);
            }

            return columns;
        }
        public static CollectionFactory<DataGridColumnBuilder<T>> ConfigureTypeColumns<T>(this CollectionFactory<DataGridColumnBuilder<T>> columns) where T : BaseDto
        {
            // Name is the short class name without its namespace, so T must be the concrete DTO.
            // With T as BaseDto no case matches and the grid gets no columns; the string overload
            // covers that case by naming the type.
            var typeName = typeof(T).Name;

            switch (typeName)
            {
                case "EncounterDto":
                    columns.AddFor(m => (m as EncounterDto).Status).Width(100);
                    columns.AddFor(m => (m as EncounterDto).Class).Width(100).EncodeHtml(false);
                    columns.AddFor(m => (m as EncounterDto).Type).EncodeHtml(false);
                    columns.AddFor(m => (m as EncounterDto).Period);
                    columns.AddFor(m => (m as EncounterDto).SubjectStr).Width(100).EncodeHtml(false);
                    columns.AddFor(m => (m as EncounterDto).ParticipantsStr).Width(100).EncodeHtml(false);
                    columns.AddFor(m => (m as EncounterDto).LastUpdatedStr).Width(150);
                    break;
                case "PatientDto":
                    columns.AddFor(m => (m as PatientDto).Name).EncodeHtml(false).Width(200);
                    columns.AddFor(m => (m as PatientDto).Address).EncodeHtml(false);
                    columns.AddFor(m => (m as PatientDto).Gender).Width(100);
                    columns.AddFor(m => (m as PatientDto).DateOfBirth).Width(100);
                    columns.AddFor(m => (m as PatientDto).LastUpdatedStr).Width(150);
                    break;
                case "ObservationDto":
                    columns.AddFor(m => (m as ObservationDto).Status).Width(100);
                    columns.AddFor(m => (m as ObservationDto).Category).EncodeHtml(false);
                    columns.AddFor(m => (m as ObservationDto).Code).EncodeHtml(false);
                    columns.AddFor(m => (m as ObservationDto).Value).EncodeHtml(false);
                    columns.AddFor(m => (m as ObservationDto).Components).Width(150).EncodeHtml(false);
                    columns.AddFor(m => (m as ObservationDto).SubjectStr).Width(100).EncodeHtml(false);
                    columns.AddFor(m => (m as ObservationDto).LastUpdatedStr).Width(150);
                    break;
            }

            return columns;
        }
    }
}
