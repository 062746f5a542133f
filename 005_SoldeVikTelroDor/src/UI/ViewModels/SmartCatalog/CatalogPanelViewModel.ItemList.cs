/*
 * Manages the catalog panel's item list. It loads a location's contents into a cached observable
 * collection of item view models, keeps back and forward history, reports selection counts, and
 * opens properties or Explorer for the selection. Refresh calls LoadItems, and LoadItems calls
 * GetItems to build the list. For a rooted project path that list holds one project item;
 * otherwise it holds a parent entry followed by connections and the location's children, gathered
 * on QueuedTask. The view style setter, the filter, the counts and navigation all share
 * _cachedItems, which is null while no location is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    public partial class CatalogPanelViewModel : BaseViewModel
    {
        private static readonly EnumToNameConverter _enumToNameConverter = new EnumToNameConverter();

        internal void ShowInExplorer()
        {
            // Explorer support is a catalog-wide switch, so the method returns at once when it is
            // off and no statistics are recorded.
            if (!this._catalog.CanShowInExplorer)
                return;
            try
            {
                ItemViewModel selectedItem = this.SelectedItem;
                if (selectedItem == null)
                    return;
                ItemWrapper model = selectedItem.Model;
                string path1 = model.Path;
                // Items with no file system path fall back to their catalog path, so something can
                // still be handed to Explorer.
                if (string.IsNullOrEmpty(path1))
                    path1 = model.CatalogPath;
                this.StatisticsName.RecordStart(StatisticsPropertyType.ShowInExplorer);
                // The Uri constructor throws on a relative or malformed path. The catch logs that,
                // and the finally closes the statistics record either way.
                Uri uri = new Uri(path1);
                uri.OpenInExplorer();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(MethodBase.GetCurrentMethod(), ex);
            }
            finally
            {
                this.StatisticsName.RecordEnd(false);
            }
        }

        public bool HasProperties
        {
            get
            {
                ItemViewModel selectedItem = this.SelectedItem;
                if (selectedItem == null)
                    return false;
                ItemWrapper wrapper = selectedItem.Wrapper;
                // Yields true only when a wrapper exists and reports CanShowProperties as true; a
                // missing wrapper gives null, which is treated as false.
                bool? canShowProperties = wrapper != null ? wrapper.CanShowProperties : (bool?) null;
                return canShowProperties == true;
            }
        }

        public IAsyncCommand ShowPropertiesCommand
        {
            get
            {
                // The command is built on first access and cached in _showPropertiesCommand, so
                // every binding shares one instance.
                return this._showPropertiesCommand ?? (this._showPropertiesCommand = AsyncCommandFactory.CreateAsyncCommand(new Func<Task>(async () =>
                {
                    await this.ShowProperties();
                }), (Action<object>) null, false));
            }
        }

        internal async Task ShowProperties()
        {
            // The selection is copied to an array, so the awaits below work on a fixed snapshot
            // while the live selection may change.
            ItemViewModel[] selectedItems = this.SelectedItems.ToArray();
            // One folder anywhere in the selection blocks the whole request. Only the message is
            // shown, even for the non-folder items.
            if (((IEnumerable<ItemViewModel>) selectedItems).Any<ItemViewModel>((Func<ItemViewModel, bool>) (item => item is ParentItemViewModel)))
            {
                this.ShowMessage("Cannot show properties for folders");
            }
            else
            {
                if (selectedItems.Length == 0)
                    return;
                bool isActive = false;
                // Only project and connection items produce a pane. Any other item view model is
                // passed over silently.
                foreach (ItemViewModel itemViewModel in selectedItems)
                {
                    if (itemViewModel is ProjectItemViewModel projectItemViewModel)
                    {
                        ProjectItemViewModel project = projectItemViewModel;
                        // Properties are fetched before the view model is built, so the bindings
                        // below read loaded values.
                        await project.FetchProperties();
                        PropertiesViewModel source = new PropertiesViewModel();
                        // The order of these four entries matters: the indexes 0 to 3 used below
                        // tie Name, Author, Comments and the dates entry to their project
                        // attributes.
                        ObservableCollection<PropertyViewModel> observableCollection = new ObservableCollection<PropertyViewModel>()
                        {
              (PropertyViewModel) new StringPropertyViewModel("Name"),
              (PropertyViewModel) new StringPropertyViewModel("Author"),
              (PropertyViewModel) new StringPropertyViewModel("Comments"),
              (PropertyViewModel) new DatesPropertyViewModel(false)
                        };
                        ProjectProperties properties = new ProjectProperties(project);
                        PropertyGroupViewModel propertyGroupViewModel1 = new PropertyGroupViewModel();
                        PropertyGroupViewModel propertyGroupViewModel2 = propertyGroupViewModel1;
                        propertyGroupViewModel2.Add<PropertyViewModel>((IEnumerable<PropertyViewModel>)new PropertyViewModel[4]
                        {
              observableCollection[0],
              observableCollection[1],
              observableCollection[2],
              observableCollection[3]
                        });
                        PropertyGroupViewModel group = propertyGroupViewModel1;
                        source.Groups.Add("General", group);
                        // Each binding sets the source attribute first and then adds the property,
                        // so the Add call sees which project attribute it maps.
                        properties.Name.SourceAttribute = PropertyNames.Name;
                        properties.Add(project, observableCollection[0]);
                        properties.Author.SourceAttribute = PropertyNames.Author;
                        properties.Add(project, observableCollection[1]);
                        properties.Comments.SourceAttribute = PropertyNames.Comment;
                        properties.Add(project, observableCollection[2]);
                        properties.Creation.SourceAttribute = PropertyNames.DateCreated;
                        // The dates entry is bound to both the creation and modification values,
                        // with the project's own date passed as well.
                        properties.Add(project, properties.Modification, project.Date, observableCollection[3]);
                        // A selected project that is the active one triggers a single refresh
                        // after the loop, since its edits can change the list.
                        if (project.Model.IsActive)
                            isActive = true;
                        FrameworkApplication.Panes.OpenOrActivate("XTools_PropertiesView", (object) source);
                    }
                    else if (itemViewModel is ConnectionItemViewModel connection)
                    {
                        await connection.FetchProperties();
                        FrameworkApplication.Panes.OpenOrActivate("XTools_PropertiesView", (object) connection.PropertyPage);
                    }
                }
                if (isActive)
                    this.Refresh();
            }
        }

        private void UpdateHistory(string currentPath, string newPath)
        {
            // The current path always goes onto the back stack. If the destination matches the top
            // of the forward stack (case-insensitive), that entry is consumed; any other
            // destination is a new branch, so the forward history is cleared.
            this._previous.Push(currentPath);
            if (this._next.Count > 0 && string.Equals(this._next.Peek(), newPath, StringComparison.OrdinalIgnoreCase))
                this._next.Pop();
            else
                this._next.Clear();
        }

        internal async Task Prev()
        {
            if (this._previous.Count <= 0)
                return;
            ItemViewModel selectedItem = this.SelectedItem;
            if (selectedItem == null)
                return;
            // The destination is popped off the back stack before UpdateHistory pushes the current
            // path onto it.
            string newPath = this._previous.Pop();
            ItemWrapper model = selectedItem.Model;
            string path = model.Path;
            this.UpdateHistory(path, newPath);
            this._catalog.LocationPathProperty = newPath;
            await this.Refresh();
            // Reselection prefers the cached item whose path equals the destination, compared
            // case-insensitively. It falls back to the catalog's first selected item, and selects
            // nothing if both are missing.
            ItemViewModel itemViewModel = (this._cachedItems != null ? this._cachedItems.FirstOrDefault<ItemViewModel>(((Func<ItemViewModel, bool>) (x => string.Equals(x.Model.Path, newPath, StringComparison.OrdinalIgnoreCase)))) : (ItemViewModel) null) ?? this._catalog.SelectedItems.FirstOrDefault<ItemViewModel>();
            if (itemViewModel == null)
                return;
            this._catalog.SelectedItems.Add(itemViewModel);
        }

        internal async Task Next()
        {
            if (this._next.Count <= 0)
                return;
            ItemViewModel selectedItem = this.SelectedItem;
            if (selectedItem == null)
                return;
            // Peek is used instead of Pop because UpdateHistory removes the matching forward
            // entry. For example, a top of "C:\A" and a destination of "c:\a" compare equal and
            // are popped there.
            string newPath = this._next.Peek();
            ItemWrapper model = selectedItem.Model;
            string path = model.Path;
            this.UpdateHistory(path, newPath);
            this._catalog.LocationPathProperty = newPath;
            await this.Refresh();
            ItemViewModel itemViewModel = (this._cachedItems != null ? this._cachedItems.FirstOrDefault<ItemViewModel>(((Func<ItemViewModel, bool>) (x => string.Equals(x.Model.Path, newPath, StringComparison.OrdinalIgnoreCase)))) : (ItemViewModel) null) ?? this._catalog.SelectedItems.FirstOrDefault<ItemViewModel>();
            if (itemViewModel == null)
                return;
            this._catalog.SelectedItems.Add(itemViewModel);
        }

        private static bool CanAddToRecent(ItemWrapper value)
        {
            // Requires the ICatalogPaster interface and a TypeID other than the empty string; a
            // null TypeID passes this test.
            return (object) value is ICatalogPaster && !string.Equals(value.TypeID, "");
        }

        private void AddToRecent(ItemWrapper item)
        {
            // Only the name and catalog path are kept for the recent list, not the wrapper itself.
            DataSourceItem dataSourceItem = new DataSourceItem();
            dataSourceItem.Name = item.Name;
            dataSourceItem.Source = item.CatalogPath;
            DataSourceItem key = dataSourceItem;
            this._recentItems.Add(key);
        }

        public async Task Refresh()
        {
            // A location with no cache yet is loaded once without a selection target before the
            // progress-wrapped reload runs.
            if (!string.IsNullOrEmpty(this._catalog.LocationPathProperty) && this._cachedItems == null)
                await this.LoadItems();
            await FrameworkApplication.Current.MainWindow.RunWithProgressAsync<ICancelTracker>("Refresh items", new Func<ICancelTracker, Task>(async tracker =>
            {
                ItemViewModel currentItem = this.SelectedItem;
                // The reload reselects the item whose model is the one that was selected before,
                // matched by reference.
                await this.LoadItems(currentItem?.Model);
            }));
        }

        public ViewStyle ViewStyle
        {
            get => this._viewStyle;
            set
            {
                // Returns when the value is unchanged, and also when nothing is cached, since
                // there are then no items to update.
                if (!this.SetProperty<ViewStyle>(ref this._viewStyle, value, "Set view style"))
                    return;
                if (this._cachedItems == null)
                    return;
                foreach (ItemViewModel cachedItem in this._cachedItems)
                    cachedItem.ViewStyle = this._viewStyle;
            }
        }

        public bool ShowGisRelatedItemsOnly
        {
            get => this._showGisRelatedItemsOnly;
            set
            {
                // Any change reapplies the filter to the existing cache, without reloading.
                if (!this.SetProperty<bool>(ref this._showGisRelatedItemsOnly, value, nameof (ShowGisRelatedItemsOnly)))
                    return;
                this.ApplyFilter();
            }
        }

        public ObservableCollection<ItemViewModel> ObservableItems => this._cachedItems;

        /// <summary>
        /// Reads through the WPF default collection view of the cache, so the count follows
        /// whatever filtering or sorting is set on that view.
        /// </summary>
        internal IEnumerable<ItemViewModel> VisibleItems => ((IEnumerable) CollectionViewSource.GetDefaultView(this._cachedItems)).Cast<ItemViewModel>();

        public string ItemsCountStr
        {
            get
            {
                ItemViewModel[] array = this.VisibleItems.ToArray<ItemViewModel>();
                // The parent entry is not counted. Six visible rows with the parent first, for
                // example, report 5.
                return string.Format(Resources.ItemsCountFormat, (object) (array.FirstOrDefault<ItemViewModel>() is ParentItemViewModel ? array.Length - 1 : array.Length));
            }
        }

        public string SelectedItemsCountStr
        {
            get
            {
                // The parent entry is excluded. A count of 0 gives an empty string, 1 gives the
                // singular resource, and 3 formats as three selected.
                int num = this.SelectedItems.Count<ItemViewModel>(x => !(x is ParentItemViewModel));
                if (num == 0)
                    return "";
                if (num == 1)
                    return Resources.OneItemSelected;
                return string.Format(Resources.ItemsSelectedFormat, (object) num);
            }
        }

        private async Task LoadItems(ItemWrapper itemToSelect = null)
        {
            // IsBusy is cleared on every exit path below, including the early return after a
            // failed load.
            this.IsBusy = true;
            if (!string.IsNullOrEmpty(this._catalog.LocationPathProperty))
            {
                ItemViewModel[] items;
                try
                {
                    items = await this.GetItems(CancellationToken.None);
                }
                catch (Exception ex)
                {
                    this.ShowMessage(ex.Message);
                    this._catalog.LocationPathProperty = string.Empty;
                    this.IsBusy = false;
                    return;
                }
                // The cache is replaced with a new collection rather than updated in place, so
                // bindings to ObservableItems see a new instance.
                this._cachedItems = new ObservableCollection<ItemViewModel>(items);
                // With no target, the current selection is kept; otherwise the item whose Model is
                // the same wrapper reference is chosen.
                ItemViewModel itemViewModel1 = itemToSelect == null ? this.SelectedItem : items.FirstOrDefault<ItemViewModel>((Func<ItemViewModel, bool>) (x => x.Model == itemToSelect));
                if (itemViewModel1 != null)
                    this.SelectedItems.Add(itemViewModel1);
                this.ApplyFilter();
            }
            else
            {
                this._cachedItems = (ObservableCollection<ItemViewModel>) null;
                this.ApplyFilter();
            }
            this.IsBusy = false;
        }

        private async Task<ItemViewModel[]> GetItems(CancellationToken cancellationToken)
        {
            if (this._catalog.LocationPathProperty == null)
                return Array.Empty<ItemViewModel>();
            string location_path = this._catalog.LocationPathProperty;
            // Only a rooted path is tried as a project. Cancellation there gives an empty list,
            // and a null project falls through to normal listing.
            if (Path.IsPathRooted(location_path))
            {
                ProjectItemViewModel project;
                try
                {
                    project = await ProjectItemViewModel.GetProject(location_path, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    return Array.Empty<ItemViewModel>();
                }
                if (project != null)
                    return new ItemViewModel[1]{ (ItemViewModel) project };
            }
            Guid? nullable = this._catalog.SourceHintGuidProperty;
            List<ConnectionItemViewModel> connectionItemViewModelList = new List<ConnectionItemViewModel>();
            ObservableCollection<ConnectionItemViewModel> connections = this._catalog.Connections;
            if (connections != null)
            {
                // A missing or empty source hint includes every connection; otherwise only the
                // first connection with that source hint GUID is used.
                if (!nullable.HasValue || nullable.GetValueOrDefault() == Guid.Empty)
                {
                    foreach (ConnectionItemViewModel connectionItemViewModel in connections)
                        connectionItemViewModelList.Add(connectionItemViewModel);
                }
                else
                {
                    ConnectionItemViewModel connectionItemViewModel1 = connections.FirstOrDefault<ConnectionItemViewModel>(x => x.Model.SourceHintGuid == nullable);
                    if (connectionItemViewModel1 != null)
                        connectionItemViewModelList.Add(connectionItemViewModel1);
                }
            }
            ItemWrapper parent = null;
            ItemWrapper[] contents;
            try
            {
                // The item factory and GetItems run on the QueuedTask thread. Connection models
                // come first, so they lead the list ahead of the location's children.
                contents = await QueuedTask.Run(() =>
                {
                    List<ItemWrapper> objList = new List<ItemWrapper>();
                    foreach (ConnectionItemViewModel connection in connectionItemViewModelList)
                        objList.Add(connection.Model);
                    Item rootItem = ItemFactory.Instance.Create(location_path);
                    // When no item can be created for the path, only the connections are returned
                    // and parent stays null.
                    if (rootItem == null)
                        return objList.ToArray();
                    parent = new ItemWrapper(rootItem);
                    foreach (Item obj in rootItem.GetItems())
                    {
                        // Cancellation is checked per child. The resulting
                        // OperationCanceledException is caught below and turns into an empty
                        // result.
                        cancellationToken.ThrowIfCancellationRequested();
                        // Children whose path contains this fixed GUID string are skipped, unless
                        // at least one connection was collected.
                        if (connectionItemViewModelList.Count > 0 || obj.Path.IndexOf("{20FF525D-A18E-406B-9C00-A96309E950AA}", StringComparison.OrdinalIgnoreCase) < 0)
                            objList.Add(new ItemWrapper(obj));
                    }
                    return objList.ToArray();
                });
            }
            catch (OperationCanceledException)
            {
                return Array.Empty<ItemViewModel>();
            }
            ItemWrapper[] itemWrapperArray = contents;
            List<ItemViewModel> itemViewModelList = new List<ItemViewModel>();
            // The parent entry is always first, even when parent is null, which is why the count
            // properties check the first element.
            itemViewModelList.Add((ItemViewModel) new ParentItemViewModel(this._catalog, parent));
            foreach (ItemWrapper itemWrapper1 in itemWrapperArray)
            {
                ItemWrapper value = itemWrapper1;
                if (CatalogPanelViewModel.CanAddToRecent(value))
                    this.AddToRecent(value);
                ItemViewModel model;
                // Connection wrappers reuse their existing view models, matched by reference,
                // instead of being wrapped again.
                ConnectionItemViewModel connectionItem = connectionItemViewModelList.FirstOrDefault<ConnectionItemViewModel>(x => x.Model == value);
                if (connectionItem != null)
                    model = (ItemViewModel) connectionItem;
                else if (value.IsProject)
                    model = (ItemViewModel) new ProjectItemViewModel(this._catalog, value);
                else
                    model = new ItemViewModel(this._catalog, value);
                itemViewModelList.Add(model);
            }
            return itemViewModelList.ToArray();
        }

        private void UnsubscribeItems(IEnumerable<ItemViewModel> items)
        {
            // Detaches this panel's rename handler so released items no longer forward rename
            // events.
            foreach (ItemViewModel item in items)
                item.Renamed -= new EventHandler<ItemRenamedEventArgs>(this.OnItemRenamed);
        }

        private void OnItemRenamed(object sender, ItemRenamedEventArgs e)
        {
            // The handler is copied to a local first, so a concurrent unsubscribe cannot null it
            // between the check and the call.
            EventHandler<ItemRenamedEventArgs> renamed = this.itemRenamedHandler;
            if (renamed == null)
                return;
            // The event is re-raised with the panel as sender, passing the original arguments on
            // unchanged.
            renamed(this, e);
        }

        private void RaiseItemsChanged(params ItemWrapper[] items)
        {
            EventHandler<ItemsChangedEventArgs> itemsChanged = this.itemsChangedHandler;
            if (itemsChanged == null)
                return;
            CatalogPanelViewModel catalogPanelViewModel = this;
            ItemWrapper[] array = items;
            Func<ItemWrapper, string> func = x => x.CatalogPath;
            // Listeners receive catalog paths rather than wrappers, converted in the same order as
            // the items argument.
            string[] array1 = ((IEnumerable<ItemWrapper>) array).Select<ItemWrapper, string>(func).ToArray<string>();
            itemsChanged(catalogPanelViewModel, new ItemsChangedEventArgs(array1));
        }

        public bool IsBusy
        {
            get => this._isBusy;
            set => this.SetProperty<bool>(ref this._isBusy, value, "PointCount");
        }

        public bool IsActive
        {
            get => this._isActive;
            set => this.SetProperty<bool>(ref this._isActive, value, nameof (IsActive));
        }

        /// <summary>
        /// Messages go to the delegate held in awbs and are dropped when it is null.
        /// </summary>
        private void ShowMessage(string message) => this.awbs?.Invoke(message);

        private async Task RunLongOperation(
          string name,
          Func<ICancelTracker, Task> operation)
        {
            // IsBusy is set before the progress run and cleared on success or failure. The bare
            // throw keeps the original exception and stack for the caller.
            this.IsBusy = true;
            try
            {
                Window mainWindow = FrameworkApplication.Current.MainWindow;
                string name1 = name;
                Func<ICancelTracker, Task> operation1 = operation;
                await mainWindow.RunWithProgressAsync<ICancelTracker>(name1, operation1);
                this.IsBusy = false;
            }
            catch
            {
                this.IsBusy = false;
                throw;
            }
        }
    }
}
