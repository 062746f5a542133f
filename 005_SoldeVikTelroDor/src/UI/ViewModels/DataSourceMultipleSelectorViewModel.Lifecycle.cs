/*
 * Backs a view model for choosing several data sources: it builds a file dialog filter string from
 * the data source's file filters, reports whether the dataset is a container or a file, and runs
 * map initialization. CreateToc builds a multi-select table of contents over the map, and any
 * selection change in it triggers UnloadTocViewModel. SelectDataSourceItem moves item
 * subscriptions from the current History and Favorites selections to the entries matching a text.
 * Dispose detaches the handlers, drops item subscriptions and saves History and Favorites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed partial class DataSourceMultipleSelectorViewModel : ParameterPageViewModel, IHistoryViewModel
    {
        public string SystemFileDialogFilter
        {
            get
            {
                IReadOnlyList<IFileFilter> menuItemsFor = dataSource.SelectionState.FileFilters;
                if (menuItemsFor == null)
                {
                    // No filters yields an empty filter string rather than null.
                    return string.Empty;
                }

                // Each filter becomes "Caption Files|*ext;*ext" and filters are joined by "|"; for
                // example Caption "Shape" with extensions ".shp" and ".dbf" gives "Shape
                // Files|*.shp;*.dbf".
                IEnumerable<string> source = Enumerable.Select(menuItemsFor, (IFileFilter a) => a.Caption + " Files|" + string.Join(";", Enumerable.Select(a.Extensions2, (string f) => "*" + f)));
                return string.Join("|", source);
            }
        }

        public bool IsWorkspace => dataSource.SelectionState.DatasetType == XtDatasetType.Container;

        public bool IsFile => dataSource.SelectionState.DatasetType == XtDatasetType.File;

        public override Task Initialize()
        {
            return InitializeMapsAsync();
        }

        public void Refresh()
        {
            // Under the INotifyPropertyChanged convention, an empty property name tells bindings
            // that every property may have changed.
            OnPropertyChanged(string.Empty);
        }

        private void RaiseDataSourceChanged(DataSourceChangedByType a)
        {
            StatisticsPropertyType? val = ChangedByStatisticsProperty;
            // When no statistics property is set, nothing is raised.
            if (val.HasValue)
            {
                InvokeStatisticsPropertyChanged(ChangedByStatisticsProperty.Value, a);
            }
        }

        private TocViewModel CreateToc()
        {
            XtDatasetType xtDatasetType = dataSource.SelectionState.DatasetType;
            // Container and file datasets get no table of contents; null is also returned when the
            // data source is not an ISelectionFilter or no map is available.
            if (xtDatasetType == XtDatasetType.Container || xtDatasetType == XtDatasetType.File)
            {
                return null;
            }

            ISelectionFilter selectionFilter = dataSource as ISelectionFilter;
            if (selectionFilter == null)
            {
                return null;
            }

            IMap map = mapSource?.Map;
            if (map == null)
            {
                return null;
            }

            TocViewModel tocViewModelForLayer = new TocViewModel(map, selectionFilter.IsSelectable, false);
            tocViewModelForLayer.MultiSelect = true;
            tocViewModelForLayer.SelectionChanged += OnTocChanged;
            return tocViewModelForLayer;
        }

        private void OnTocChanged(object a, EventArgs b)
        {
            // The returned task is discarded, so the handler returns without waiting for the
            // unload.
            _ = UnloadTocViewModel();
        }

        private void SelectDataSourceItem(string text)
        {
            // Old selections are unsubscribed first; History is matched on Value and Favorites on
            // Name, both ignoring case under the current culture, and a missing match passes null
            // to SubscribeItem.
            SubscribeItem(History.SelectedItem, false);
            SubscribeItem(Favorites.SelectedItem, false);
            DataSourceItem item = History.Items.FirstOrDefault(a => string.Equals(a.Value, text, StringComparison.CurrentCultureIgnoreCase));
            DataSourceItem activeItem = Favorites.Items.FirstOrDefault(a => string.Equals(a.Name, text, StringComparison.CurrentCultureIgnoreCase));
            SubscribeItem(item, true);
            SubscribeItem(activeItem, true);
        }

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check keeps a repeated Dispose from detaching and saving again.
            if (disposing && !IsDisposed)
            {
                TocViewModel toc = MapContentViewModel;
                if (toc != null)
                {
                    toc.SelectionChanged -= OnTocChanged;
                }

                if (History != null)
                {
                    History.SelectionChanged -= OnDataSourcesRefreshed;
                    // Only the selected History item is unsubscribed, whereas every Favorites item
                    // is.
                    SubscribeItem(History.SelectedItem, false);
                    History.Save();
                }

                if (Favorites != null)
                {
                    Favorites.SelectionChanged -= OnSourceChangedAsync;
                    foreach (DataSourceItem item in Favorites.Items)
                    {
                        SubscribeItem(item, false);
                    }

                    Favorites.Save();
                }

                if (dataSource != null)
                {
                    dataSource.PropertyChanged -= OnViewModelPropertyChanged;
                    dataSource.ValueChanged -= OnMessageReceivedAsync;
                }

                DataSources.CollectionChanged -= OnCollectionChanged;
                UnregisterMessages();
            }

            base.Dispose(disposing);
        }
    }
}
