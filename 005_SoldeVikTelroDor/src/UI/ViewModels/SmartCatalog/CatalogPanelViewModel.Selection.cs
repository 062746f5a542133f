/*
 * Finds the project's folder connections and geodatabases on background threads, turns a typed
 * path into the current catalog item, and changes the panel's selection. LoadConnections runs both
 * lookups at the same time, waits for both, and then returns the default WPF view over
 * _catalog.ItemViews. Each selection method replaces the whole contents of _selectedItems. Each
 * one also brackets its work with a statistics increment and decrement under StatisticsName, and
 * shows any error to the user instead of rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Dialogs;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;
public partial class CatalogPanelViewModel : BaseViewModel
{
    private async Task<ICollectionView> LoadConnections()
    {
        return await Task.Run(async () =>
        {
            await Task.WhenAll(new[]
            {
                    GetFolderConnections(),
                    GetGeodatabases(),
                });
            return System.Windows.Data.CollectionViewSource.GetDefaultView(_catalog.ItemViews);
        });
    }

    /// <summary>
    /// Because of the null-conditional chain, this returns null rather than an empty array when no
    /// project is open.
    /// </summary>
    private async static Task<ItemWrapper[]> GetFolderConnections()
    {
        return await Task.Run(() => 
        {
            var values = 
                Project.Current
                ?.FolderConnections
                .Select(x => new ItemWrapper(x))
                .ToArray();
            return values;
        });
    }

    /// <summary>
    /// Each geodatabase datastore is wrapped first in a Dataset and then in an ItemWrapper.
    /// </summary>
    public async static Task<ItemWrapper[]> GetGeodatabases()
    {
        return await Task.Run(() 
            => Geodatabases.GetDatastores<Geodatabase>()
                .Select(x => new ItemWrapper(new Dataset(x)))
                .ToArray());
    }

    public ICommand SetCurrentItemCommand 
    {
        get
        {
            // The command is created on first access and then reused. It runs OnProClick on the
            // ItemViewModel passed as the command parameter.
            _setCurrentItemCommand ??= CommandBase.CreateAsyncCommand<ItemViewModel>(async p => await p.OnProClick(), null, null, false);
            return _setCurrentItemCommand;
        }
    }

    public string CurrentPath 
    {
        get => _currentPath;
        set
        {
            if (string.IsNullOrEmpty(value))
                return;

            //remove unwanted quotes
            value = value.Trim('\"');

            if (string.Compare(_currentPath, value, StringComparison.OrdinalIgnoreCase) == 0)
                return; //nothing to change...

            //determine item type
            var item = ItemWrapper.ResolvePath(value);
            // A path that cannot be resolved leaves _currentPath unchanged, so the property only
            // ever holds a path that resolved.
            if (item == null)
                return;

            //user typed a single catalog item
            if (item?.IsCatalogItem == true)
            {
                _currentPath = value;
                RaisePropertyChanged(nameof(CurrentPath));
                SetCurrentItems(item, null, true);
                return;
            }

            // When the path names something inside a catalog item, its parent becomes the current
            // item and the resolved item is passed as the second argument. If there is no parent,
            // nothing changes.
            var root = item?.ParentCatalogItem;
            if (root == null)
                return;

            _currentPath = value;
            RaisePropertyChanged(nameof(CurrentPath));
            SetCurrentItems(root, item, true);
        }
    }

    public ItemViewModel SelectedItemVM
    {
        get => _selectedItemVM;
        set
        {
            // ButtonText depends on the selected item, so it is raised only when the value
            // actually changed.
            if (SetProperty(ref _selectedItemVM, value))
            {
                RaisePropertyChanged(nameof(this.ButtonText));
            }
        }
    }

    public ICommand RefreshCommand
    {
        get
        {
            _refreshCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () => await DoRefresh(), null, false);
            return _refreshCommand;
        }
    }

    private async Task DoRefresh()
    {
        await this.RefreshConnections();
        // OnProClick runs only after the connections have finished refreshing.
        this.OnProClick();
    }

    public IList<ItemViewModel> SelectedItems => _selectedItems;
    public void SelectAll()
    {
        if (_catalog == null)
            return;
        try
        {
            StatisticsHelper.IncrementProperty(StatisticsName, StatisticsPropertyType.SelectAll);
            var values = ItemViews
                .Where(x => x is not ParentItemViewModel)
                .ToArray();
            _selectedItems.Clear();
            _selectedItems.AddRange(values);
        }
        catch (Exception ex)
        {
            Module.ShowError("Failed to select all items: ", ex);
        }
        finally
        {
            // Running this in finally keeps the decrement paired with the increment even when the
            // operation throws.
            StatisticsHelper.DecrementProperty(StatisticsName);
        }
    }

    public void ClearSelection()
    {
        if (_catalog == null)
            return;
        try
        {
            StatisticsHelper.IncrementProperty(StatisticsName, StatisticsPropertyType.DeselectAll);
            _selectedItems.Clear();
        }
        catch (Exception ex)
        {
            Module.ShowError("Failed to clear selection: ", ex);
        }
        finally
        {
            StatisticsHelper.DecrementProperty(StatisticsName);
        }
    }

    public void InvertSelection()
    {
        if (_catalog == null)
            return;
        try
        {
            StatisticsHelper.IncrementProperty(StatisticsName, StatisticsPropertyType.InvertSelection);
            // The selection is snapshotted first so the filter does not read the list while it is
            // being cleared. For example, with ItemViews A, B, C and B selected, the result is A
            // and C. Parent entries are not filtered here.
            var selectedItems = _selectedItems
                   .ToArray();
            var values = ItemViews.Where(x => !selectedItems.Contains(x)).ToArray();
            _selectedItems.Clear();
            _selectedItems.AddRange(values);
        }
        catch (Exception ex)
        {
            Module.ShowError("Failed to invert selection: ", ex);
        }
        finally
        {
            StatisticsHelper.DecrementProperty(StatisticsName);
        }
    }

    public void SelectPoints()
    {
        if (_catalog == null)
            return;
        try
        {
            StatisticsHelper.IncrementProperty(StatisticsName, StatisticsPropertyType.SelectPoints);
            var values = ItemViews
                .Where(x => x.Item.Path.EndsWith(".pts"))
                .ToArray();

            _selectedItems.Clear();
            _selectedItems.AddRange(values);
        }
        catch (Exception ex)
        {
            Module.ShowError("Failed to select points: ", ex);
        }
        finally
        {
            StatisticsHelper.DecrementProperty(StatisticsName);
        }
    }
}
