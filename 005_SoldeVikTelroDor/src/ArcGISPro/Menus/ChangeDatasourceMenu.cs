/*
 * Lets the user point the layers of the selected data source member in the active map view at
 * another workspace. OnPopup fills the menu with an entry for each geodatabase project item and
 * each folder connection, plus a "Browse ..." entry. Each entry is bound to the ChangeDatasource
 * handler with its path, or an empty path for "Browse ...". The handler, and OnClick, hand the
 * chosen path to ChangeLayerDataSource. That method asks the shared DataSourceManagerTool to
 * rewire each layer and records usage statistics.
 */
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Internal.Catalog;
using ArcGIS.Desktop.Mapping;
using System;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.ArcGISPro.Menus;

/// <summary>
/// Dynamic menu that lists the project's geodatabase items and folder connections as new datasources for the selected layers.
/// </summary>
internal sealed class ChangeDatasourceMenu : DynamicMenu
{
    /// <summary>
    /// Shared singleton instance that does the per-layer workspace change and whose Name keys every
    /// statistics entry written here.
    /// </summary>
    private readonly DataSourceManagerTool dataSourceManagerTool = XtSingleton<DataSourceManagerTool>.Instance;

    private delegate void DatasourceChangedHandler(string datasourcePath);

    /// <summary>
    /// Reassigned on every popup and passed with each menu item as its callback, so every entry
    /// routes its stored path into ChangeDatasource.
    /// </summary>
    private DatasourceChangedHandler intPetition;

    /// <summary>
    /// Called when [click].
    /// </summary>
    protected override async void OnClick(int index)
    {
        try
        {
            // Both entry points check the license flag before touching the project, so a disabled
            // feature makes every click a no-op.
            if (!LicenseManager.Instance.IsFeatureEnabled("ChangeDatasourceMenu.OnClick", false))
            {
                return;
            }

            var project = Project.Current;
            var content = project?.GetItems<GDBProjectItem>().ToList();
            if (content == null)
            {
                return;
            }

            // The index is checked against the geodatabase items only, so an index at or past that
            // count returns without changing anything.
            if (index >= content.Count<GDBProjectItem>())
            {
                return;
            }

            var selectedDatasource = MapView.Active?.GetSelectedDataSourceMember();
            if (selectedDatasource == null)
            {
                return;
            }

            // The list is rebuilt on each click, so the index maps to content[index] only while
            // the project's geodatabase items keep the order they had when the menu was built.
            await ChangeLayerDataSource(selectedDatasource, content[index].Path);
        }
        catch (Exception exc)
        {
            Log.HandleException(exc, "ChangeDatasourceMenu.OnClick");
        }
    }

    /// <summary>
    /// Called when [popup].
    /// </summary>
    protected override void OnPopup()
    {
        try
        {
            var project = Project.Current;
            if (project == null)
            {
                return;
            }

            var content = project?.GetItems<GDBProjectItem>().ToList() ?? null;
            if (content == null)
            {
                return;
            }

            intPetition = new DatasourceChangedHandler(ChangeDatasource);

            foreach (GDBProjectItem item in content)
            {
                string strting = string.Empty;
                string itemName = item.Name;

                // Only the two exact names listed get their own label, and the second one gets
                // "Here Transportation". Any other geodatabase, including the first listed name,
                // is labelled "Here Basemap".
                if (itemName == @"HKEY_CURRENT_USER_HOME\HereUBasemap Type1.gdb")
                {
                    strting = "Here Basemap";
                }
                else if (itemName == @"HereUBasemap Type1.gdb")
                {
                    strting = "Here Transportation";
                }
                else
                {
                    strting = "Here Basemap";
                }

                CommonFunctions2.AddMenuItem(this, item.Path, strting, string.Empty, string.Empty, null, false, true, false, intPetition, item.Path);
            }

            foreach (var item in Project.Current.GetItems<FolderConnectionProjectItem>())
            {
                CommonFunctions2.AddMenuItem(this, item.Path, @"Utility Network", string.Empty, string.Empty, null, false, true, false, intPetition, item.Path);
            }

            CommonFunctions2.AddMenuSeparator(this);

            // The empty path makes ChangeDatasource fall back to the catalog pane selection
            // instead of a fixed location.
            CommonFunctions2.AddMenuItem(this, "Browse ...", string.Empty, @"vartopage.ico", @"OneClick Copy to Clipboard", null, false, true, false, intPetition, string.Empty);
        }
        catch (Exception exc)
        {
            Log.HandleException(exc, "ChangeDatasourceMenu.OnPopup");
        }
    }

    private async void ChangeDatasource(string datasourcePath)
    {
        try
        {
            if (!LicenseManager.Instance.IsFeatureEnabled("ChangeDatasourceMenu.ChangeDatasource", false))
            {
                return;
            }

            // Without a given path, use the item selected in the catalog window
            if (string.IsNullOrWhiteSpace(datasourcePath))
            {
                // Only the first selected catalog item is used. If nothing is selected, the path
                // stays blank and ChangeLayerDataSource returns without changes.
                var itempath = Project.GetCatalogPane(false)?.SelectedItems.FirstOrDefault();
                if (itempath != null)
                {
                    datasourcePath = itempath.Path;
                }
            }

            var selectedDatasource = MapView.Active.GetSelectedDataSourceMember();
            if (selectedDatasource == null)
            {
                return;
            }

            await ChangeLayerDataSource(selectedDatasource, datasourcePath);
        }
        catch (Exception ex)
        {
            Log.HandleException(ex, "ChangeDatasourceMenu.ChangeDatasource");
        }
    }

    private async Task ChangeLayerDataSource(DataSourceMember selectedDatasource, string datasourcePath)
    {
        // This guard also covers a click on "Browse ..." when no catalog item was picked.
        if (selectedDatasource == null || string.IsNullOrWhiteSpace(datasourcePath))
        {
            return;
        }

        var layers = selectedDatasource.Layers;
        uint layerCount = (uint)layers.Count;

        // Counted once per invocation, before any layer is processed, so it records attempts
        // rather than successes.
        StatisticsManager.IncreaseValue(dataSourceManagerTool.Name, StatisticsPropertyType.ChangeFromContextMenuExecuted);

        var progDialog = new ProgressDialog(Properties.Resources.DtaSourceProgressorText, Properties.Resources.DtaSourceProgressorCaption, layerCount, false);
        var progSrc = new CancelableProgressorSource(progDialog);
        // The progressor's maximum matches the layer count, so the tool can advance it once per
        // layer.
        progSrc.Progressor.Max = layerCount;

        foreach (var layer in layers)
        {
            // Each layer has its own try block, so one failing layer is logged and the loop
            // continues with the rest.
            try
            {
                // Record statistics for every layer whose datasource was changed
                if (await dataSourceManagerTool.ChangeMapMemberWorkspace(layer, datasourcePath, progSrc.Progressor))
                {
                    // Only layers the tool reports as changed are counted. For example, with 3
                    // layers of which 2 return true, ChangedDatasources rises by 2, while
                    // ChangeFromContextMenuExecuted rose by 1.
                    StatisticsManager.IncreaseValue(dataSourceManagerTool.Name, StatisticsPropertyType.ChangedDatasources);
                    StatisticsManager.SetValue(dataSourceManagerTool.Name, StatisticsPropertyType.DatasourceChangedBy, SearchMode.ContextMenu);
                }
            }
            catch (Exception exc)
            {
                Log.HandleException(exc, "ChangeDatasourceMenu.ChangeLayerDataSource");
            }
        }
    }
}
