/*
 * Applies a data source path typed by the user, mirrors a chosen map layer into the data source
 * parameter, and refreshes the directory variable afterwards. UpdateDataSourcePath runs the whole
 * keyboard sequence and reports any failure instead of rethrowing it. The
 * _preventDataSourcePathChanging counter guards UpdateMapMemberAsync against re-entry while the
 * parameter is being set.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Internal.Geoprocessing;
using ArcGIS.Desktop.Mapping;
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public partial class DataSourceSelectorViewModelEx : ParameterPageViewModel, IHistoryViewModel
{
    private async Task UpdateDataSourcePath(string value)
    {
        // Null or whitespace-only input such as "   " is passed on as an empty string.
        string path = string.IsNullOrWhiteSpace(value) ? string.Empty : value;

        try
        {
            if (await TrySetDataSourcePathAsync(path))
            {
                OnStatisticsEvent(DataSourceChangedByType.Keyboard);

                // persiting recently used
                Persist();

                await UpdateDirectoryAsync();
            }
        }
        catch (Exception ex)
        {
            // The guard counter is logged because a nonzero value at failure time shows a nested
            // update was in progress.
            Log("in " + nameof(UpdateDataSourcePath) + "\r\nField " + nameof(_preventDataSourcePathChanging) + ": " + _preventDataSourcePathChanging);
            ErrorReport.Send(ex, nameof(UpdateDataSourcePath), [path]);
        }
    }

    private async Task<bool> UpdateMapMemberAsync(ILayer mapMember)
    {
        // An unchanged path, compared case-insensitively, is a no-op returning false; a null layer
        // with a null parameter path also lands here.
        if (string.Equals(mapMember?.FullPath, _dataSourceParameter.FullPath, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // A nonzero counter means another update is mid-flight, so this call backs off rather than
        // re-entering the parameter.
        if (_preventDataSourcePathChanging > 0)
        {
            return false;
        }

        _preventDataSourcePathChanging++;

        try
        {
            // A null layer clears the value; otherwise the SetDataSourcePathAsync overload is
            // picked by whether the parameter already has a path.
            if (mapMember is null)
            {
                _dataSourceParameter.Value = null;
            }
            else if (string.IsNullOrEmpty(_dataSourceParameter.FullPath))
            {
                await _dataSourceParameter.SetDataSourcePathAsync(mapMember, -1);
            }
            else
            {
                await _dataSourceParameter.SetDataSourcePathAsync(0, mapMember);
            }

            return true;
        }
        finally
        {
            // Decrementing in finally keeps the guard from staying raised when setting the path
            // throws.
            _preventDataSourcePathChanging--;
        }
    }

    private async Task UpdateDirectoryAsync()
    {
        // Without a data source the current DirectoryVariable is written back unchanged.
        string value = DirectoryVariable;
        IDataSource dataSource = _dataSourceParameter.DataSource;

        if (dataSource != null)
        {
            value = await dataSource.GetDirectoryAsync();
        }

        DirectoryVariable = value;
    }
}
