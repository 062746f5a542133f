using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Extensions;
using ArcGIS.Desktop.Framework.Controls;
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
        if (_mapSource == null || !_dataSourceParameter.IsEnabled)
            return;

        try
        {
            var map = _mapSource as IMapContext;
            if (map == null)
                return;
            if (!XtSingleton<BehaviorSettings>.Instance.RelativeDataSources)
                return;

            var item = _selectedTocItem;
            if (item == null)
            {
                var spatialLayers = map.SpatialLayers;
                var rasterLayers = map.RasterLayers;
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

            NotifyDataSourceChanged(DataSourceChangedByType.Selection);
        }
        catch (Exception ex)
        {
            EventLog.Error(ex, string.Empty);
        }
    }

    internal async void EmulateBrowseTocItem(object sender)
    {
        try
        {
            var tocElem = ((TocViewModel)sender).SelectedItem;
            var item = tocElem?.ToMapMember();

            IsTocPopupOpen = false;

            if (item is not ILayer layer)
                return;

            if (await SetDataSourceFromLayer(layer))
            {
                NotifyDataSourceChanged(DataSourceChangedByType.MapContent);
                RefreshHistory();
                await UpdateHistory();
            }
        }
        catch (Exception ex)
        {
            EventLog.Error(ex, string.Empty);
        }
    }

    internal async void EmulateBrowseProjectLocation(object sender)
    {
        try
        {
            var currentLocation = ((ProjectLocationsViewModel)sender).SelectedItem;

            if (IsProjectDataSource)
            {
                var folderLocation = currentLocation != null ? currentLocation.Path : string.Empty;

                if (await SetDataSourcePath(folderLocation))
                {
                    NotifyDataSourceChanged(DataSourceChangedByType.DocumentLocation);
                    RefreshHistory();
                    await UpdateHistory();
                }
            }

            IsLocationsPopupOpen = false;
        }
        catch (Exception ex)
        {
            EventLog.Error(ex, string.Empty);
        }
    }

    internal async Task EmulateBrowse()
    {
        string[] dataSets = null;

        if (_dataSourceParameter.DatasetType.Type == XtDatasetType.File)
        {
            var fileDialogSettings = new FileDialogSettings
            {
                Filter = FileFilter,
                MultiSelect = false,
            };
            if (DialogCoordinator.Instance.BrowseForItem(this, Module1.Current, fileDialogSettings))
            {
                dataSets = fileDialogSettings.Paths;
            }
        }
        else
        {
            var filter = BrowseDataSourceParameterAction.GetBrowserFilter(Module1.Current, _dataSourceParameter.DatasetType, false);
            if (!IsProjectDataSource)
            {
                if (filter.AllowReadFileGeodatabases)
                {
                    dataSets = filter.GetPaths().ToArray();
                }
            }
            else
            {
                if (filter.ProjectLocations)
                {
                    dataSets = filter.GetPaths().ToArray();
                }
            }
        }

        if (dataSets is { Length: > 0 })
        {
            var fileName = dataSets[0];
            if (await SetDataSourcePath(fileName))
            {
                NotifyDataSourceChanged(DataSourceChangedByType.Catalog);
                RefreshHistory();
                await UpdateHistory();
            }
        }
    }

    internal async void OnDependentParameterChanged()
    {
        NotifyPropertyChanged(string.Empty);
        await ReloadDataSources();
    }
}
