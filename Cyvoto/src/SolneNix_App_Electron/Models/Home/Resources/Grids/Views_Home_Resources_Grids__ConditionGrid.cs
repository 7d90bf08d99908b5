/*
 * Builds the condition grid. A ConditionDto grid is set up with the helper, bound to
 * Model.Resources by "Key", and given columns for status, code, onset, encounter and subject. The
 * shared options then focus the selected resource.
 */
using DevExtreme.AspNet.Mvc;
using SolneNix.Fhir.Dto;
using Cyvoto.Client.App.Helpers.DataGrid;

namespace SolneNix_App_Electron.Models.Home.Resources.Grids
{
    internal sealed class Views_Home_Resources_Grids__ConditionGrid : ResourceGridPage
    {
        protected override object BuildGrid()
        {
            var grid = DataGridColumnHelper.IDUsingResourceViewModel<ConditionDto>(Html.DevExtreme().DataGrid<ConditionDto>(), Model)
                .DataSource(Model.Resources, new[] { "Key" })
                .Columns(columns =>
                {
                    // Shared icon template column, captionless and not sortable or filterable.
                    columns.AddFor(m => m.Icon).Width(40).Caption("").AllowFiltering(false).AllowSorting(false).CellTemplate(IconCellTemplate());
                    columns.AddFor(m => m.ID).Visible(false);
                    // ClinicalStatus, Code, EncounterStr and SubjectStr are rendered as HTML
                    // because EncodeHtml is off for them.
                    columns.AddFor(m => m.ClinicalStatus).Width(100).EncodeHtml(false);
                    columns.AddFor(m => m.Code).EncodeHtml(false);
                    columns.AddFor(m => m.Onset).Width(100);
                    columns.AddFor(m => m.EncounterStr).Width(100).EncodeHtml(false);
                    columns.AddFor(m => m.SubjectStr).Width(100).EncodeHtml(false);
                    columns.AddFor(m => m.LastUpdatedStr).Width(150);
                });

            // Focuses the selected resource's row by Key, or passes an empty string when nothing
            // is selected.
            return ApplyGridOptions(grid, Model.SelectedResource?.Key ?? "");
        }
    }
}
