using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    /// <summary>
    /// A layer or table of the identify results (or of an object's related records) and its identified objects
    /// </summary>
    public sealed class TocItemViewModel : BaseViewModel<ITableItem>
    {
        private bool _sortByName;

        public TocItemViewModel(ITableItem model, IdentifyObjectViewModel parent)
        {
            Model = model;
            Parent = parent;
        }

        /// <summary>The object whose related records these are (null for an identified layer or table)</summary>
        public IdentifyObjectViewModel Parent { get; }

        public ObservableCollection<IdentifyObjectViewModel> Items { get; } = new();

        public void AddItem(IdentifyObjectViewModel item) => Items.Add(item);

        // The layer or table (added to the map) now stands for the one listed
        public void UpdateTocRequestDispatcher(ITableItem newTocItem)
        {
            Model = newTocItem;
            foreach (var item in Items) item.UpdateParent(newTocItem);
        }

        public bool SortByName
        {
            get => _sortByName;
            set
            {
                if (!SetProperty(ref _sortByName, value)) return;
                var view = CollectionViewSource.GetDefaultView(Items);
                view.SortDescriptions.Clear();
                if (value) view.SortDescriptions.Add(new SortDescription(nameof(IdentifyObjectViewModel.Name), ListSortDirection.Ascending));
            }
        }
    }
}
