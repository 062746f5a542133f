/*
 * Builds a filterable, selectable tree of table-of-contents view models for map features. Children
 * loads lazily through an async property: items come from the container, an optional initial
 * filter narrows them, and each item is wrapped by TocElementViewModel.Create. Any selection
 * stored through UpdateSelection is applied during that load. Changes to the filter refresh the
 * default collection view. The select, unselect and invert commands act only on the visible
 * elements, while SelectedElements searches the whole tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels.MapContent
{
	public sealed class MapContentViewModel : BaseViewModel, IDisposable
	{
		/// <summary>
		/// Holds a pending selection that LoadElementsAsync applies once and then clears; null or
		/// empty leaves each element's selection as it was created.
		/// </summary>
		private IEnumerable<IFeatureItem> _initialSelection;
		public AsyncProperties.AsyncProperty<ObservableCollection<TocElementViewModel>> Children { get; }

		public MapContentViewModel(IItemSource container, Func<IFeatureItem, bool> initialFilter)
		{
			Filter = new MapContentFilter();
			Filter.FilterChanged += OnFilterChanged;
			Children = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty(() => LoadElementsAsync(container, initialFilter));
		}

		public void UpdateSelection(IEnumerable<IFeatureItem> initialSelection)
		{
			_initialSelection = initialSelection;
			Children.Refresh();
		}

		public ICommand _selectItemCommand;
		public ICommand SelectItemCommand
		{
			get
			{
				return _selectItemCommand ?? (_selectItemCommand = new RelayCommand2(x =>
				{
					if (!(x is TocElementViewModel c))
						return;
					// Any value other than exactly false is cleared, so only an element that is
					// false becomes selected.
					if (c.IsSelected != false)
						c.IsSelected = false;
					else
						c.IsSelected = true;
				}));
			}
		}

		private ICommand _selectAllCommand;
		public ICommand SelectAllCommand
		{
			get
			{
				return _selectAllCommand ?? (_selectAllCommand = new RelayCommand2(param =>
				{
					if (!Children.IsValueProvided)
						return;
					foreach (var tocElement in VisibleElements)
						tocElement.IsSelected = true;
				}));
			}
		}

		private ICommand _unselectAllCommand;
		public ICommand UnselectAllCommand
		{
			get
			{
				return _unselectAllCommand ?? (_unselectAllCommand = new RelayCommand2(param =>
				{
					if (!Children.IsValueProvided)
						return;
					foreach (var tocElement in VisibleElements)
						tocElement.IsSelected = false;
				}));
			}
		}

		private ICommand _invertSelectionCommand;
		public ICommand InvertSelectionCommand
		{
			get
			{
				return _invertSelectionCommand ?? (_invertSelectionCommand = new RelayCommand2(param =>
				{
					if (!Children.IsValueProvided)
						return;

					// Reaches leaves through each visible group's Children. Both lists are
					// materialized before any change, because flipping IsSelected would otherwise
					// shift items between the lazy queries. Leaves that are neither true nor false
					// are left alone.
					var ss = VisibleElements
						.SelectMany(x => GetVisibleItems(x));

					var selected = ss
						.Where(x => x.IsSelected == true).ToList();

					var unselected = ss
						.Where(x => x.IsSelected == false).ToList();

					selected.ForEach(x => x.IsSelected = false);
					unselected.ForEach(x => x.IsSelected = true);
				}));
			}
		}

		private IEnumerable<TocElementViewModel> VisibleElements
		{
			get
			{
				if (!Children.IsValueProvided)
				{
					return Enumerable.Empty<TocElementViewModel>();
				}
				// This is the default view, which carries the filter set in LoadElementsAsync, so
				// top-level elements that fail the filter are excluded.
				return CollectionViewSource.GetDefaultView(Children.Value).OfType<TocElementViewModel>();
			}
		}

		public IEnumerable<TocElementViewModel> SelectedElements
		{
			get
			{
				if (!Children.IsValueProvided)
				{
					return Enumerable.Empty<TocElementViewModel>();
				}
				// Reads the raw collection through GetAllItems, so selected leaves hidden by the
				// filter still count.
				return Children.Value
					.SelectMany(x => GetAllItems(x))
					.Where(x => x.IsSelected == true);
			}
		}

		/// <summary>
		/// Recursively flattens a group to its leaves through ChildrenSource; a non-group returns
		/// itself. For example, a group holding two leaves and a subgroup with one leaf yields
		/// three leaves.
		/// </summary>
		private static IEnumerable<TocElementViewModel> GetAllItems(TocElementViewModel tocElement)
		{
			if (tocElement is TocGroupElementViewModel groupElement)
			{
				return groupElement.ChildrenSource
					.SelectMany(x => GetAllItems(x));

			}
			else
			{
				return new[] { tocElement };
			}
		}
		/// <summary>
		/// Same flattening, but it walks each group's Children, keeping only TocElementViewModel
		/// entries.
		/// </summary>
		private static IEnumerable<TocElementViewModel> GetVisibleItems(TocElementViewModel tocElement)
		{
			if (tocElement is TocGroupElementViewModel groupElement)
			{
				return groupElement.Children
					.OfType<TocElementViewModel>()
					.SelectMany(x => GetVisibleItems(x));

			}
			else
			{
				return new[] { tocElement };
			}
		}

		public MapContentFilter Filter { get; }
		private void OnFilterChanged(object sender, EventArgs e)
		{
			Refresh();
		}
		private void Refresh()
		{
			if (!Children.IsValueProvided)
				return;
			CollectionViewSource.GetDefaultView(Children.Value).Refresh();
		}

		private async Task<ObservableCollection<TocElementViewModel>> LoadElementsAsync(IItemSource container, Func<IFeatureItem, bool> initialFilter)
		{
			var items = await container.GetItemsAsync();

			if (initialFilter != null)
			{
				// ToArray snapshots the filtered items so they are enumerated only once.
				items = items.Where(initialFilter).ToArray();

			}
			var children = new ObservableCollection<TocElementViewModel>(
				items.Select(x => TocElementViewModel.Create(x, null, initialFilter, Filter.Filter)));

			if (_initialSelection != null && _initialSelection.Any())
			{
				// Every leaf is assigned, so leaves whose Model is absent from the selection are
				// explicitly deselected.
				var selection = children.SelectMany(x => GetAllItems(x)).ToArray();
				for (int i = 0; i < selection.Length; i++)
				{
					var sa = selection[i];
					sa.IsSelected = _initialSelection.Contains(sa.Model);
				}
				_initialSelection = null;
			}

			// Setting this predicate makes VisibleElements and Refresh apply Filter.Filter to the
			// top-level collection.
			CollectionViewSource.GetDefaultView(children).Filter = Filter.Filter;

			return children;
		}

		public void Dispose()
		{
			if (_isDisposed)
				return;

			// Detaching removes the filter's reference to this instance; a repeated Dispose
			// returns early.
			Filter.FilterChanged -= OnFilterChanged;

			_isDisposed = true;
		}
		private bool _isDisposed;
	}
}
