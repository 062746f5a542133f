/*
 * Async helpers for the data-source selector view model, each starting from the source resolved
 * from _dataSourceParameter. They yield its parameters, a display name with row count, whether to
 * offer favorites, whether any parameter is filled, and the show-selected-objects option.
 * ApplyHistory loads a history entry for the selected item, then notifies, refreshes and updates
 * in that order.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Internal.Catalog;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// Dataset selection view model.
    /// </summary>
    public partial class DataSourceSelectorViewModelEx : ParameterPageViewModel, IHistoryViewModel
    {
        private async Task<IDictionary<string, string>> FetchParametersAsync()
        {
            IDataSource dataSource = ParameterResolver.GetDataSource(_dataSourceParameter);
            // A missing or failed source yields null, not an empty dictionary, so callers must
            // check for null.
            if (dataSource == null || dataSource is FailedDataSource)
                return null;

            return await InstanceHolder03610.LoadParametersAsync(dataSource);
        }

        private async Task<string> FetchSourceNameAsync()
        {
            // Sources that are not IRowSource2 get an empty name rather than a count.
            IRowSource2 rowSource = ParameterResolver.GetDataSource(_dataSourceParameter) as IRowSource2;
            if (rowSource == null)
                return string.Empty;

            // Spatial layers take the default name; every other row source takes the fallback
            // name.
            string sourceName = FeatureSourceResolver.GetFeatureSource(rowSource) is ISpatialLayer
                ? DefaultSourceName.Get()
                : FallbackSourceName.Get();

            long count = rowSource != null
                ? await InstanceHolder04710.GetRowCountAsync(rowSource)
                : 0L;

            int extra = 0;
            return StaticInstanceHolder421.Format(sourceName, count, extra);
        }

        private async Task<bool> ShowAddToFavoritesAsync()
        {
            // With no items the method returns false before resolving the data source.
            if (Slot260.IsNullOrEmpty(ItemsProvider.GetValue(this)))
                return false;

            IDataSource dataSource = ParameterResolver.GetDataSource(_dataSourceParameter);
            if (dataSource == null
                || dataSource is FailedDataSource
                || FavoriteEligibility.IsExcluded(InstanceHolder3268.GetContext(this)))
                return false;

            // Favorites are offered only when a non-empty key comes back for the source.
            string favoriteKey = await InstanceHolder03210.GetFavoriteKeyAsync(dataSource);
            return !Slot260.IsNullOrEmpty(favoriteKey);
        }

        private async Task<bool> HasParametersAsync()
        {
            if (Slot260.IsNullOrEmpty(ItemsProvider.GetValue(this)))
                return false;

            IDictionary<string, string> parameters = await DictionaryLoader.LoadAsync(this);
            // An entry counts only if its key has length above zero and its value is not empty, so
            // {"a": ""} alone gives false.
            if (parameters != null
                && parameters.Any(item =>
                    StaticInstanceHolder256.GetLength(InstanceHolder4487.GetKey(ref item)) > 0
                    && !SingletonHolder2215.IsNullOrEmpty(InstanceHolder4497.GetValue(ref item))))
                return true;

            return false;
        }

        private async Task<bool> GetShowSelectedObjectsOptionAsync()
        {
            return await ParameterSource.GetShowSelectedObjectsAsync(_dataSourceParameter);
        }

        private async void ApplyHistory()
        {
            // Without a selected item nothing is loaded or changed.
            DataSourceItem item = DataSourceItemSelector.GetSelectedItem(DataSourceSelectionAccessor.GetSelection(this));
            if (item == null)
                return;

            try
            {
                string key = ItemKeyResolver.GetKey(item);
                // The state is set to false before loading, and a failed load leaves it that way.
                HistoryStateSetter.SetState(this, false);

                // A false result skips the notify, refresh and update steps below.
                bool loaded = await HistoryLoader.LoadAsync(this, key);
                if (!loaded)
                    return;

                HistoryNotifier.Notify(this, DataSourceChangedByType.History);
                HistoryRefresher.Refresh(this);
                await HistoryProvider.UpdateAsync(this);
            }
            catch (Exception ex)
            {
                // Because the method is async void, exceptions caught here could not reach any
                // caller, so they are logged.
                Log.Error(ex);
            }
        }
    }
}
