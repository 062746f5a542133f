/*
 * Builds view models for a tree of layers and tables from the given searchable layers and shows
 * them through two filtered WPF collection views: a tree of the top-level elements, and a flat
 * list of every non-group element grouped by its ParentElement. The filter properties set flags
 * that FilterTocElement reads. Some of them register live-filtering property names on both views
 * and on the groups; the rest force a refresh through ApplyFilters. The workspace commands take a
 * workspace path string and run the matching per-element command on elements of the flat view
 * whose WorkspacePath equals that path. Property changes on top-level elements are raised again as
 * this model's own notifications, and Dispose records control-usage statistics before it
 * unsubscribes from and disposes the elements.
 */
using ArcGIS.Desktop.Framework;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    public class DSMTocVM : BaseViewModel, IDisposable
    {
        #region statistics

        /// <summary>
        /// Holds the names of the filter properties whose setters ran. Being a set, each control
        /// counts once per session no matter how often it was toggled; RecordStatistics turns the
        /// names into statistics at Dispose.
        /// </summary>
        private readonly HashSet<String> _statsUsedControls;

        #endregion

        #region Fields

        /// <summary>
        /// Set by ResetFilterCommand and read only by RecordStatistics, so a session with any
        /// number of resets adds one count.
        /// </summary>
        private bool _resetFilterCommandExecuted;

        /// <summary>
        /// Zero means the tree view is active; ApplyFilters refreshes the tree and the group
        /// children only while this is zero.
        /// </summary>
        private int _selectedViewIndex;

        private String _filterString;

        private bool _filterInvalidLayers;
        private bool _filterChangedLayers;

        /// <summary>
        /// Empty means no workspace-type restriction. Otherwise an element passes only if its
        /// DatastoreType is one of the entries, so several checked types combine with OR.
        /// </summary>
        private readonly HashSet<Severity?> _filterWorkspaceTypes;

        /// <summary>
        /// Layers, tables and raster combine with OR: when at least one is set, an element must
        /// match one of the set kinds.
        /// </summary>
        private bool _filterLayers;
        private bool _filterTables;

        private bool _filterRaster;

        private bool _filterSelectedLayers;

        private ICommand _resetFilterCommand;

        private ICommand _clearContentCommand;
        private ICommand _workspaceSearchCommand;
        private ICommand _workspaceFixCommand;
        private ICommand _workspaceResetCommand;
        private ICommand _workspaceChangeCommand;
        private ICommand _workspaceStopSearchingCommand;
        private ICommand _workspaceCopyPathCommand;
        private ICommand _workspacePastePathCommand;

        private bool _disposed;

        private readonly ObservableCollection<DSMTocElementVM> _tocElements;

        /// <summary>
        /// Tree view source over the top-level elements.
        /// </summary>
        private readonly CollectionViewSource _filteredElementsSource;
        /// <summary>
        /// Flat view source over the non-group elements, grouped by parent.
        /// </summary>
        private readonly CollectionViewSource _flatFilteredElementsSource;

        #endregion

        #region Constructor

        /// <summary>
        /// A null initialFilter keeps every top-level layer. The filter is also passed to
        /// DSMTocElementVM.Create together with this model's filter predicate, so child elements
        /// can apply the same rules.
        /// </summary>
        public DSMTocVM(IEnumerable<SearchableLayer> tocElements, Func<SearchableLayer, bool> initialFilter)
        {
            #region statistics

            _statsUsedControls = new HashSet<String>();

            #endregion

            _filterWorkspaceTypes = new HashSet<Severity?>();

            #region First Collection View Source

            // One delegate for FilterTocElement, shared by every element created below.
            Predicate<Object> filterTocElement = FilterTocElement;

            // ToList materializes the elements once, so the ObservableCollection, both view
            // sources and the flattened list all refer to the same element instances.
            var listedElements = tocElements.Where(a => (initialFilter == null) || (initialFilter(a))).Select(a => DSMTocElementVM.Create(a, null, initialFilter, filterTocElement)).ToList();
            _tocElements = new ObservableCollection<DSMTocElementVM>(listedElements);

            var s = new CollectionViewSource();
            _filteredElementsSource = s;

            s.Source = listedElements;
            // Live filtering re-evaluates an item only when a property named in
            // LiveFilteringProperties changes; SetLiveFilteringProperty fills that list as filters
            // are switched on.
            s.IsLiveFilteringRequested = true;

            // WPF calls this for each item whenever the view is refreshed or a live property
            // changes; the item is accepted when FilterTocElement returns true.
            s.Filter += (a, b) => b.Accepted = FilterTocElement(b.Item);

            #endregion

            #region Second Collection View Source

            // A snapshot of all descendants of the top-level elements taken at construction, with
            // group elements removed so only leaves appear in the flat list.
            var flatElements = listedElements.SelectMany(a => a.FlattenChildren()).Where(a => !(a is DSMGroupElementVM)).ToList();

            var s2 = new CollectionViewSource();
            _flatFilteredElementsSource = s2;

            s2.Source = flatElements;
            s2.IsLiveFilteringRequested = true;
            // Live grouping moves an item to a new group when its ParentElement changes, without a
            // manual refresh.
            s2.IsLiveGroupingRequested = true;
            s2.LiveGroupingProperties.Add("ParentElement");

            s2.Filter += (a, b) => b.Accepted = FilterTocElement(b.Item);

            s2.GroupDescriptions.Add(new PropertyGroupDescription("ParentElement"));

            #endregion

            // Only top-level elements are subscribed; nested elements reach this model only
            // through notifications their groups raise.
            SubscribeTocElements();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Resolved on each access; supplies the tool name for statistics and the dialog used by
        /// WorkspaceChangeCommand.
        /// </summary>
        private DataSourceManagerTool _tool => XtSingleton<DataSourceManagerTool>.Instance;
        public ObservableCollection<DSMTocElementVM> TocElements => _tocElements;
        /// <summary>
        /// Lazy query that walks every element at all depths each time it is enumerated, so it
        /// always reflects the current tree.
        /// </summary>
        private IEnumerable<DSMTocElementVM> _observedTocElements => _tocElements.SelectMany(a => a.FlattenChildren());
        public IEnumerable<DSMTocElementVM> FlatList => _observedTocElements;
        /// <summary>
        /// Elements that are visible and also pass the current filter; the two count properties are
        /// computed from these.
        /// </summary>
        private IEnumerable<DSMTocElementVM> _visibleTocElements => _observedTocElements.Where(a => a.IsVisible && FilterTocElement(a));
        /// <summary>
        /// The flat view's items after filtering, so the workspace commands act only on elements
        /// the flat list currently shows.
        /// </summary>
        private IEnumerable<DSMTocElementVM> _flatViewElements => FlatFilteredElementsView.OfType<DSMTocElementVM>();

        /// <summary>
        /// Only elements whose IsSelected is exactly true count as selected; false or any other
        /// value does not.
        /// </summary>
        public IEnumerable<DSMTocElementVM> SelectedElements => _tocElements.SelectMany(a => a.FlattenChildren()).Where(a => (a.IsSelected == true));
        /// <summary>
        /// Mappings come only from valid elements, at any depth.
        /// </summary>
        public IEnumerable<DatasourceNode> DataSourceMappings => TocElements.SelectMany(a => a.FlattenChildren()).Where(a => a.IsValid).SelectMany(a => a.DataSourceMappings);
        /// <summary>
        /// Group elements are skipped; replacements come from leaf elements only.
        /// </summary>
        public IEnumerable<Tuple<SearchableLayer, SearchMode?>> DataSourceReplacements => TocElements.SelectMany(a => a.FlattenChildren()).Where(a => !(a is DSMGroupElementVM)).SelectMany(a => a.DataSourceReplacements);

        public CollectionViewSource FilteredElementsSource => _filteredElementsSource;
        public ICollectionView FilteredElementsView => _filteredElementsSource.View;
        public ObservableCollection<String> TocElementsFilterProperties => _filteredElementsSource.LiveFilteringProperties;

        public CollectionViewSource FlatFilteredElementsSource => _flatFilteredElementsSource;
        public ICollectionView FlatFilteredElementsView => _flatFilteredElementsSource.View;
        public ObservableCollection<String> FlatTocElementsFilterProperties => _flatFilteredElementsSource.LiveFilteringProperties;

        public int SelectedViewIndex
        {
            get
            {
                return _selectedViewIndex;
            }
            set
            {
                // Setting the same index again raises no notification and causes no refresh.
                if (_selectedViewIndex == value) return;
                _selectedViewIndex = value;

                OnPropertyChanged(nameof(SelectedViewIndex));

                // ApplyFilters skips the tree view while another view is shown, so switching back
                // to index 0 refreshes the tree to pick up filter changes made in the meantime.
                if (_selectedViewIndex == 0)
                    ApplyFilters();
            }
        }


        public int InvalidLayersCount => _visibleTocElements.Count(a => !a.IsValid);
        public int SelectedLayersCount => _visibleTocElements.Count(a => (a.IsSelected == true));
        public bool SearchInProgress => _observedTocElements.Any(a => a.SearchInProgress);
        /// <summary>
        /// True when any flag is set, any workspace type is chosen, or the search text has
        /// non-whitespace characters.
        /// </summary>
        public bool HasFilters => _filterSelectedLayers || _filterInvalidLayers || _filterChangedLayers || _filterWorkspaceTypes.Count > 0 || _filterLayers || _filterTables || _filterRaster || !String.IsNullOrWhiteSpace(_filterString);

        public bool FilterInvalidLayers
        {
            get
            {
                return _filterInvalidLayers;
            }
            set
            {
                _filterInvalidLayers = value;

                _statsUsedControls.Add(nameof(FilterInvalidLayers));
                OnPropertyChanged(nameof(FilterInvalidLayers));

                // Adds or removes IsValid as a live-filtering property, so elements are filtered
                // again when their validity changes.
                SetLiveFilteringProperty(nameof(DSMTocElementVM.IsValid), value);
            }
        }

        public bool FilterChangedLayers
        {
            get
            {
                return _filterChangedLayers;
            }
            set
            {
                _filterChangedLayers = value;

                _statsUsedControls.Add(nameof(FilterChangedLayers));
                OnPropertyChanged(nameof(FilterChangedLayers));

                // Shares the IsValid live property with FilterInvalidLayers because both filters
                // test the same element property.
                SetLiveFilteringProperty(nameof(DSMTocElementVM.IsValid), value);
            }
        }

        public bool FilterGDBLayers
        {
            get
            {
                return _filterWorkspaceTypes.Contains(Severity.LocalDatabase);
            }
            set
            {
                // Adds or removes the category in the set shared by the three workspace-type
                // filters.
                if (value) _filterWorkspaceTypes.Add(Severity.LocalDatabase);
                else _filterWorkspaceTypes.Remove(Severity.LocalDatabase);

                _statsUsedControls.Add(nameof(FilterGDBLayers));
                OnPropertyChanged(nameof(FilterGDBLayers));

                // DatastoreType becomes a live property on both views and the groups while this
                // filter is on.
                SetLiveFilteringProperty(nameof(DSMTocElementVM.DatastoreType), value);
            }
        }

        public bool FilterSDELayers
        {
            get
            {
                return _filterWorkspaceTypes.Contains(Severity.Enterprise);
            }
            set
            {
                if (value) _filterWorkspaceTypes.Add(Severity.Enterprise);
                else _filterWorkspaceTypes.Remove(Severity.Enterprise);

                _statsUsedControls.Add(nameof(FilterSDELayers));
                OnPropertyChanged(nameof(FilterSDELayers));

                SetLiveFilteringProperty(nameof(DSMTocElementVM.DatastoreType), value);
            }
        }

        public bool FilterFolderBasedLayers
        {
            get
            {
                return _filterWorkspaceTypes.Contains(Severity.FileSystem);
            }
            set
            {
                if (value) _filterWorkspaceTypes.Add(Severity.FileSystem);
                else _filterWorkspaceTypes.Remove(Severity.FileSystem);

                _statsUsedControls.Add(nameof(FilterFolderBasedLayers));
                OnPropertyChanged(nameof(FilterFolderBasedLayers));

                SetLiveFilteringProperty(nameof(DSMTocElementVM.DatastoreType), value);
            }
        }

        public bool FilterLayers
        {
            get
            {
                return _filterLayers;
            }
            set
            {
                _filterLayers = value;
                OnPropertyChanged(nameof(FilterLayers));

                _statsUsedControls.Add(nameof(FilterLayers));

                // No live property is registered for the element kind, so the views are refreshed
                // explicitly.
                ApplyFilters();
            }
        }

        public bool FilterTables
        {
            get
            {
                return _filterTables;
            }
            set
            {
                _filterTables = value;
                OnPropertyChanged(nameof(FilterTables));

                _statsUsedControls.Add(nameof(FilterTables));

                ApplyFilters();
            }
        }

        public bool FilterRaster
        {
            get
            {
                return _filterRaster;
            }
            set
            {
                _filterRaster = value;
                OnPropertyChanged(nameof(FilterRaster));

                _statsUsedControls.Add(nameof(FilterRaster));

                ApplyFilters();
            }
        }

        public bool FilterSelectedLayers
        {
            get
            {
                return _filterSelectedLayers;
            }
            set
            {
                _filterSelectedLayers = value;

                _statsUsedControls.Add(nameof(FilterSelectedLayers));
                OnPropertyChanged(nameof(FilterSelectedLayers));

                // IsSelected becomes a live property, so selecting or deselecting an element
                // re-filters it at once.
                SetLiveFilteringProperty(nameof(DSMTocElementVM.IsSelected), value);
            }
        }

        public String FilterString
        {
            get
            {
                return _filterString;
            }
            set
            {
                _filterString = value;
                OnPropertyChanged(nameof(FilterString));

                _statsUsedControls.Add(nameof(FilterString));

                // Refreshes the views, then reports both views as changed so their bindings read
                // them again.
                ApplyFilters();
                OnPropertyChanged(nameof(FlatFilteredElementsView));
                OnPropertyChanged(nameof(FilteredElementsView));
            }
        }

        #endregion

        #region Commands

        public ICommand ClearContentCommand
        {
            get
            {
                if (_clearContentCommand == null)
                {
                    _clearContentCommand = new RelayCommand(a =>
                    {
                        // Goes through the FilterString setter so the views are refreshed and the
                        // control is counted for statistics.
                        FilterString = String.Empty;
                    });
                }

                return _clearContentCommand;
            }
        }

        public ICommand ResetFilterCommand
        {
            get
            {
                if (_resetFilterCommand == null)
                {
                    _resetFilterCommand = new RelayCommand(a =>
                    {
                        // Writes the backing fields directly, which bypasses the setters: no
                        // per-filter statistics, notifications or refreshes for each field.
                        // ClearFilters then drops all live-filtering properties, and the empty
                        // property name raises a single change notification for all properties.
                        _filterInvalidLayers = false;

                        _filterChangedLayers = false;

                        _filterWorkspaceTypes.Clear();

                        _filterLayers = false;

                        _filterTables = false;

                        _filterRaster = false;

                        _filterSelectedLayers = false;

                        _filterString = String.Empty;

                        ClearFilters();

                        _resetFilterCommandExecuted = true;

                        OnPropertyChanged(String.Empty);
                    });
                }

                return _resetFilterCommand;
            }
        }

        public ICommand WorkspaceSearchCommand
        {
            get
            {
                if (_workspaceSearchCommand == null)
                {
                    _workspaceSearchCommand = new RelayCommand(a =>
                    {
                        // The parameter must be a non-blank workspace path string; anything else
                        // returns without counting a statistic.
                        if (!(a is String s) || String.IsNullOrWhiteSpace(s)) return;

                        // Counted once for each execution, before any element runs and even if no
                        // element matches.
                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.SearchDatastoreExecuted);

                        // Runs the search on every element in the flat view with this workspace
                        // path whose own command can run. CanExecute casts with as, so a
                        // non-string parameter becomes null, and IsDatastore then matches only
                        // elements whose WorkspacePath is null.
                        foreach (var b in _flatViewElements.Where(c => IsDatastore(c, s) && c.SearchCommand.CanExecute(null)))
                            b.SearchCommand.Execute(false);
                    }, a => _flatViewElements.Any(b => IsDatastore(b, a as String) && b.SearchCommand.CanExecute(null)));
                }

                return _workspaceSearchCommand;
            }
        }

        public ICommand WorkspaceFixCommand
        {
            get
            {
                if (_workspaceFixCommand == null)
                {
                    _workspaceFixCommand = new RelayCommand(a =>
                    {
                        // Same pattern as the search command, but it runs each matching element's
                        // FixCommand.
                        if (!(a is string s) || String.IsNullOrWhiteSpace(s)) return;

                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.FixDatastoreExecuted);

                        foreach (var b in _flatViewElements.Where(c => IsDatastore(c, s) && c.FixCommand.CanExecute(null)))
                            b.FixCommand.Execute(false);
                    }, a => _flatViewElements.Any(b => IsDatastore(b, a as String) && b.FixCommand.CanExecute(null)));
                }

                return _workspaceFixCommand;
            }
        }

        public ICommand WorkspaceResetCommand
        {
            get
            {
                if (_workspaceResetCommand == null)
                {
                    _workspaceResetCommand = new RelayCommand(a =>
                    {
                        // Same pattern, but it runs each matching element's ResetCommand.
                        if (!(a is String s) || String.IsNullOrWhiteSpace(s)) return;

                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.ResetDatastoreExecuted);

                        foreach (var b in _flatViewElements.Where(c => IsDatastore(c, s) && c.ResetCommand.CanExecute(null)))
                            b.ResetCommand.Execute(false);
                    }, a => _flatViewElements.Any(b => IsDatastore(b, a as String) && b.ResetCommand.CanExecute(null)));
                }

                return _workspaceResetCommand;
            }
        }

        public ICommand WorkspaceChangeCommand
        {
            get
            {
                if (_workspaceChangeCommand == null)
                {
                    _workspaceChangeCommand = new RelayCommand(a =>
                    {
                        if (!(a is String s) || String.IsNullOrWhiteSpace(s)) return;

                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.ChangeDatastoreExecuted);

                        // The dialog is shown once for the whole workspace; an empty or whitespace
                        // result ends the command without touching any element.
                        var newWorkspace = _tool.ChangeDataStoreDialog();
                        if (String.IsNullOrWhiteSpace(newWorkspace)) return;

                        // Elements are chosen by whether ChangeCommand can run, but the action
                        // runs ChangeDataStoreCommand with the path picked in the dialog.
                        foreach (var b in _flatViewElements.Where(c => IsDatastore(c, s) && c.ChangeCommand.CanExecute(null)))
                            b.ChangeDataStoreCommand.Execute(newWorkspace);
                    }, a => _flatViewElements.Any(b => IsDatastore(b, a as String) && b.ChangeCommand.CanExecute(null)));
                }

                return _workspaceChangeCommand;
            }
        }

        public ICommand WorkspaceStopSearchingCommand
        {
            get
            {
                if (_workspaceStopSearchingCommand == null)
                {
                    _workspaceStopSearchingCommand = new RelayCommand(a =>
                    {
                        // Same pattern, but it stops the search running on each matching element.
                        if (!(a is String s) || String.IsNullOrWhiteSpace(s)) return;

                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.StopSearchingDatastoreExecuted);

                        foreach (var b in _flatViewElements.Where(c => IsDatastore(c, s) && c.StopSearchingCommand.CanExecute(null)))
                            b.StopSearchingCommand.Execute(false);
                    }, a => _flatViewElements.Any(b => IsDatastore(b, a as String) && b.StopSearchingCommand.CanExecute(null)));
                }

                return _workspaceStopSearchingCommand;
            }
        }

        public ICommand WorkspaceCopyPathCommand
        {
            get
            {
                if (_workspaceCopyPathCommand == null)
                {
                    _workspaceCopyPathCommand = new RelayCommand(a =>
                    {
                        if (!(a is String s) || String.IsNullOrWhiteSpace(s)) return;

                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.CopyPathDatastoreExecuted);

                        // Unlike the other workspace commands, only the first matching element's
                        // CopyPathCommand runs.
                        var tocElm = _flatViewElements.FirstOrDefault(b => IsDatastore(b, s) && b.CopyPathCommand.CanExecute(null));
                        if (tocElm == null) return;

                        tocElm.CopyPathCommand.Execute(false);
                    }, a => _flatViewElements.Any(b => IsDatastore(b, a as String) && b.CopyPathCommand.CanExecute(null)));
                }

                return _workspaceCopyPathCommand;
            }
        }

        public ICommand WorkspacePastePathCommand
        {
            get
            {
                if (_workspacePastePathCommand == null)
                {
                    _workspacePastePathCommand = new RelayCommand(a =>
                    {
                        if (!(a is String s) || String.IsNullOrWhiteSpace(s)) return;

                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.PastePathDatastoreExecuted);

                        // The paste runs on every matching element, so all layers of that
                        // workspace receive the pasted path.
                        foreach (var b in _flatViewElements.Where(c => IsDatastore(c, s) && c.PastePathCommand.CanExecute(null)))
                            b.PastePathCommand.Execute(false);

                    }, a => _flatViewElements.Any(b => IsDatastore(b, a as String) && b.PastePathCommand.CanExecute(null)));
                }

                return _workspacePastePathCommand;
            }
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The _disposed flag makes any later call do nothing. Statistics are recorded first, then
        /// the handlers are removed before the elements are disposed, so notifications raised while
        /// the elements dispose are not forwarded here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed) return;
            _disposed = true;

            RecordStatistics();
            UnsubscribeTocElements();
            DisposeTocElements();
        }

        /// <summary>
        /// Only the top-level elements are disposed directly.
        /// </summary>
        private void DisposeTocElements()
        {
            foreach (var a in _tocElements)
                a.Dispose();
        }

        #endregion

        #region Commands Event Handlers

        /// <summary>
        /// Asks every element, at all depths, to update itself.
        /// </summary>
        internal void UpdateElements()
        {
            foreach (var i in _observedTocElements)
            {
                i.UpdateElement();
            }
        }

        /// <summary>
        /// The flat view is always refreshed. The tree view and each top-level group's Children
        /// view are refreshed only when index 0 is active.
        /// </summary>
        private void ApplyFilters()
        {
            FlatFilteredElementsView.Refresh();

            if (_selectedViewIndex != 0) return;

            FilteredElementsView.Refresh();
            foreach (var a in TocElements.OfType<DSMGroupElementVM>())
            {
                a.Children.Refresh();
            }
        }

        /// <summary>
        /// Paired with UnsubscribeTocElements in Dispose; both cover the same top-level list.
        /// </summary>
        private void SubscribeTocElements()
        {
            foreach (var a in _tocElements)
                a.PropertyChanged += TocElement_PropertyChanged;
        }

        private void UnsubscribeTocElements()
        {
            foreach (var a in _tocElements)
                a.PropertyChanged -= TocElement_PropertyChanged;
        }

        /// <summary>
        /// Adding and removing are idempotent. For example, turning on FilterGDBLayers and then
        /// FilterSDELayers adds DatastoreType to each list only once. The same name and state are
        /// then passed to each top-level group.
        /// </summary>
        private void SetLiveFilteringProperty(String propertyName, bool enabled)
        {
            if (enabled)
            {
                if (!TocElementsFilterProperties.Contains(propertyName))
                    TocElementsFilterProperties.Add(propertyName);

                if (!FlatTocElementsFilterProperties.Contains(propertyName))
                    FlatTocElementsFilterProperties.Add(propertyName);
            }
            else
            {
                if (TocElementsFilterProperties.Contains(propertyName))
                    TocElementsFilterProperties.Remove(propertyName);

                if (FlatTocElementsFilterProperties.Contains(propertyName))
                    FlatTocElementsFilterProperties.Remove(propertyName);
            }

            foreach (var i in TocElements.OfType<DSMGroupElementVM>())
            {
                i.TogglePropertyFilter(propertyName, enabled);
            }
        }

        /// <summary>
        /// Removes every live-filtering property from both views and from the groups; the filter
        /// flags themselves are left unchanged.
        /// </summary>
        public void ClearFilters()
        {
            _filteredElementsSource.LiveFilteringProperties.Clear();

            _flatFilteredElementsSource.LiveFilteringProperties.Clear();

            foreach (var i in TocElements.OfType<DSMGroupElementVM>())
            {
                i.ClearFilters();
            }
        }

        /// <summary>
        /// Anything that is not a DSMTocElementVM is rejected. After the group case, the checks run
        /// in order and the first failing check rejects the element.
        /// </summary>
        private bool FilterTocElement(Object item)
        {
            if (!(item is DSMTocElementVM v)) return false;

            // A group passes when any child passes, tested recursively, so a group stays visible
            // exactly while it holds at least one visible leaf.
            if (v is DSMGroupElementVM g)
            {
                return g.ChildrenCollection.Any(a => FilterTocElement(a));
            }

            if (!SearchFindInTextFields(v, _filterString))
                return false;

            if (_filterSelectedLayers)
            {
                var checkValue = v.IsSelected;

                if (checkValue != true)
                    return false;
            }

            // With only the invalid filter on, valid elements are rejected. With only the changed
            // filter on, invalid elements are rejected. With both on, this step rejects nothing.
            if (_filterInvalidLayers == true || _filterChangedLayers == true)
            {
                if (
                    (_filterInvalidLayers && !_filterChangedLayers && v.IsValid)
                    ||
                    (!_filterInvalidLayers && _filterChangedLayers && !v.IsValid)
                    )
                    return false;
            }

            if (_filterWorkspaceTypes.Count > 0)
            {
                if (!_filterWorkspaceTypes.Contains(v.DatastoreType))
                    return false;
            }

            if (_filterTables || _filterLayers || _filterRaster)
            {
                // Example: with layers and raster on, a table is rejected, while a feature layer
                // or a raster passes.
                if (!((_filterLayers && v.IsFeatureLayer) || (_filterTables && v.IsTable) || (_filterRaster && v.IsRaster)))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Blank search text matches everything. Otherwise a case-insensitive substring of
        /// DisplayName or, failing that, of a non-null FullPath is a match.
        /// </summary>
        private bool SearchFindInTextFields(DSMTocElementVM item, string value)
        {
            if (String.IsNullOrWhiteSpace(value))
                return true;

            if (item.DisplayName.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0) return true;
            
            if (item.FullPath == null) return false;
            
            return item.FullPath.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static bool IsDatastore(DSMTocElementVM item, String datastore)
        {
            // Whole-string comparison of the path that ignores case and is culture-invariant; two
            // null values are equal.
            return String.Equals(item.WorkspacePath, datastore, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion

        #region Command Actions

        /// <summary>
        /// Each recorded property name is parsed as a StatisticsPropertyType; a name that is not a
        /// member of that enum is skipped.
        /// </summary>
        private void RecordStatistics()
        {
            foreach (var i in _statsUsedControls)
            {
                if (Enum.TryParse(i, out StatisticsPropertyType propType))
                    StatisticsManager.IncreaseValue(_tool.Name, propType);
            }

            if (_resetFilterCommandExecuted)
                StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.ResetFilterCommandExecuted);
        }

        private void TocElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every element property name is raised again on this model, so bindings to members
            // with the same name, such as SearchInProgress, are re-read.
            OnPropertyChanged(e.PropertyName);

            // A change of validity can change which elements pass the filter, so both counts are
            // reported as changed.
            if (e.PropertyName == nameof(DSMTocElementVM.IsValid))
            {
                OnPropertyChanged(nameof(InvalidLayersCount));
                OnPropertyChanged(nameof(SelectedLayersCount));
            }

            // A change on a group element may alter its children, so the TocElements collection is
            // reported as changed.
            if (sender is DSMGroupElementVM)
                OnPropertyChanged(nameof(TocElements));
        }

        #endregion
    }
}
