using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.Tools.SmartCatalog;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

/// <summary>
///   <para type="file">
///     View model for the smart catalog panel.
///   </para>
///   <para type="description">
///     Manages a collection of items from a specified catalog, with support for filtering, sorting and actions.
///   </para>
/// </summary>
public partial class CatalogPanelViewModel : BaseViewModel
{
  /// <summary>
  ///   <para type="description">
  ///     Build the item view models of the current catalog.
  ///   </para>
  /// </summary>
  /// <param name="cancellationToken">To cancel the load task.</param>
  /// <returns>The item view models, or <c>null</c> if there is no catalog or the task was cancelled.</returns>
  public async Task<ItemViewModel[]?> LoadAsync(CancellationToken cancellationToken = default)
  {
    // Get catalog
    ItemWrapper? catalog = Catalog;
    if (catalog is null)
    {
      return null;
    }
    var viewStyle = _viewStyle;
    var results = new List<ItemViewModel>();
    var parentItem = catalog.Parent;
    if (parentItem is not null)
    {
      var parent = new ParentItemViewModel(parentItem, viewStyle);
      results.Add(parent);
    }
    if (cancellationToken.IsCancellationRequested)
    {
      return null;
    }
    // Get items
    ItemWrapper[]? items = null;
    try
    {
      items = await catalog.GetItemsAsync();
    }
    catch (Exception ex)
    {
      Logger.Error(ex);
    }
    if (cancellationToken.IsCancellationRequested)
    {
      return null;
    }
    // Create view models; the catalog is told of an item's rename (".." is never renamed)
    if (items != null)
    {
      var itemViewModels = items.Select(i => new ItemViewModel(i, viewStyle)).ToArray();
      foreach (var itemViewModel in itemViewModels)
      {
        itemViewModel.Renamed += OnItemRenamed;
      }
      results.AddRange(itemViewModels);
    }
    if (cancellationToken.IsCancellationRequested)
    {
      DisplayItems(results);
      return null;
    }
    return results.ToArray();
  }

  /// <summary>
  ///   <para type="description">
  ///     Reload the cached items and select an item if specified.
  ///   </para>
  /// </summary>
  /// <param name="itemToSelect">An optional item to select after loading.</param>
  /// <returns>A <see cref="Task">task</see>.</returns>
  public async Task LoadAsyncMRU(ItemWrapper? itemToSelect = null)
  {
    AbortLoadAsync(_loadingCancelTokenSource);
    if (_cachedItems is null)
    {
      // 1st time
      _cachedItems = [];
      CollectionViewSource.GetDefaultView(_cachedItems).Filter = Filter;
    }
    DisplayItems(_cachedItems);
    Application.Current.Dispatcher.Invoke(() => _cachedItems.Clear());

    ItemViewModel[]? items = await LoadAsync(_loadingCancelTokenSource.Token);
    if (items is not null)
    {
      Application.Current.Dispatcher.Invoke(() =>
      {
        foreach (var item in items)
        {
          _cachedItems.Add(item);
        }
      });
      // Notify count change
      OnPropertyChanged(() => ItemsCountStr);
      SelectedItem = _cachedItems.FirstOrDefault(i => itemToSelect is not null && i.Item.Path == itemToSelect.Path);
    }
  }

  /// <summary>
  ///   <para type="description">
  ///     Go back to the previously visited catalog.
  ///   </para>
  /// </summary>
  /// <returns>A <see cref="Task">task</see>.</returns>
  public async Task GoParentAsync()
  {
    if (_catalog.IsAvailable && _previous.Count != 0)
    {
      var item = ItemWrapper.Create(_previous.Pop());
      if (item is not null)
      {
        var location = Catalog?.Path;
        _next.Push(location);
        await ChangeCatalogAsync(item);
      }
    }
  }

  /// <summary>
  ///   <para type="description">
  ///     Go forward to the next visited catalog.
  ///   </para>
  /// </summary>
  /// <returns>A <see cref="Task">task</see>.</returns>
  public async Task GoNextAsync()
  {
    if (_catalog.IsAvailable && _next.Count != 0)
    {
      var item = ItemWrapper.Create(_next.Pop());
      if (item is not null)
      {
        var location = Catalog?.Path;
        _previous.Push(location);
        await ChangeCatalogAsync(item);
      }
    }
  }

  /// <summary>
  ///   <para type="description">
  ///     Refresh items.
  ///   </para>
  /// </summary>
  /// <remarks>
  ///   <para type="element">
  ///     Reloads all the items from the directory.
  ///   </para>
  /// </remarks>
  /// <returns>A <see cref="Task">task</see>.</returns>
  public async Task RefreshAsync()
  {
    if (!_catalog.IsAvailable)
    {
      return;
    }
    try
    {
      if (Catalog is not null)
      {
        await Catalog.Refresh();
      }
      await LoadAsyncMRU(SelectedItem?.Item);
    }
    catch (Exception e)
    {
      Logger.Error(e);
    }
  }
}
