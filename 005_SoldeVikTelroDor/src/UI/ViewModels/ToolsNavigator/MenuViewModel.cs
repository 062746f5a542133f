/*
 * Builds menu item view models from the tools model and shows them through a filtered,
 * category-grouped collection view, plus a short recent-items list. The TextFilter, ShowAllTools
 * and State setters each rebuild grouping and refresh that view, and TextFilter also picks State
 * from how many items match. Initialize runs from the constructor, fills the items and subscribes
 * to the execution logger so that recent items reload after each logged run. The view is created
 * lazily on the first read of Children, so the grouping helpers do nothing before then.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ToolsNavigator;
using SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator.Tools;
using SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator.Items;
using SoldeVik.TelroDor.Utilities;

#endregion

namespace SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator;

public sealed class MenuViewModel : BaseViewModel, IDisposable
{
	private bool _showAllTools = true;
	private bool _disposed;
	private readonly SoldeVikToolsModel _toolsModel = new();

	public MenuViewModel()
	{
		Initialize();
	}

	/// <summary>
	/// When between 1 and 5 items pass the filter, the list switches to the ungrouped Details
	/// style.
	/// </summary>
	private const int DetailedStateThreshold = 5;

	#region Items

	private ObservableCollection<ItemViewModel> _items;

	#endregion

	#region HostStyle

	private ViewStyle _desiredViewStyle;

	public ViewStyle DesiredViewStyle
	{
		get => _desiredViewStyle;
		set
		{
			if (value == _desiredViewStyle)
			{
				return;
			}

			OnPropertyChanging();

			_desiredViewStyle = value;
			OnPropertyChanged();

			// While Details is in effect, the new style is only stored; TextFilter applies it once
			// the filter no longer narrows to Details.
			if (State != ViewStyle.Details)
			{
				State = _desiredViewStyle;
			}
		}
	}

	#endregion

	#region Children

	private ICollectionView _children;

	public ICollectionView Children
	{
		get
		{
			if (_items == null)
			{
				return null;
			}

			if (_children == null)
			{
				// Created once on the first read; later filter and grouping changes act on this
				// same view.
				_children = new CollectionViewSource { Source = _items }.View;
				_children.Filter = FilterItems;
				_children.GroupDescriptions.Add(new PropertyGroupDescription(nameof(ItemViewModel.Category)));
			}

			return _children;
		}
	}

	private bool FilterItems(object obj)
	{
		if (obj is not ItemViewModel item)
		{
			return false;
		}

		if (!ShowAllTools && !item.IsEnabled)
		{
			return false;
		}

		if (string.IsNullOrWhiteSpace(_textFilter))
		{
			return true;
		}

		if (InternalSearch(item.Caption, _textFilter) ||
		    InternalSearch(item.Description, _textFilter))
		{
			return true;
		}

		// An item with null Tags yields null here, and `is null or true` lets it through.
		return item.Tags?.Any(tag => InternalSearch(tag, _textFilter)) is null or true;
	}

	/// <summary>
	/// A blank property or a blank filter counts as a match, so an item with an empty caption
	/// passes any filter.
	/// </summary>
	private static bool InternalSearch(string property, string filter)
	{
		return string.IsNullOrWhiteSpace(property) ||
		       string.IsNullOrWhiteSpace(filter) ||
		       property.Contains(filter, StringComparison.OrdinalIgnoreCase);
	}

	#endregion

	#region Load

	public void Initialize()
	{
		IEnumerable<ICommandDescriptor> items = _toolsModel.GetTools();
		_items = new ObservableCollection<ItemViewModel>(items.Select(GetVM));

		foreach (ItemViewModel buttonMenuItemViewModel in _items)
		{
			// Clicking a tag puts it into TextFilter, which re-filters and may change State.
			buttonMenuItemViewModel.SearchByTagAction = x => TextFilter = x;
		}

		OnPropertyChanged(nameof(Children));
		OnPropertyChanged(nameof(ServiceItems));
		InitializeRecent();
	}

	private ItemViewModel GetVM(ICommandDescriptor item)
	{
		return item is IToolStatus toolStatus
			? new ToggleCommandMenuItemViewModel(toolStatus)
			: new CommandMenuItemViewModel(item);
	}

	public IEnumerable<ItemViewModel> ServiceItems { get; private set; }

	#endregion

	#region Recent

	public IEnumerable<ItemViewModel> RecentItems => _recentItems;
	private List<ItemViewModel> _recentItems;

	private void InitializeRecent()
	{
		LoadRecentItems();
		ExecutionResultLogger.Logged += OnRecentChanged;
	}

	private void OnRecentChanged(object sender, EventArgs args)
	{
		LoadRecentItems();
	}

	private void LoadRecentItems()
	{
		ToolsNavigatorTool module = XtSingleton<ToolsNavigatorTool>.Instance;

		const int maxItemsCount = 5;

		// For example, with RecentSize 3 this takes 3 items, and with RecentSize 8 it takes 5.
		_recentItems = GetRecentItems()
			.Take(Math.Min(maxItemsCount, module.RecentSize))
			.ToList();

		OnPropertyChanged(() => RecentItems);
	}

	#endregion

	private IEnumerable<ItemViewModel> GetRecentItems()
	{
		if (_items == null)
		{
			yield break;
		}

		// Distinct keeps the first position of each id, and ids with no matching item are skipped
		// below. ToDictionary throws if two items share an Id.
		string[] ids = _toolsModel.GetHistory().Select(x => x.ID).Distinct().ToArray();
		Dictionary<string, ItemViewModel> itemsById = _items.ToDictionary(x => x.Id, x => x);
		foreach (string id in ids)
		{
			if (!itemsById.TryGetValue(id, out ItemViewModel item))
			{
				continue;
			}

			yield return item;
		}
	}

	public void DisableGrouping()
	{
		ICollectionView children = _children;
		if (children == null)
		{
			return;
		}

		children.GroupDescriptions.Clear();
	}

	public void EnableGrouping()
	{
		ICollectionView children = _children;
		if (children == null)
		{
			return;
		}

		children.GroupDescriptions.Add(new PropertyGroupDescription(nameof(ItemViewModel.Category)));
	}

	#region TextFilter

	private string _textFilter;

	public string TextFilter
	{
		get => _textFilter;
		set
		{
			// Changing only the letter case of the filter does nothing.
			if (string.Equals(_textFilter, value, StringComparison.CurrentCultureIgnoreCase))
			{
				return;
			}

			OnPropertyChanging();

			_textFilter = value;
			OnPropertyChanged();

			if (!string.IsNullOrWhiteSpace(_textFilter))
			{
				ShowAllTools = true;
			}

			// Matches are counted by calling FilterItems directly on the source, before Refresh.
			// For example, 3 matches select Details, while 0 or 6 matches restore grouping and
			// DesiredViewStyle.
			int count = _children?.SourceCollection.OfType<object>().Count(FilterItems) ?? 0;

			if (count is > 0 and <= DetailedStateThreshold)
			{
				DisableGrouping();
				State = ViewStyle.Details;
			}
			else
			{
				// Grouping is cleared before it is added again, so the category group is never
				// listed twice.
				DisableGrouping();
				EnableGrouping();
				State = DesiredViewStyle;
			}

			ICollectionView children = _children;
			if (children == null)
			{
				return;
			}

			children.Refresh();
		}
	}

	public bool ShowAllTools
	{
		get => _showAllTools;
		set
		{
			// There is no equality check, so setting the same value still raises events and
			// refreshes.
			OnPropertyChanging();

			_showAllTools = value;
			OnPropertyChanged();

			if (value)
			{
				DisableGrouping();
				EnableGrouping();
			}
			else
			{
				DisableGrouping();
			}

			ICollectionView children = _children;
			if (children == null)
			{
				return;
			}

			children.Refresh();
		}
	}

	#endregion

	#region IsPopupOpen

	private bool _isPopupOpen;

	public bool IsPopupOpen
	{
		get => _isPopupOpen;
		set
		{
			_isPopupOpen = value;
			OnPropertyChanged();
		}
	}

	#endregion

	#region State

	private ViewStyle _state;

	public ViewStyle State
	{
		get => _state;
		set
		{
			OnPropertyChanging();

			_state = value;
			OnPropertyChanged();

			// Details is always ungrouped, and other styles are grouped only while all tools are
			// shown.
			if (value == ViewStyle.Details)
			{
				DisableGrouping();
			}
			else if (ShowAllTools)
			{
				DisableGrouping();
				EnableGrouping();
			}
			else
			{
				DisableGrouping();
			}

			ICollectionView children = _children;
			if (children == null)
			{
				return;
			}

			children.Refresh();
		}
	}

	#endregion

	public void ClosePopup()
	{
		IsPopupOpen = false;
	}

	public void Refresh()
	{
		// This relies on Initialize having filled the items and on Children having been read,
		// which creates the view.
		foreach (ItemViewModel item in _items)
		{
			item.RefreshCanExecute();
		}

		_children.Refresh();
		OnPropertyChanged(() => RecentItems);
	}

	/// <summary>
	/// Disposes only the items that implement IDisposable, and a second call returns at once.
	/// </summary>
	void IDisposable.Dispose()
	{
		if (_disposed)
		{
			return;
		}

		if (_items != null)
		{
			foreach (IDisposable disposable in _items.OfType<IDisposable>())
			{
				disposable.Dispose();
			}
		}

		_disposed = true;

		GC.SuppressFinalize(this);
	}
}
