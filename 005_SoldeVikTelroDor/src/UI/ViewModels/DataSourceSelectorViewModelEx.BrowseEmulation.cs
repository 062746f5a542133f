/*
 * Fills a data-source parameter without typing, from the map's selected or raster layers, a
 * table-of-contents pick, a project location or an open-file dialog. Each entry point resolves a
 * layer or a path and passes it to SetDataSourceFromLayer or SetDataSourcePath. A true result
 * triggers RefreshHistory and then UpdateHistory. The async void handlers and
 * EmulateBrowseDataSource catch and log exceptions, while EmulateBrowse lets them propagate.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.UI;

namespace SoldeVik.TelroDor.UI.ViewModels;

public partial class DataSourceSelectorViewModelEx : ParameterPageViewModel, IHistoryViewModel
{
    private async Task EmulateBrowseDataSource()
    {
        // Returns silently unless a map source exists, the parameter is enabled, the source is an
        // IMapContext and the behavior setting allows filling from the table of contents.
        if (_mapSource == null || !_dataSourceParameter.Enabled)
            return;

        try
        {
            var map = _mapSource as IMapContext;
            if (map == null)
                return;
            if (!XtSingleton<BehaviorSettings>.Instance.FillInputWithSelectedLayersFromToc)
                return;

            var item = _selectedTocItem;
            if (item == null)
            {
                // With no remembered item, candidates are the selected layers followed by the
                // raster layers. A parameter that is an ISelectionFilter takes the first one it
                // accepts, otherwise the first of all. No match leaves item null and nothing is
                // set.
                var spatialLayers = map.SelectedLayers;
                var rasterLayers = map.RasterLayerArray;
                var mapItems = spatialLayers.Concat<IMapNode>(rasterLayers);
                var selectionFilter = _dataSourceParameter as ISelectionFilter;
                item = selectionFilter != null ? mapItems.FirstOrDefault(selectionFilter.CanBeSelected) : mapItems.FirstOrDefault();
            }

            if (item is ILayer layer)
            {
                if (await SetDataSourceFromLayer(layer))
                {
                    RefreshHistory();
                    await UpdateHistory();
                }
            }

            // Reached even when no layer was applied, so the change source is recorded as
            // Selection either way.
            UpdateChangedBy(DataSourceChangedByType.Selection);
        }
        catch (Exception ex)
        {
            Log.Error(ex, string.Empty);
        }
    }

    internal async void EmulateBrowseTocItem(object sender)
    {
        try
        {
            var tocElem = ((TocViewModel)sender).SelectedElement;
            var item = tocElem?.TocItem;

            // The popup closes before the type check, so it also closes when the pick is not a
            // layer.
            IsMapContentPopupOpen = false;

            if (item is not ILayer layer)
                return;

            if (await SetDataSourceFromLayer(layer))
            {
                UpdateChangedBy(DataSourceChangedByType.MapContent);
                RefreshHistory();
                await UpdateHistory();
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, string.Empty);
        }
    }

    internal async void EmulateBrowseProjectLocation(object sender)
    {
        try
        {
            var currentLocation = ((ProjectLocationsViewModel)sender).SelectedItem;

            if (IsWorkspace)
            {
                // A null selection becomes an empty path that is still passed to
                // SetDataSourcePath.
                var folderLocation = currentLocation != null ? currentLocation.Location : string.Empty;

                if (await SetDataSourcePath(folderLocation))
                {
                    UpdateChangedBy(DataSourceChangedByType.DocumentLocation);
                    RefreshHistory();
                    await UpdateHistory();
                }
            }

            // Closes the popup whether or not the parameter is a workspace.
            IsLocationsPopupOpen = false;
        }
        catch (Exception ex)
        {
            Log.Error(ex, string.Empty);
        }
    }

    internal async Task EmulateBrowse()
    {
        string[] dataSets = null;

        // Container datasets switch the dialog to folder picking.
        var fileDialogSettings = new FileDialogSettings
        {
            Filter = SystemFileDialogFilter,
            Multiselect = false,
            IsFolderPicker = _dataSourceParameter.SelectionState.DatasetType == XtDatasetType.Container,
        };
        if (DialogCoordinator.Instance.ShowOpenFileDialog(this, _dataSourceParameter.DisplayName, fileDialogSettings))
        {
            // When FileNames is null, the single FileName is wrapped in an array. With Multiselect
            // off, only the first entry is used.
            dataSets = fileDialogSettings.FileNames ?? new[] { fileDialogSettings.FileName };
        }

        if (dataSets is { Length: > 0 })
        {
            var fileName = dataSets[0];
            if (await SetDataSourcePath(fileName))
            {
                UpdateChangedBy(DataSourceChangedByType.Catalog);
                RefreshHistory();
                await UpdateHistory();
            }
        }
    }

    internal async void OnDependentParameterChanged()
    {
        // An empty property name raises change notification for every bound property before the
        // table-of-contents items are read again.
        OnPropertyChanged(string.Empty);
        await InitializeWithSelectedTocItems();
    }
}
