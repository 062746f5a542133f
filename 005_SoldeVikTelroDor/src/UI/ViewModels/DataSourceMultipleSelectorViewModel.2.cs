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
                IReadOnlyList<IFileFilter> menuItemsFor = dataSource.Definition.FileFilters;
                if (menuItemsFor == null)
                {
                    return string.Empty;
                }

                IEnumerable<string> source = Enumerable.Select(menuItemsFor, (IFileFilter a) => a.Text + " Files|" + string.Join(";", Enumerable.Select(a.Extensions, (string f) => "*" + f)));
                return string.Join("|", source);
            }
        }

        public bool IsWorkspace => dataSource.Definition.DatasetType == XtDatasetType.Container;

        public bool IsFile => dataSource.Definition.DatasetType == XtDatasetType.File;

        public override Task Initialize()
        {
            return InitializeMapsAsync();
        }

        public void Refresh()
        {
            NotifyPropertyChanged(string.Empty);
        }

        private void OnDataSourceChanged(DataSourceChangedByType a)
        {
            StatisticsPropertyType? val = SelectedStatisticsField;
            if (val.HasValue)
            {
                UpdateStatistics(SelectedStatisticsField.Value, a);
            }
        }

        private TocViewModel CreateToc()
        {
            XtDatasetType xtDatasetType = dataSource.Definition.DatasetType;
            if (xtDatasetType == XtDatasetType.Container || xtDatasetType == XtDatasetType.File)
            {
                return null;
            }

            ISelectionFilter selectionFilter = dataSource as ISelectionFilter;
            if (selectionFilter == null)
            {
                return null;
            }

            IMap map = audy?.Map;
            if (map == null)
            {
                return null;
            }

            TocViewModel tocViewModelForLayer = new TocViewModel(map, selectionFilter.IsSelectable, false);
            tocViewModelForLayer.SelectedLayersMatchCheckBox = true;
            tocViewModelForLayer.TableViewNodeVisible = true;
            tocViewModelForLayer.SelectionChanged += OnTocChanged;
            return tocViewModelForLayer;
        }

        private void OnTocChanged(object a, EventArgs b)
        {
            UpdateSelection(false);
        }

        private void SelectDataSourceItem(string text)
        {
            ItemTitleFilter filter = new ItemTitleFilter();
            filter.Text = text;
            SetItemSelected(DataSources.SelectedItem, false);
            SetItemSelected(ActiveDataSources.SelectedItem, false);
            DataSourceItem item = DataSources.Items.FirstOrDefault(filter.IsTextMatch);
            DataSourceItem activeItem = ActiveDataSources.Items.FirstOrDefault(filter.IsLabelMatch);
            SetItemSelected(item, true);
            SetItemSelected(activeItem, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed)
            {
                TocViewModel toc = Toc;
                if (toc != null)
                {
                    toc.SelectionChanged -= OnTocChanged;
                }

                if (DataSources != null)
                {
                    DataSources.Changed -= OnDataSourcesRefreshed;
                    SetItemSelected(DataSources.SelectedItem, false);
                    DataSources.Clear();
                }

                if (ActiveDataSources != null)
                {
                    ActiveDataSources.Changed -= OnSourceChangedAsync;
                    foreach (DataSourceItem item in ActiveDataSources.Items)
                    {
                        SetItemSelected(item, false);
                    }

                    ActiveDataSources.Clear();
                }

                if (dataSource != null)
                {
                    dataSource.PropertyChanged -= OnViewModelPropertyChanged;
                    dataSource.ParameterChanged -= OnMessageReceivedAsync;
                }

                DataSourceCollection.CollectionChanged -= OnCollectionChanged;
                UnregisterMessages();
            }

            base.Dispose(disposing);
        }
    }
}
