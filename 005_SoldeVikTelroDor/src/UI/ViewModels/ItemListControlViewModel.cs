using System;
using System.Collections.ObjectModel;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// A list of data sources that a data source selector pops up (its history, its favorites): the items, the one selected
    /// (SelectionChanged tells of a new selection) and the caption of the command that clears the list.
    /// The history and the favorites that CreateHistory/CreateFavorites hand out are kept for the session: every selector shares them.
    /// </summary>
    public class ItemListControlViewModel : BaseViewModel
    {
        private static readonly ObservableCollection<DataSourceItem> HistoryItems = new ObservableCollection<DataSourceItem>();
        private static readonly ObservableCollection<DataSourceItem> FavoriteItems = new ObservableCollection<DataSourceItem>();

        private DataSourceItem _selectedItem;

        public event EventHandler SelectionChanged;

        public ItemListControlViewModel()
            : this(new ObservableCollection<DataSourceItem>())
        {
        }

        protected ItemListControlViewModel(ObservableCollection<DataSourceItem> items)
        {
            Items = items;
        }

        public static ItemListControlViewModel CreateHistory() => new HistoryViewModel(HistoryItems);

        public static ItemListControlViewModel CreateFavorites() => new FavoritesViewModel(FavoriteItems);

        public ObservableCollection<DataSourceItem> Items { get; }

        public DataSourceItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (SetProperty(ref _selectedItem, value))
                    SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual string ClearCommandCaption => UI.Properties.Resources.XtItemListControl_ClearHistory;

        public virtual void Add(DataSourceItem item) => Items.Add(item);

        public void Remove(DataSourceItem item) => Items.Remove(item);

        public void ClearSelection() => SelectedItem = null;

        public virtual void Update(ItemListControlViewModel other)
        {
        }

        public virtual void Save()
        {
        }

        protected virtual void Clear() => Items.Clear();

        protected void Refresh() => OnPropertyChanged(nameof(Items));

        protected void Sync() => OnPropertyChanged(nameof(Items));
    }
}
