/*
 * Keeps a filtered, grouped list of portal web-map items for a dock pane and refills it either
 * from a portal search or from the saved favorites. Changes to TextFilter, UseCurrentExtent or
 * ItemsSource each call UpdatePortal, which clears the list and loads the first page through
 * InitializeItems and LoadMoreItems. LoadMoreItemsCommand appends further pages of 50 for the
 * non-favorite sources. Each load first checks the dock pane's availability, and an unavailable
 * pane empties the list. Children wraps the same collection in a view whose filter applies the
 * text to captions and tags when favorites are shown.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.ArcGISOnline
{
    public sealed class ArcGISOnlineViewModel : BaseViewModel, IAvailabilityChecker
    {
        private const int DetailedStateThreshold = 20;
        /// <summary>
        /// Key under which the start and end of current-extent searches are recorded in statistics.
        /// </summary>
        private const string ComponentName = "ArcGISOnline";
        /// <summary>
        /// Backing list shared by Children's view and by the loaders; being readonly keeps the
        /// default view obtained in Children bound to this same instance.
        /// </summary>
        private readonly ObservableCollection<BaseArcGISOnlineItemViewModel> _items;
        private ItemsSource _itemsSource = ItemsSource.All;

        private MenuItemStyle _desiredItemStyle;
        private bool _isAvailable;
        private bool _checking;

        public ArcGISOnlineViewModel()
        {
            _items = [];
            // Availability is checked at construction, so IsAvailable reflects the dock pane
            // before any load.
            CheckAvailability();
        }

        public bool IsAvailable
        {
            get => _isAvailable;
            set => SetProperty(ref _isAvailable, value);
        }

        /// <summary>
        /// Reads availability from the dock pane singleton, publishes it through IsAvailable and
        /// clears the items when it is false. While _checking is set, the call returns the last
        /// known value at once instead of querying again. The finally block resets the flag even if
        /// reading the singleton throws.
        /// </summary>
        public bool CheckAvailability()
        {
            while (_checking)
            {
                return IsAvailable;
            }

            _checking = true;

            try
            {
                var available = XtSingleton<ArcGISOnlineDockPane>.Instance.IsAvailable;

                IsAvailable = available;

                if (!IsAvailable)
                {
                    // An unavailable pane drops the earlier results, so the view shows nothing.
                    _items.Clear();
                }

                return IsAvailable;
            }
            finally
            {
                _checking = false;
            }
        }

        public MenuItemStyle DesiredItemStyle
        {
            get => _desiredItemStyle;
            set
            {
                // Equal values return early, so no change events fire and no availability check
                // runs.
                if (value == _desiredItemStyle) return;

                OnPropertyChanging();
                _desiredItemStyle = value;
                OnPropertyChanged();
                // The chosen style is mirrored into State, and then availability is refreshed.
                State = _desiredItemStyle;
                CheckAvailability();
            }
        }

        private ICollectionView _children;

        /// <summary>
        /// Builds the view on first read and caches it. It is the default view of _items, so later
        /// adds and clears show through it without rebuilding. Items are grouped by Caption, so
        /// entries with the same caption share a group.
        /// </summary>
        public ICollectionView Children
        {
            get
            {
                if (_items is null)
                    return null;

                if (_children is not null)
                    return _children;

                _children = CollectionViewSource.GetDefaultView(_items);
                _children.Filter = FilterItems;
                _children.GroupDescriptions.Add(
                    new PropertyGroupDescription(nameof(BaseArcGISOnlineItemViewModel.Caption)));

                return _children;
            }
        }

        /// <summary>
        /// The text is applied only when favorites are shown; for All and Organization every item
        /// passes. Example with filter "road": an item captioned "Roads 2020" passes by its
        /// caption, while an item captioned "Parcels" passes only if one of its tags contains
        /// "road" in any case, and null tags reject it.
        /// </summary>
        private bool FilterItems(object obj)
        {
            if (ItemsSource != ItemsSource.Favorites) return true;

            if (obj is not BaseArcGISOnlineItemViewModel vm) return false;

            if (string.IsNullOrEmpty(_textFilter)) return true;

            if (InternalSearch(vm.Caption, _textFilter)) return true;
            if (vm.Tags is null) return false;
            return vm.Tags.Any(tag => InternalSearch(tag, _textFilter));
        }

        /// <summary>
        /// Case-insensitive substring test. An empty property never matches, while an empty filter
        /// matches any non-empty property.
        /// </summary>
        private bool InternalSearch(string property, string filter)
        {
            if (string.IsNullOrEmpty(property)) return false;
            if (string.IsNullOrEmpty(filter)) return true;
            return property.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Clears the list, yields, then loads the first page. When the current extent is used, a
        /// start is recorded under a statistic for the chosen source; for Organization this happens
        /// only when an organization id comes back. An end is then recorded for every source.
        /// </summary>
        public async Task InitializeItems(string filter)
        {
            _items.Clear();

            await Task.Yield();
            await LoadMoreItems(filter);

            // Raised even when the load added nothing, so bindings refresh after the clear.
            OnPropertyChanged(nameof(Children));

            if (!_useCurrentExtent) return;

            switch (ItemsSource)
            {
                case ItemsSource.All:
                    SingletonHolder2255.RecordStart(ComponentName,
                        StatisticsPropertyType.AllCurrentExtent);
                    break;
                case ItemsSource.Organization:
                    var orgId = await PortalAsyncHelper.GetPortalInfoAsync();
                    if (!string.IsNullOrEmpty(orgId))
                    {
                        SingletonHolder2255.RecordStart(ComponentName,
                            StatisticsPropertyType.MyOrganizationCurrentExtent);
                    }

                    break;
                case ItemsSource.Favorites:
                    SingletonHolder2255.RecordStart(ComponentName,
                        StatisticsPropertyType.FavoritesCurrentExtent);
                    break;
            }

            SingletonHolder2265.RecordEnd(ComponentName, false);
        }

        private bool _isLoading;

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        /// <summary>
        /// Page size for portal searches; with 50 items already shown, the next search starts at
        /// index 51.
        /// </summary>
        private const int LoadSize = 50;
        /// <summary>
        /// Each load calls CancelPending on this holder before it starts, and GetItems returns null
        /// once its token reports cancellation, so results of a superseded search are not added.
        /// </summary>
        private readonly CancellationHolder _loadingCancelTokenSource = new();

        /// <summary>
        /// Appends one page of results to the list, or returns without loading when the pane is
        /// unavailable. Exceptions from the search are logged rather than thrown. The finally block
        /// clears IsLoading and rechecks availability, which empties the list if the pane has
        /// become unavailable in the meantime.
        /// </summary>
        private async Task LoadMoreItems(string filter)
        {
            _loadingCancelTokenSource.CancelPending();

            if (!CheckAvailability())
                return;

            IsLoading = true;

            try
            {
                var items = await GetItems(filter, _loadingCancelTokenSource.Token);

                // Null comes from an unknown source, a missing organization id or cancellation; in
                // each case nothing is added.
                if (items is null) return;

                foreach (var item in items)
                    _items.Add(item);

                OnPropertyChanged(nameof(Children));
            }
            catch (Exception ex)
            {
                SingletonHolder0275.LogException(ex);
            }
            finally
            {
                IsLoading = false;
                CheckAvailability();
            }
        }

        /// <summary>
        /// Picks the data source by ItemsSource and maps each result to a WebMapItemViewModel tied
        /// to this view model. The start index is _items.Count + 1, so paging continues after the
        /// items already shown. With UseCurrentExtent set, the active view extent limits the
        /// search; otherwise the extent stays null.
        /// </summary>
        private async Task<WebMapItemViewModel[]> GetItems(string filter,
            CancellationToken cancellationToken = default)
        {
            IEnvelope extent = null;
            if (_useCurrentExtent)
            {
                extent = PortalAsyncHelper.GetActiveViewExtent();
            }

            // Read once, so the whole switch works on a single value.
            var itemsSource = ItemsSource;
            PortalItemInfo[] result;
            switch (itemsSource)
            {
                case ItemsSource.All:
                    result = await PortalAsyncHelper.SearchPortalItemsAsync(filter, string.Empty, extent, string.Empty,
                        string.Empty, _items.Count + 1, LoadSize);
                    break;
                case ItemsSource.Organization:
                    var orgId = await PortalAsyncHelper.GetPortalInfoAsync();
                    if (!string.IsNullOrEmpty(orgId))
                    {
                        // Only hosted items from the page are kept, so a page may hold fewer than
                        // 50 entries.
                        result = (await PortalAsyncHelper.SearchPortalItemsAsync(filter, string.Empty, extent, string.Empty, string.Empty,
                            _items.Count + 1,
                            LoadSize)).Where(item => item.IsHosted).ToArray();

                    }
                    else
                    {
                        result = null;
                    }

                    break;
                case ItemsSource.Favorites:
                    var favoriteItemsData = new FavoriteContainer().Items;
                    // Favorites are loaded in full on every call, so the list is cleared here
                    // rather than paged.
                    _items.Clear();
                    var items = FavoriteContainer
                        .GetFavorites(favoriteItemsData, extent)
                        .Select(favoriteItem => new PortalItemInfo(favoriteItem.Guid)
                        {
                            ItemType = favoriteItem.PortalItemType,
                            Caption = favoriteItem.Caption,
                            Summary = favoriteItem.Summary,
                            Description = favoriteItem.Description,
                            ThumbnailPath = favoriteItem.ThumbnailPath,
                            Tags = favoriteItem.Tags,
                            XMin = favoriteItem.XMin,
                            XMax = favoriteItem.XMax,
                            YMin = favoriteItem.YMin,
                            YMax = favoriteItem.YMax,
                        })
                        .ToArray();
                    result = items;
                    break;
                default:
                    result = null;
                    break;
            }

            // A cancelled request discards its results even when they have already arrived.
            if ((result is null) || (cancellationToken.IsCancellationRequested))
                return null;

            return result.Select(model => new WebMapItemViewModel(this)
                {
                    WebMapId = model.ItemId,
                    Type = model.ItemType,
                    Caption = model.Caption,
                    Summary = model.Summary,
                    Description = model.Description,
                    ThumbnailPathBase = model.ThumbnailPath,
                    Tags = model.Tags,
                    XMin = model.XMin,
                    XMax = model.XMax,
                    YMin = model.YMin,
                    YMax = model.YMax,
                })
                .ToArray();
        }

        private ICommand _loadMoreItemsCommand;

        /// <summary>
        /// Created once, on first access. Favorites return at once because GetItems already loads
        /// all of them.
        /// </summary>
        public ICommand LoadMoreItemsCommand =>
            _loadMoreItemsCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
            {
                if (ItemsSource == ItemsSource.Favorites)
                    return;

                await LoadMoreItems(TextFilter);
            }, null, false);

        /// <summary>
        /// Acts on the cached view, so Children must have been read before this is called.
        /// </summary>
        public void DisableGrouping()
        {
            _children.GroupDescriptions.Clear();
        }

        /// <summary>
        /// Adds one Caption grouping per call; two calls without DisableGrouping in between add the
        /// same grouping twice.
        /// </summary>
        public void EnableGrouping()
        {
            _children.GroupDescriptions.Add(new PropertyGroupDescription(nameof(BaseArcGISOnlineItemViewModel.Caption)));
        }

        private string _textFilter;

        public string TextFilter
        {
            get => _textFilter;
            set
            {
                // Values that differ only in case count as equal, so changing "Road" to "road"
                // keeps the old text and triggers no reload.
                if (string.Equals(_textFilter, value, StringComparison.CurrentCultureIgnoreCase)) return;

                SetProperty(ref _textFilter, value);

                // The reload is not awaited, so the setter returns while the search runs.
                _ = UpdatePortal();
            }
        }

        private bool _useCurrentExtent;

        public bool UseCurrentExtent
        {
            get => _useCurrentExtent;
            set
            {
                SetProperty(ref _useCurrentExtent, value);
                // Any assignment reloads, even when the value is unchanged.
                UpdatePortal();
            }
        }

        private bool _isPopupOpen;

        public bool IsPopupOpen
        {
            get => _isPopupOpen;
            set => SetProperty(ref _isPopupOpen, value);
        }

        private MenuItemStyle _state;

        public MenuItemStyle State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }

        /// <summary>
        /// Switching the source resets the text. A non-empty text is cleared through TextFilter,
        /// whose setter reloads, so the else branch reloads only when there was no text to clear.
        /// Example: moving from All with "road" to Favorites sets the text to empty and triggers
        /// one UpdatePortal.
        /// </summary>
        public ItemsSource ItemsSource
        {
            get => _itemsSource;
            set
            {
                SetProperty(ref _itemsSource, value);

                if (!string.IsNullOrEmpty(TextFilter))
                {
                    TextFilter = string.Empty;
                }
                else
                {
                    _ = UpdatePortal();
                }
            }
        }


        /// <summary>
        /// Reloads from scratch with the current text filter.
        /// </summary>
        public Task UpdatePortal()
        {
            return InitializeItems(TextFilter);
        }
    }
}
