using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

// The members of a catalog panel that the total catalog, its view, its drag-and-drop handler and the panel's other parts call
// and no part holds, written from their callers: the panel browses the location its CatalogItem holds (a folder's files and
// folders, a project folder's items); opening a container item goes into it (the history keeps where it came from).
public partial class CatalogPanelViewModel
{
    private IList<ItemViewModel> _items = new List<ItemViewModel>();

    public CatalogPanelViewModel(CatalogItem panel, ILongOperationHandler longOperationHandler, ITotalCatalogViewModel catalog, DataSourceItems recentItems)
    {
        _panel = panel;
        _longOperationHandler = longOperationHandler;
        _catalog = catalog;
        _recentItems = recentItems;
        _previous = new Stack<string>();
        _next = new Stack<string>();
        _selectedItems = new ObservableCollection<ItemViewModel>();
        _selectedItems.CollectionChanged += OnSelectedItemsCollectionChanged;
        _loadingCancelTokenSource = new CancellationHolder();
        FilterVM = new CatalogPanelFilterViewModel();
        FilterVM.FilterChanged += OnFilterChanged;
        Connections = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<ICollectionView?>(LoadConnectionsAsync, null);
    }

    // The location the panel shows.
    public ItemWrapper? Catalog => _panel.Wrapper;

    public ItemWrapper? CurrentFolder => Catalog;

    // The location's path; a path typed in opens the folder it names.
    public string? Path
    {
        get => Catalog?.Path;
        set
        {
            var item = ItemWrapper.Create(value?.Trim('"'));
            if (item is not null && item.IsContainer)
                _ = OpenItemAsync(item, null, true);
        }
    }

    public IList<ItemViewModel> Items => _items;

    public ItemViewModel? SelectedItem
    {
        get => _selectedItemVM;
        set => SetProperty(ref _selectedItemVM, value);
    }

    public IList<ItemViewModel> SelectedItems => _selectedItems;

    public bool IsActive
    {
        get => _isActive;
        set => SetProperty(ref _isActive, value);
    }

    public bool IsBusy
    {
        get => _isBusy;
        set => SetProperty(ref _isBusy, value);
    }

    // The active panel's grid is the one with the keyboard focus.
    public bool IsDataGridFocused => IsActive;

    public string ItemsCountStr => string.Format(Resources.ItemsCountFormat, _items.Count(x => x is not ParentItemViewModel));

    public string SelectedItemsCountStr => string.Format(Resources.SelectedItemsCountFormat, _selectedItems.Count(x => x is not ParentItemViewModel));

    // Opens a container item; coming back up, the folder it came from (currentFolder) is selected again.
    public async Task OpenItemAsync(ItemWrapper item, ItemWrapper? currentFolder, bool updateHistory)
    {
        if (updateHistory && Catalog?.Path is { } location)
        {
            _previous.Push(location);
            _next.Clear();
        }
        await ChangeCatalogAsync(item, currentFolder);
    }

    private async Task ChangeCatalogAsync(ItemWrapper item, ItemWrapper? itemToSelect = null)
    {
        _panel.Wrapper = item;
        OnPropertyChanged(nameof(Path));
        await LoadAsyncMRU(itemToSelect);
    }

    private void DisplayItems(IList<ItemViewModel> items)
    {
        _items = items;
        OnPropertyChanged(nameof(Items));
    }

    private static void AbortLoadAsync(CancellationHolder holder) => holder.CancelPending();

    private void OnItemRenamed(object? sender, ItemRenamedEventArgs e) => ItemRenamed?.Invoke(this, e);

    // The connections list: the project's folder connections and geodatabases and this machine's drives, grouped by kind.
    private Task<ICollectionView?> LoadConnectionsAsync() => QueuedTask.Run<ICollectionView?>(() =>
    {
        var connections = new List<ConnectionItemViewModel>();
        if (Project.Current is { } project)
        {
            connections.AddRange(project.GetItems<FolderConnectionProjectItem>().Select(x => new ConnectionItemViewModel(ItemWrapper.Create(x), ConnectionType.Folder)));
            connections.AddRange(project.GetItems<GDBProjectItem>().Select(x => new ConnectionItemViewModel(ItemWrapper.Create(x), ConnectionType.Database)));
        }
        connections.AddRange(DriveInfo.GetDrives().Where(x => x.IsReady).Select(x => new DriveItemViewModel(x)));
        var view = CollectionViewSource.GetDefaultView(connections);
        view.GroupDescriptions.Add(new PropertyGroupDescription(nameof(ConnectionItemViewModel.ConnectionType)));
        return view;
    });
}
