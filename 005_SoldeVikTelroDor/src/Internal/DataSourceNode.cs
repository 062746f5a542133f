/*
 * Wraps one data source for display, pairing two observable lists with the default WPF collection
 * views over them. The constructor captures the source's validity once, so OriginalDataSourceState
 * does not follow later changes to DataSource. When the first view is a ListCollectionView and a
 * comparer is given, the comparer becomes that view's custom sort.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;

namespace SoldeVik.TelroDor.Internal
{
    // Holds one data source together with the two item collections shown for it and their views.
    public sealed class DataSourceNode
    {
        public DataSourceNode(DataSourcePath dataSource, DataSourceComparer comparer)
        {
            if (dataSource is null)
                throw new ArgumentNullException(nameof(dataSource));

            this.DataSource = dataSource;

            this.OriginalDataSourceState = dataSource.IsValid
                ? ValidationState.Valid
                : ValidationState.Invalid;

            this.SourceItems = new ObservableCollection<DataSourcePath>();
            // GetDefaultView returns the view shared by every binding to this collection, so the
            // custom sort set below applies wherever SourceItems is bound.
            this.FilteredView = CollectionViewSource.GetDefaultView(this.SourceItems);
            this.SelectedItems = new ObservableCollection<DataSourcePath>();
            // The view over the selected items is left unsorted.
            this.Auto = CollectionViewSource.GetDefaultView(this.SelectedItems);

            // The item view is kept sorted by the supplied comparer
            if (this.FilteredView is ListCollectionView view && comparer != null)
                view.CustomSort = comparer;
        }

        public DataSourcePath DataSource { get; set; }

        public ValidationState OriginalDataSourceState { get; }

        public ICollectionView FilteredView { get; set; } = null;
        public ObservableCollection<DataSourcePath> SourceItems { get; }

        public ICollectionView Auto { get; set; } = null;
        public ObservableCollection<DataSourcePath> SelectedItems { get; }

        public string DataSourceName
        {
            get
            {
                DataSourcePath element = this.DataSource;
                // The setter of DataSource accepts null after construction, so the name can be
                // null.
                return element != null ? element.Name : null;
            }
        }
    }
}
