/*
 * Creates, reloads and switches the data source path for the selector view model. The
 * path-changing work shares the _preventDataSourcePathChanging counter: CreateItemAsync and both
 * Change methods raise it around their updates, and the Change methods return false while it is
 * above zero, so changes raised during those updates are ignored. ChangeCatalogPathAsync and
 * ChangeParameterPathAsync run the same steps and differ only in the request factory used when the
 * parameter has no current value.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels {
    public partial class DataSourceSelectorViewModelEx : ParameterPageViewModel, IHistoryViewModel {
        /// <summary>
        /// Returns without adding anything when the cueu check fails, no data source resolves, or
        /// the resolved path is null or empty.
        /// </summary>
        private async Task CreateItemAsync() {
            PathHolder holder = new PathHolder();
            if (!InstanceHolder4348.cueu(_dataSourceParameter)) {
                return;
            }
            IDataSource dataSource = ParameterResolver.cvoq(_dataSourceParameter);
            if (dataSource == null) {
                return;
            }
            DataSourceDescriptor dataSourceDescriptor = await DescriptorSourceProvider.cuyw(dataSource);
            holder.path = await InstanceHolder03210.cszw(dataSource);
            if (string.IsNullOrEmpty(holder.path)) {
                return;
            }
            // Raising the counter makes both Change methods return false while the new item is
            // added and selected; the finally block lowers it even if a step throws, otherwise
            // later path changes would stay blocked.
            ++_preventDataSourcePathChanging;
            try {
                DataSourceItem item = DataSourceItemCreator.cuzg();
                DataSourceItemNameSetter.cuzi(item, holder.path);
                DataSourceItemSourceSetter.cuzk(item, holder.path);
                ItemFieldSetter.cuze(item, PathChangeChecker.cvnc(this));
                ItemDescriptorSetter.cuzo(item, dataSourceDescriptor);
                ItemCollectionAdder.cuzq(DataSourceSelectionAccessor.cvna(this), item);
                // Selects the first item that holder.MatchesPath accepts; FirstOrDefault passes
                // null when no item matches.
                DataSourcePathSetter.cuvq(DataSourceSelectionAccessor.cvna(this), Enumerable.FirstOrDefault<DataSourceItem>(DataSourceItemsProvider.cusk(DataSourceSelectionAccessor.cvna(this)), holder.MatchesPath));
                DataSourceItemAdder.cvmy(this, DataSourceItemSelector.cutk(DataSourceSelectionAccessor.cvna(this)), true);
            } finally {
                --_preventDataSourcePathChanging;
            }
        }

        private async Task LoadPathAsync() {
            // Starts from the cvoo value and replaces it with the resolved data source's path
            // whenever a data source resolves.
            string path = ItemsProvider.cvoo(this);
            IDataSource dataSource = ParameterResolver.cvoq(_dataSourceParameter);
            if (dataSource != null) {
                path = await InstanceHolder03210.cszw(dataSource);
            }
            if (Slot260.cpca(path)) {
                return;
            }
            // Each null check keeps cuze from being called when nothing is selected.
            if (DataSourceItemSelector.cutk(DataSourceSelectionAccessor.cvna(this)) != null) {
                ItemFieldSetter.cuze(DataSourceItemSelector.cutk(DataSourceSelectionAccessor.cvna(this)), false);
            }
            CollectionClearer.cusa(DataSourceSelectionAccessor.cvna(this));
            if (DataSourceItemSelector.cutk(DataSourceItemsAccessor.cvmw(this)) != null) {
                ItemFieldSetter.cuze(DataSourceItemSelector.cutk(DataSourceItemsAccessor.cvmw(this)), false);
            }
        }

        private async Task<bool> ChangeCatalogPathAsync(string path) {
            if (Slot253.cpbm(path, InstanceHolder05610.ctbs(_dataSourceParameter), StringComparison.OrdinalIgnoreCase)) {
                return false;
            }
            // A nonzero counter means another path update is in progress, so returning false here
            // stops re-entry from it.
            if (_preventDataSourcePathChanging > 0) {
                return false;
            }
            ++_preventDataSourcePathChanging;
            try {
                // An empty path only resets Error to 0; a parameter with no current value gets the
                // descriptor request with -1, otherwise the load request with 0 is awaited.
                if (string.IsNullOrEmpty(path)) {
                    _dataSourceParameter.Error = 0;
                } else if (string.IsNullOrEmpty(InstanceHolder05610.ctbs(_dataSourceParameter))) {
                    await DescriptorLoadRequestFactory.cuzw(_dataSourceParameter, path, -1);
                } else {
                    await LoadRequestFactory.cvak(_dataSourceParameter, 0, path);
                }
            } finally {
                --_preventDataSourcePathChanging;
            }
            // True means the change was attempted past both guards, not that the awaited request
            // succeeded.
            return true;
        }

        private async Task<bool> ChangeParameterPathAsync(string path) {
            if (Slot253.cpbm(path, InstanceHolder05610.ctbs(_dataSourceParameter), StringComparison.OrdinalIgnoreCase)) {
                return false;
            }
            if (_preventDataSourcePathChanging > 0) {
                return false;
            }
            ++_preventDataSourcePathChanging;
            try {
                if (string.IsNullOrEmpty(path)) {
                    _dataSourceParameter.Error = 0;
                } else if (string.IsNullOrEmpty(InstanceHolder05610.ctbs(_dataSourceParameter))) {
                    // This branch is the only difference from ChangeCatalogPathAsync, calling cuyg
                    // where that method calls cuzw.
                    await DescriptorRequestFactory.cuyg(_dataSourceParameter, path, -1);
                } else {
                    await LoadRequestFactory.cvak(_dataSourceParameter, 0, path);
                }
            } finally {
                --_preventDataSourcePathChanging;
            }
            return true;
        }
    }
}
