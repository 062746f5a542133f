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
		private IEnumerable<IFeatureItem> _initialSelection;
		public AsyncProperties.AsyncProperty<ObservableCollection<TocElementViewModel>> Children { get; }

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
				return _selectItemCommand ?? (_selectItemCommand = new RelayCommand(x =>
				{
					if (!(x is TocElementViewModel c))
						return;
					if (c.LayerIsSelected != false)
						c.LayerIsSelected = false;
					else
						c.LayerIsSelected = true;
				}));
			}
		}

		private ICommand _selectAllCommand;
		public ICommand SelectAllCommand
		{
			get
			{
				return _selectAllCommand ?? (_selectAllCommand = new RelayCommand(param =>
				{
					if (!Children.HasValue)
						return;
					foreach (var tocElement in VisibleElements)
						tocElement.LayerIsSelected = true;
				}));
			}
		}

		private ICommand _unselectAllCommand;
		public ICommand UnselectAllCommand
		{
			get
			{
				return _unselectAllCommand ?? (_unselectAllCommand = new RelayCommand(param =>
				{
					if (!Children.HasValue)
						return;
					foreach (var tocElement in VisibleElements)
						tocElement.LayerIsSelected = false;
				}));
			}
		}

		private ICommand _invertSelectionCommand;
		public ICommand InvertSelectionCommand
		{
			get
			{
				return _invertSelectionCommand ?? (_invertSelectionCommand = new RelayCommand(param =>
				{
					if (!Children.HasValue)
						return;

					var ss = VisibleElements
						.SelectMany(x => GetVisibleItems(x));

					var selected = ss
						.Where(x => x.LayerIsSelected == true).ToList();

					var unselected = ss
						.Where(x => x.LayerIsSelected == false).ToList();

					selected.ForEach(x => x.LayerIsSelected = false);
					unselected.ForEach(x => x.LayerIsSelected = true);
				}));
			}
		}

		private IEnumerable<TocElementViewModel> VisibleElements
		{
			get
			{
				if (!Children.HasValue)
				{
					return Enumerable.Empty<TocElementViewModel>();
				}
				return CollectionViewSource.GetDefaultView(Children.Value).OfType<TocElementViewModel>();
			}
		}

		public IEnumerable<TocElementViewModel> SelectedElements
		{
			get
			{
				if (!Children.HasValue)
				{
					return Enumerable.Empty<TocElementViewModel>();
				}
				return Children.Value
					.SelectMany(x => GetAllItems(x))
					.Where(x => x.LayerIsSelected == true);
			}
		}

		private static IEnumerable<TocElementViewModel> GetAllItems(TocElementViewModel tocElement)
		{
			if (tocElement is TocGroupElementViewModel groupElement)
			{
				return groupElement.Children
					.SelectMany(x => GetAllItems(x));

			}
			else
			{
				return new[] { tocElement };
			}
		}
		private static IEnumerable<TocElementViewModel> GetVisibleItems(TocElementViewModel tocElement)
		{
			if (tocElement is TocGroupElementViewModel groupElement)
			{
				return groupElement.VisibleChildren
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
			CollectionViewSource.GetDefaultView(Children.Value).Refresh();
		}

		private async Task<ObservableCollection<TocElementViewModel>> LoadElementsAsync(IItemSource container, Func<IFeatureItem, bool> initialFilter)
		{
			var items = await container.GetChildrenAsync();

			if (initialFilter != null)
			{
				items = items.Where(initialFilter).ToArray();

			}
			var children = new ObservableCollection<TocElementViewModel>(
				items.Select(x => TocElementViewModel.Create(x, null, initialFilter, Filter.Filter)));

			if (_initialSelection != null && _initialSelection.Any())
			{
				var selection = children.SelectMany(x => GetAllItems(x)).ToArray();
				for (int i = 0; i < selection.Length; i++)
				{
					var sa = selection[i];
					sa.LayerIsSelected = _initialSelection.Contains(sa.Model);
				}
				_initialSelection = null;
			}

			CollectionViewSource.GetDefaultView(children).Filter = Filter.Filter;

			return children;
		}

		public void Dispose()
		{
			if (_isDisposed)
				return;

			Filter.FilterChanged -= OnFilterChanged;

			_isDisposed = true;
		}
		private bool _isDisposed;
	}
}
