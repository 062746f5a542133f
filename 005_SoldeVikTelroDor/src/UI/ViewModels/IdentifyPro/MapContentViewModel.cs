/*
 * Builds a selectable, filterable tree of view models over the table-of-contents items of a
 * container. The constructor sets up an asynchronous loader that fetches the container's children,
 * drops those rejected by an optional initial filter and wraps each one through
 * TocElementViewModel.Create. The loader then applies any pending selection and attaches the live
 * filter to the collection's default view. The selection commands work on the filtered top-level
 * view, while SelectedElements walks every leaf regardless of the filter. Filter changes refresh
 * that view until Dispose unsubscribes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System;
using System.Collections;
using System.Windows.Data;
using SoldeVik.TelroDor.UI.Common;
using System.Windows.Input;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using static SoldeVik.TelroDor.Internal.AsyncProperties;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public class MapContentViewModel : BaseViewModel, IDisposable
    {
        public MapContentViewModel(Container container, Func<ITocItem, bool> initialFilter = null)
        {
            // The loader reads _initialSelection each time it runs, not when the lambda is
            // created, so a selection stored by UpdateSelection is seen here.
            _children = AsyncProperty.Create(async () =>
            {
                var children = await container.GetChildrenAsync();
                if (initialFilter != null)
                {
                    // The same initial filter is also handed to each element, so group elements
                    // receive it for their own contents.
                    children = children.Where(initialFilter).ToArray();
                }
                var elements = children.Select(
                    x => TocElementViewModel.Create(x, initialFilter: initialFilter, liveFilter: Filter.Filter)).
                    ToObservable();
                if (_initialSelection != null && _initialSelection.Any())
                {
                    // Selection is applied to leaves only, flattened through GetAllItems, and
                    // leaves not in the selection are set to false. ToArray snapshots the leaves
                    // before SetIsSelected runs.
                    foreach (var element in elements.SelectMany(GetAllItems).ToArray())
                    {
                        element.SetIsSelected(_initialSelection.Contains(element.Value));
                    }
                    _initialSelection = null; // Only once
                }
                // Filter.Filter is used both here and as every element's live filter, so one
                // MapContentFilter drives every level of the tree.
                CollectionViewSource.GetDefaultView(elements).Filter = Filter.Filter;
                return elements;
            }, null);
            _filter = new MapContentFilter();
            Filter.FilteredChanged += OnFilterChanged;
        }
        private readonly AsyncProperty<ObservableCollection<TocElementViewModel>> _children;
        public AsyncProperty<ObservableCollection<TocElementViewModel>> Children
        {
            get { return _children; }
        }
        private IEnumerable<ITocItem> _initialSelection = null;
        /// <summary>
        /// Stores a selection for the loader and asks Children to refresh. With a null or empty
        /// selection the loader skips the selection step.
        /// </summary>
        public void UpdateSelection(IEnumerable<ITocItem> initialSelection)
        {
            _initialSelection = initialSelection;
            Children.Refresh();
        }
        public ICommand _selectItemCommand;
        /// <summary>
        /// Toggles one element: true becomes false, false becomes true, and a null state is cleared
        /// to false. A parameter that is not a TocElementViewModel is ignored.
        /// </summary>
        public ICommand SelectItemCommand => _selectItemCommand ??= new RelayCommand(x =>
        {
            switch (x)
            {
                case TocElementViewModel selection when selection.IsSelected == true:
                    selection.SetIsSelected(false);
                    break;
                case TocElementViewModel selection when selection.IsSelected == false:
                    selection.SetIsSelected(true);
                    break;
                case TocElementViewModel selection:
                    selection.SetIsSelected(false);
                    break;
            }
        });

        private ICommand _selectAllCommand;
        public ICommand SelectAllCommand => _selectAllCommand ??= new RelayCommand(param =>
        {
            // Before the children have loaded there is nothing to select, so the command does
            // nothing.
            if (!Children.HasValue) return;

            // Only top-level elements accepted by the view's filter are set. How a group's
            // contents follow depends on that group's SetIsSelected.
            foreach (var element in VisibleElements)
            {
                element.SetIsSelected(true);
            }
        });
        private ICommand _unselectAllCommand;
        public ICommand UnselectAllCommand => _unselectAllCommand ??= new RelayCommand(param =>
        {
            if (!Children.HasValue) return;

            foreach (var element in VisibleElements)
            {
                element.SetIsSelected(false);
            }
        });
        private ICommand _invertSelectionCommand;
        public ICommand InvertSelectionCommand => _invertSelectionCommand ??= new RelayCommand(param =>
        {
            if (!Children.HasValue) return;

            // Unlike select and unselect all, inversion descends into groups through
            // GetVisibleItems and flips the leaves one by one.
            var allItems = VisibleElements.SelectMany(x => GetVisibleItems(x));

            // Both lists are built before any change, so flipping one item cannot move it into the
            // other list. Items whose state is null are in neither list and keep their state.
            var selected = allItems.Where(x => x.IsSelected == true).ToList();
            var unselected = allItems.Where(x => x.IsSelected == false).ToList();

            selected.ForEach(x => x.SetIsSelected(false));
            unselected.ForEach(x => x.SetIsSelected(true));
        });

        /// <summary>
        /// This is the default view whose Filter the loader set, so it yields only the top-level
        /// elements the filter accepts. Before loading it is empty.
        /// </summary>
        protected IEnumerable<TocElementViewModel> VisibleElements => !Children.HasValue
            ? Enumerable.Empty<TocElementViewModel>()
            :
            CollectionViewSource.GetDefaultView(Children.Value).OfType<TocElementViewModel>();

        public IEnumerable<TocElementViewModel> SelectedElements
        {
            get
            {
                if (!Children.HasValue) return Enumerable.Empty<TocElementViewModel>();
                // The query is deferred, so it reflects the selection at the moment it is
                // enumerated. It ignores the filter.
                var selected = Children.Value.SelectMany(x => GetAllItems(x)).Where(x => x.IsSelected == true);
                return selected;
            }
        }
        /// <summary>
        /// Recurses through groups by SubItems and returns only non-group elements. A group with no
        /// sub-items contributes nothing.
        /// </summary>
        private IEnumerable<TocElementViewModel> GetAllItems(TocElementViewModel tocElement)
        {
            if (tocElement is TocGroupElementViewModel containerElement)
            {
                return containerElement.SubItems.SelectMany(x => GetAllItems(x));
            }
            return new[] { tocElement };
        }
        /// <summary>
        /// Same shape as GetAllItems, but it walks each group's Children and keeps only entries
        /// that are TocElementViewModel.
        /// </summary>
        private IEnumerable<TocElementViewModel> GetVisibleItems(TocElementViewModel tocElement)
        {
            if (tocElement is TocGroupElementViewModel element)
            {
                return element.Children.OfType<TocElementViewModel>().SelectMany(x => GetVisibleItems(x));
            }
            return new[] { tocElement };
        }
        private readonly MapContentFilter _filter;
        public MapContentFilter Filter
            => _filter;

        private void OnFilterChanged(object sender, EventArgs e)
        {
            Refresh();
        }
        /// <summary>
        /// Reapplies the filter to the top-level view over the loaded children.
        /// </summary>
        private void Refresh()
        {
            CollectionViewSource.GetDefaultView(Children.Value).Refresh();
        }
        private bool _isDisposed;
        /// <summary>
        /// The only cleanup is detaching from FilteredChanged, so the filter no longer holds this
        /// view model. Repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed) return;
            if (disposing)
            {
                Filter.FilteredChanged -= OnFilterChanged;
            }
            _isDisposed = true;
        }
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
        }
    }
    /// <summary>
    /// Wraps one table-of-contents item and its nullable selection state.
    /// </summary>
    public class TocElementViewModel : BaseViewModel<ITocItem>
    {
        private readonly TocElementViewModel _parent;
        public TocElementViewModel(ITocItem tocItem, TocElementViewModel parent)
        {
            Value = tocItem;
            this._parent = parent;
        }
        internal TocElementViewModel Parent => _parent;
        public string DisplayName => Name(Value);
        private bool? _isSelected = false;
        /// <summary>
        /// A value set through this setter is stored, and then every ancestor re-raises IsSelected
        /// so bindings on the parents reread it.
        /// </summary>
        public virtual bool? IsSelected
        {
            get => _isSelected;
            set
            {
                SetProperty(ref _isSelected, value, nameof(IsSelected));
                if(Parent is null)
                {
                    return;
                }
                Parent.UpdateIsSelected();
            }
        }
        /// <summary>
        /// Stores the value and notifies only this element. Unlike the setter, it does not walk up
        /// to the parent.
        /// </summary>
        internal virtual void SetIsSelected(bool value)
        {
          SetProperty(ref _isSelected, value, nameof(IsSelected));
        }
        /// <summary>
        /// Raises a change of IsSelected for this element and each ancestor up to the root without
        /// changing any stored value.
        /// </summary>
        internal void UpdateIsSelected()
        {
            OnPropertyChanged(nameof(IsSelected));
            if (Parent is null)
            {
                return;
            }
            Parent.UpdateIsSelected();
        }
        /// <summary>
        /// Containers become group elements that receive the parent and both filters. Any other
        /// item becomes a plain element, and the filters are not used.
        /// </summary>
        internal static TocElementViewModel Create(ITocItem item, TocElementViewModel parent = null, Func<ITocItem, bool> initialFilter = null, Predicate<object> liveFilter = null)
        {
            return item switch
            {
                Container container => new TocGroupElementViewModel(container, parent, initialFilter, liveFilter),
                _ => new TocElementViewModel(item, parent)
            };
        }
    }
}
