/*
 * Decides which catalog items a WPF collection view shows, and keeps dependent count properties
 * current as the selection or filter changes. Each item passes through a name check, then an
 * optional content-type check, then an optional GIS-only check. The content-type checks match
 * substrings of the item's type ID. Filter changes re-run this through the default view of the
 * cached items, and closing the connections popup resets the connections list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using ArcGIS.Core.Data;
using ArcGIS.Core.Events;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Core.Portal;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Layouts;
using ArcGIS.Desktop.Layouts.Events;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using ItemWrapper = SoldeVik.TelroDor.Tools.SmartCatalog.ItemWrapper;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

public partial class CatalogPanelViewModel : BaseViewModel
{
    /// <summary>
    /// Every content type, cached once so the GIS-only check can test an item against the full set.
    /// </summary>
    private static readonly DatasetContentType[] AllContentTypes = Enum.GetValues<DatasetContentType>();
    private readonly CatalogItem _panel;
    private readonly ILongOperationHandler _longOperationHandler;
    private readonly ITotalCatalogViewModel _catalog;
    private readonly DataSourceItems _recentItems;
    private readonly string StatisticsName;
    public CatalogPanelFilterViewModel FilterVM { get; }
    private bool _isConnectionsPopupOpen;
    private ICommand _setCurrentItemCommand;
    private ICommand _refreshCommand;
    private ICommand _openTableCommand;
    private ICommand _copyPathCommand;
    private IAsyncCommand _deleteCommand;
    private ICommand _showInExplorerCommand;
    private IAsyncCommand _showPropertiesCommand;
    private readonly Stack<string> _previous;
    private readonly Stack<string> _next;
    private ViewStyle _viewStyle;
    private bool _showGisRelatedItemsOnly;
    private ObservableCollection<ItemViewModel> _cachedItems;
    private readonly CancellationHolder _loadingCancelTokenSource;

    public AsyncProperties.AsyncProperty<ICollectionView?> Connections { get; }

    public string? _currentPath;

    public ItemViewModel? _selectedItemVM;

    public ObservableCollection<ItemViewModel> _selectedItems;

    public event Action<string>? MessageReceived;

    public event EventHandler<ItemRenamedEventArgs>? ItemRenamed;

    public event EventHandler<ItemsChangedEventArgs>? ItemsChanged;

    private bool _isBusy;

    private bool _isActive;

    void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Any add or remove can change the count text, so it is re-announced before the changed
        // items are inspected.
        OnPropertyChanged(() => SelectedItemsCountStr);

        var newItems = e.NewItems?.OfType<ItemViewModel>();
        if (newItems is not null)
        {
            foreach (var newItem in newItems) { }
        }

        var oldItems = e.OldItems?.OfType<ItemViewModel>();
        if (oldItems is not null)
        {
            foreach (var oldItem in oldItems) { }
        }
    }

    public bool IsConnectionsPopupOpen
    {
        get => _isConnectionsPopupOpen;
        set
        {
            if (SetProperty(ref _isConnectionsPopupOpen, value))
            {
                // Reset only runs when the value actually flips to false, so repeated closes do
                // not reload the connections.
                if (!_isConnectionsPopupOpen)
                    Connections.Reset();
            }
        }
    }

    void OnFilterChanged(object sender, EventArgs e)
    {
        if (_catalog is not null && _cachedItems is not null)
        {
            try
            {
                // Refreshing the default view re-applies its filter to every cached item, and
                // ItemsCountStr is re-announced because the visible count can change; an exception
                // during refresh is swallowed and the count is not re-announced.
                CollectionViewSource.GetDefaultView(_cachedItems).Refresh();
                OnPropertyChanged(() => ItemsCountStr);
            }
            catch { }
        }
    }

    bool Filter(object obj)
    {
        if (this.FilterVM is not CatalogPanelFilterViewModel filter)
            return true;

        // Parent entries pass every filter, so they stay listed however narrow the filter is.
        if (obj is ParentItemViewModel)
            return true;

        // Any object that is neither a parent entry nor an ItemViewModel makes this cast throw.
        var itemVM = (ItemViewModel)obj;

        return Filter(itemVM, filter);
    }

    bool Filter(ItemViewModel item, CatalogPanelFilterViewModel filter)
    {
        // A null or whitespace-only name filter skips the name test entirely.
        var nameFilter = filter.NameFilter?.ToLower();

        if (string.IsNullOrWhiteSpace(nameFilter) is false &&
            FilterByName(item.Item.Name, nameFilter) is false)
            return false;

        // An empty content-type list means no type restriction, not "match nothing".
        if (filter.ContentTypes.Any())
        {
            if (FilterByContentType(item.Item, filter.ContentTypes) is false)
                return false;
        }

        // With this flag set, an item must match at least one known content type, even when no
        // types were chosen above.
        if (_showGisRelatedItemsOnly)
            return FilterByContentType(item.Item, AllContentTypes);

        return true;
    }

    static bool FilterByName(string itemName, string nameFilter)
    {
        return string.IsNullOrEmpty(nameFilter) ||
               itemName.Contains(nameFilter, StringComparison.InvariantCultureIgnoreCase);
    }

    static bool FilterByContentType(ItemWrapper item, IList<DatasetContentType> contentTypes)
    {
        // Items that are not ICatalogPaster are never hidden by type.
        if (item is not ICatalogPaster)
            return true;


        var typeID = item.TypeID;

        // Folders directly under an ICatalogPaster parent pass whatever types are chosen, so their
        // contents can still be reached.
        if (item.Parent is ICatalogPaster)
            if (typeID.StartsWithI("folder"))
                return true;

        return contentTypes.Any(x => FilterByContentType(typeID, x));
    }

    /// <summary>
    /// Matching is by substring, so Table accepts any type ID containing "table" anywhere; e.g. a
    /// type ID ending "featureclass_polygon" passes Polygon but fails Point. Enum values not listed
    /// here never match.
    /// </summary>
    static bool FilterByContentType(string typeID, DatasetContentType contentType) =>
        contentType switch
        {
            DatasetContentType.Point      => typeID.ContainsI("featureclass_point"),
            DatasetContentType.Multipoint => typeID.ContainsI("featureclass_multipoint"),
            DatasetContentType.Polyline   => typeID.ContainsI("featureclass_polyline"),
            DatasetContentType.Polygon    => typeID.ContainsI("featureclass_polygon"),
            DatasetContentType.Annotation => typeID.ContainsI("featureclass_annotation"),
            DatasetContentType.Multipatch => typeID.ContainsI("featureclass_multipatch"),
            DatasetContentType.Raster     => typeID.ContainsI("raster"),
            DatasetContentType.Table      => typeID.ContainsI("table"),
            _ => false
        };
}
