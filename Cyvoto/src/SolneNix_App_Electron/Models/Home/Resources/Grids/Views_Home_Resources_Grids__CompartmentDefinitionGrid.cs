/*
 * Builds the compartment definition grid. A CompartmentDefinitionDto grid is passed through the
 * helper with the view model and bound to Model.Resources, keyed on "Key". Its columns are
 * defined, and then the shared display options are applied with the selected resource as the
 * focused row.
 */
using DevExtreme.AspNet.Mvc;
using SolneNix.Fhir.Dto;
using Cyvoto.Client.App.Helpers.DataGrid;

namespace SolneNix_App_Electron.Models.Home.Resources.Grids
{
    internal sealed class Views_Home_Resources_Grids__CompartmentDefinitionGrid : ResourceGridPage
    {
        protected override object BuildGrid()
        {
            // The "Key" data source key must match the value passed as the focused row key below,
            // or the selected row cannot be found.
            var grid = DataGridColumnHelper.IDUsingResourceViewModel<CompartmentDefinitionDto>(Html.DevExtreme().DataGrid<CompartmentDefinitionDto>(), Model)
                .DataSource(Model.Resources, new[] { "Key" })
                .Columns(columns =>
                {
                    // A narrow, captionless icon column that cannot be sorted or filtered and uses
                    // the base class's shared template.
                    columns.AddFor(m => m.Icon).Width(40).Caption("").AllowFiltering(false).AllowSorting(false).CellTemplate(IconCellTemplate());
                    columns.AddFor(m => m.ID).Visible(false);
                    columns.AddFor(m => m.Status).Width(100);
                    columns.AddFor(m => m.Name);
                    columns.AddFor(m => m.Code);
                    // Long descriptions wrap within the cell through this CSS class.
                    columns.AddFor(m => m.Description).CssClass("WrappedColumnClass");
                    columns.AddFor(m => m.Resource).Width(150);
                    columns.AddFor(m => m.LastUpdatedStr).Width(150);
                });

            // The selected resource's Key is passed for focus; with no selection an empty string
            // is passed instead of null.
            return ApplyGridOptions(grid, Model.SelectedResource?.Key ?? "");
        }
    }
}
