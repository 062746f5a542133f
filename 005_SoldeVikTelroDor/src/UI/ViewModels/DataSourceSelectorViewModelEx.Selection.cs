using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

/// <summary>
/// The members of the data source selector that the other parts call and no part holds, written from their callers:
/// a layer chosen in the map content (or taken from the map's selected layers) is handed to the tool's parameter,
/// the home geodatabase of the project is set as a workspace, and the history and favorites follow the chosen source.
/// </summary>
public partial class DataSourceSelectorViewModelEx
{
    private bool IsInputVisible => _dataSourceParameter.IsInputOnly && _dataSourceParameter.IsVisible;

    private async Task<bool> SetDataSourceFromLayer(ILayer layer)
    {
        if (_preventDataSourcePathChanging > 0)
        {
            return false;
        }

        _preventDataSourcePathChanging++;
        try
        {
            if (_dataSourceParameter.Sources.Count == 0)
            {
                await _dataSourceParameter.AddLayerAsync(layer, -1);
            }
            else
            {
                await _dataSourceParameter.ReplaceLayerAsync(0, layer);
            }
        }
        finally
        {
            _preventDataSourcePathChanging--;
        }

        _ = Validate();
        NotifyAllProperties();
        return true;
    }

    private async Task GenerateHomeGdbLocation()
    {
        string path = Project.Current?.DefaultGeodatabasePath;
        if (!string.IsNullOrEmpty(path) && await SetDataSourcePath(path))
        {
            UpdateChangedBy(DataSourceChangedByType.HomeGBD);
            await UpdateIsFavorite();
        }
    }

    private void RefreshHistory()
    {
        CheckIfFavorite(DataSourcePath);
    }

    private Task UpdateHistory()
    {
        return UpdateIsFavorite();
    }
}
