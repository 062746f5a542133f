/*
 * Acts as the view model for one layer or table entry in the data source manager's table of
 * contents. It wraps a SearchableLayer and compares its current Path with the original
 * SearchFilter.DataSource to derive state, change records and display flags. Every command that
 * rewrites the path, and the search commands, go through ExecuteLongOperation. That method raises
 * SearchInProgress, runs the work on QueuedTask, then clears the flag and refreshes bindings.
 * Selecting an entry in the changes history sets the path directly, and Dispose stops any search
 * and detaches the collection handler.
 */
using ArcGIS.Desktop.Framework;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Common;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    [DebuggerDisplay("Name - {DisplayName}")]
    public class DSMTocElementVM : BaseViewModel, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Requires tocElement and its SearchFilter to be non-null, because both are dereferenced
        /// here. The element starts selected, and the SourceItems subscription made here is the one
        /// Dispose(Boolean) removes.
        /// </summary>
        public DSMTocElementVM(SearchableLayer tocElement, DSMTocElementVM parent = null)
        {
            // Properties
            {
                TocElement = tocElement;
                Parent = parent;
                ChangesHistoryVM = new DSMChangesHistoryVM(tocElement.SearchFilter);
                _isSelected = true;
            }

            // Events
            {
                ChangesHistoryVM.DataSourceSelected += OnChangesHistoryDataSourceSelected;
                tocElement.SearchFilter.SourceItems.CollectionChanged += FoundDataSources_CollectionChanged;
            }
        }

        /// <summary>
        /// Leaf layers get this class. Layers with children get DSMGroupElementVM, and only that
        /// type receives initialFilter and liveFilter; for a leaf both arguments are ignored.
        /// </summary>
        internal static DSMTocElementVM Create(SearchableLayer item, DSMTocElementVM parent = null, Func<SearchableLayer, bool> initialFilter = null, Predicate<Object> liveFilter = null)
        {
            if (!item.HasChildren)
            {
                return new DSMTocElementVM(item, parent);
            }
            else
            {
                return new DSMGroupElementVM(item, parent, initialFilter, liveFilter);
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Guards the one-time part of Dispose(Boolean), so a second Dispose call does not stop the
        /// search or unsubscribe children again.
        /// </summary>
        private Boolean _disposed = false;
        private Boolean _isVisible = true;
        /// <summary>
        /// Nullable so a null selection can be stored; this class itself only starts it at true.
        /// </summary>
        private Boolean? _isSelected;
        private Boolean _changesHistoryPopupOpen;

        #endregion

        #region Protected Fields

        /// <summary>
        /// Backing fields for the lazily built commands. Each getter creates its RelayCommand on
        /// first access and returns the same instance afterwards, and they are protected so
        /// subclasses can supply their own.
        /// </summary>
        protected ICommand _applyMappingsCommand;
        protected ICommand _changeDataSourceCommand;
        protected ICommand _changeDataStoreCommand;
        protected ICommand _copyPathCommand;
        protected ICommand _searchCommand;
        protected ICommand _fixCommand;
        protected ICommand _pastePathCommand;
        protected ICommand _resetCommand;
        protected ICommand _stopSearchingCommand;

        #endregion

        #region Internal Controls

        /// <summary>
        /// The enclosing view model passed to the constructor, or null for a top-level entry.
        /// </summary>
        internal DSMTocElementVM Parent { get; set; }

        #endregion

        #region Public Controls

        public DSMChangesHistoryVM ChangesHistoryVM { get; set; }
        /// <summary>
        /// Setting it refreshes every binding. It is set back to false after a history entry is
        /// picked.
        /// </summary>
        public Boolean ChangesHistoryPopupOpen
        {
            get
            {
                return _changesHistoryPopupOpen;
            }
            set
            {
                _changesHistoryPopupOpen = value;
                // An empty property name asks WPF bindings to re-read every property. That is how
                // the many derived flags below stay current without naming each one.
                OnPropertyChanged("");
            }
        }
        public SearchableLayer TocElement { get; set; }
        /// <summary>
        /// The layer's current path. TocElement.SearchFilter.DataSource holds the original path,
        /// and most properties below compare the two.
        /// </summary>
        private DataSourcePath DataSource => TocElement.Path;
        /// <summary>
        /// The shared tool instance through which all path changes, searches and statistics names
        /// are routed.
        /// </summary>
        protected DataSourceManagerTool Tool => XtSingleton<DataSourceManagerTool>.Instance;
        #endregion

        #region Restricted Controls

        /// <summary>
        /// For a leaf this yields at most one item: nothing for a group layer or when the current
        /// path Equals the original, otherwise one DSMDataSourceChange with old path, new path and
        /// SearchMode. This class never yields a TocElementChange, so the nested branches in the
        /// two properties below only matter for overrides.
        /// </summary>
        public virtual IEnumerable<IDSMChange> Changes
        {
            get
            {
                if (IsGroupLayer)
                {
                    yield break;
                }

                var originalDataSource = TocElement.SearchFilter.DataSource;
                var dataSource = DataSource;
                if (Equals(dataSource, originalDataSource))
                {
                    yield break;
                }

                yield return new DSMDataSourceChange(originalDataSource, dataSource, TocElement.SearchMode);
            }
        }

        /// <summary>
        /// Returns the RootPath of the current path, or null when the layer has no path.
        /// CopyPathCommand puts this value on the clipboard, not the full path.
        /// </summary>
        public String WorkspacePath
        {
            get
            {
                var dataSource = this.DataSource;

                if (dataSource == null)
                    return null;

                return dataSource.RootPath;
            }
        }

        /// <summary>
        /// Turns each DSMDataSourceChange into a childless DatasourceNode, passing the new path
        /// before the old one. For a TocElementChange it flattens the nested element's own mappings
        /// into the same sequence, and any other change type is skipped.
        /// </summary>
        public IEnumerable<DatasourceNode> DataSourceMappings
        {
            get
            {
                foreach (var item in Changes)
                {
                    var dataSourceChange = item as DSMDataSourceChange;
                    if (dataSourceChange != null)
                    {
                        yield return new DatasourceNode(dataSourceChange.NewDataSource, dataSourceChange.OldDataSource, Enumerable.Empty<DatasourceNode>());
                        continue;
                    }

                    var tocElementChange = item as TocElementChange;
                    if (tocElementChange == null)
                    {
                        continue;
                    }

                    foreach (var mapping in tocElementChange.TocElement.DataSourceMappings)
                    {
                        yield return mapping;
                    }
                }
            }
        }

        /// <summary>
        /// Pairs this layer with the SearchMode recorded on its change, and flattens nested
        /// replacements from TocElementChange items the same way DataSourceMappings does.
        /// </summary>
        public IEnumerable<Tuple<SearchableLayer, SearchMode?>> DataSourceReplacements
        {
            get
            {
                foreach (var item in Changes)
                {
                    var dataSourceChange = item as DSMDataSourceChange;
                    if (dataSourceChange != null)
                    {
                        yield return Tuple.Create(TocElement, dataSourceChange.ChangeDatasourceBy);
                        continue;
                    }

                    var tocElementChange = item as TocElementChange;
                    if (tocElementChange == null)
                    {
                        continue;
                    }

                    foreach (var replacement in tocElementChange.TocElement.DataSourceReplacements)
                    {
                        yield return replacement;
                    }
                }
            }
        }

        /// <summary>
        /// The checks run in a fixed priority: a group or a missing path gives Valid, a running
        /// search gives Search, an invalid layer gives Invalid, and only a valid layer is tested
        /// for a changed path. Example: original C:\a.gdb\roads, current C:\b.gdb\roads, layer
        /// valid and idle, so the FullPath strings differ and the result is Changed.
        /// </summary>
        public ValidationState DataSourceState
        {
            get
            {
                if (IsGroupLayer || DataSource == null)
                    return ValidationState.Valid;
                else
                {
                    if (SearchInProgress)
                        return ValidationState.Search;
                    else
                    {
                        if (!IsValid)
                        {
                            return ValidationState.Invalid;
                        }
                        else
                        {
                            // This compares FullPath strings, whereas NeedReset uses Equals on the
                            // path objects. It also reads SearchFilter.DataSource.FullPath, so it
                            // assumes the original path is set.
                            if (!String.Equals(DataSource.FullPath, TocElement.SearchFilter.DataSource.FullPath))
                            {
                                return ValidationState.Changed;
                            }
                            else
                            {
                                return ValidationState.Valid;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes through the layer's DatasetType unchanged.
        /// </summary>
        public Severity? DatastoreType
        {
            get
            {
                return TocElement.DatasetType;
            }
        }
        /// <summary>
        /// Never returns null; a missing layer name becomes an empty string.
        /// </summary>
        public String DisplayName
        {
            get
            {
                var r = TocElement.Name;
                
                if (r is null)
                r = String.Empty;
                
                return r is not null ? r : "";
            }
        }

        /// <summary>
        /// Counts the items the search has found so far. The CollectionChanged handler refreshes
        /// bindings whenever this collection changes.
        /// </summary>
        public Int32 FoundItemsCount
        {
            get
            {
                return TocElement.SearchFilter.SourceItems.Count;
            }
        }
        /// <summary>
        /// The getter returns null when there is no path. The setter starts an asynchronous change
        /// through DoManualChangePath, so the getter keeps returning the old path until that
        /// operation completes.
        /// </summary>
        public String FullPath
        {
            get
            {
                var dataSource = this.DataSource;
                if (dataSource == null)
                    return null;

                return dataSource.FullPath;
            }
            set
            {
                DoManualChangePath(value);
                OnPropertyChanged("");
            }
        }

        public GeometryType GeometryType
        {
            get
            {
                return TocElement.ShapeType;
            }
        }
        /// <summary>
        /// True as soon as SearchMode holds any value. The commands set Replaced, a history pick
        /// sets Selected, and ResetCommand clears it back to null.
        /// </summary>
        public virtual Boolean IsChanged
        {
            get
            {
                var change = TocElement.SearchMode;
                return change.HasValue;
            }
        }
        
        public Boolean IsGroupLayer
        {
            get
            {
                return TocElement.HasChildren;
            }
        }
        public Boolean IsFeatureLayer
        {
            get
            {
                return TocElement.IsFeatureLayer;
            }
        }
        public Boolean IsRaster
        {
            get
            {
                return TocElement.IsRasterLayer;
            }
        }

        public Boolean IsTable
        {
            get
            {
                return TocElement.IsTable;
            }
        }
        /// <summary>
        /// Assigning the value it already holds returns early, so no refresh is raised.
        /// </summary>
        public virtual Boolean? IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;
                OnPropertyChanged("");
            }
        }
        public virtual Boolean IsValid
        {
            get
            {
                return TocElement.IsValid;
            }
        }

        /// <summary>
        /// Reads TocElement.IsValid directly rather than the virtual IsValid, so an override of
        /// IsValid does not change this flag.
        /// </summary>
        public Boolean NeedFix
        {
            get
            {
                return !TocElement.IsValid;
            }
        }

        /// <summary>
        /// False when there is no current path. Otherwise true whenever the current path does not
        /// Equal the original, and ResetCommand is enabled only then.
        /// </summary>
        public Boolean NeedReset
        {
            get
            {
                return DataSource != null && !Equals(DataSource, TocElement.SearchFilter.DataSource);
            }
        }

        /// <summary>
        /// The flag lives on the layer object, not in this view model. ExecuteLongOperation sets it
        /// before work starts and clears it in its finally block.
        /// </summary>
        public Boolean SearchInProgress
        {
            get
            {
                return TocElement.IsSearching;
            }
            set
            {
                TocElement.IsSearching = value;
                OnPropertyChanged("");
                OnPropertyChanged(string.Empty);
            }
        }
        /// <summary>
        /// Only leaf entries can be selected; group entries cannot.
        /// </summary>
        public Boolean Selectable
        {
            get
            {
                return !TocElement.HasChildren;
            }
        }

        public Boolean IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                OnPropertyChanged("");
            }
        }

        public Boolean ShowDataSourcePath
        {
            get
            {
                return !IsGroupLayer && !SearchInProgress;
            }
        }
        /// <summary>
        /// Shown only while a search runs and at least one item has been found. For example, with
        /// three found items during a search the counter appears, and with zero it stays hidden.
        /// </summary>
        public Boolean ShowFoundItemsCounter
        {
            get
            {
                return SearchInProgress && TocElement.IsSearching && FoundItemsCount > 0;
            }
        }
        /// <summary>
        /// Options are hidden for groups, during a search, and while the path is Invalid. A Changed
        /// path still shows them.
        /// </summary>
        public Boolean ShowOptions
        {
            get
            {
                return !IsGroupLayer && !SearchInProgress && DataSourceState != ValidationState.Invalid;
            }
        }
        /// <summary>
        /// The search indicator is shown only for a leaf that is currently searching.
        /// </summary>
        public Boolean ShowSearchProgress
        {
            get
            {
                return !IsGroupLayer && SearchInProgress;
            }
        }

        /// <summary>
        /// Expects a dictionary keyed by old full path. Example: with the mapping C:\old.gdb\roads
        /// to D:\new.gdb\roads and FullPath C:\old.gdb\roads, the layer is moved to
        /// D:\new.gdb\roads. A wrong parameter type, an empty FullPath or a missing key returns
        /// without doing anything.
        /// </summary>
        public ICommand ApplyMappings
        {
            get
            {
                if (_applyMappingsCommand == null)
                {
                    _applyMappingsCommand = new RelayCommand
                    (
                        (p) =>
                        {
                            if (!(p is IDictionary<String, String> dataSourcesMapping))
                            {
                                return;
                            }

                            var fullPath = FullPath;

                            if (String.IsNullOrEmpty(fullPath))
                            {
                                return;
                            }

                            // -> Apply
                            if (!dataSourcesMapping.TryGetValue(fullPath, out var newDataSourcePath))
                            {
                                return;
                            }
                            // The body runs inside QueuedTask, off the UI thread, so RefreshSearch
                            // is sent to the WPF dispatcher. SetFullPath gets the layer's
                            // SearchToken, and SearchMode is set to Replaced only after
                            // SetFullPath has awaited.
                            ExecuteLongOperation(async () =>
                            {
                                await Tool.SetFullPath(TocElement, newDataSourcePath, TocElement.SearchToken);
                                TocElement.SearchMode = SearchMode.Replaced;
                                Application.Current.Dispatcher.Invoke(new Action(TocElement.RefreshSearch));
                            }
                            );
                            
                        }
                    );
                }
                return _applyMappingsCommand;
            }
        }
        /// <summary>
        /// A string parameter is used as the new path directly. Without one, the statistic is
        /// counted and the tool's dialog asks for a path, and a blank answer cancels. Nothing
        /// happens while searching or when the layer has no original path.
        /// </summary>
        public virtual ICommand ChangeCommand
        {
            get
            {
                if (_changeDataSourceCommand == null)
                {
                    _changeDataSourceCommand = new RelayCommand
                    (
                        (p) =>
                        {
                            if (SearchInProgress)
                            {
                                return;
                            }

                            var dataSourceNode = TocElement.SearchFilter;
                            var dataSourcePath = dataSourceNode == null ? null : dataSourceNode.DataSource;

                            if (dataSourcePath == null)
                            {
                                return;
                            }

                            // -> Apply
                            var newDataSourcePath = p as String;
                            if (newDataSourcePath == null)
                            {
                                StatisticsManager.IncreaseValue(Tool.Name, StatisticsPropertyType.ChangeTocElementExecuted);

                                newDataSourcePath = Tool.ChangeDataSourceDialog();

                                if (String.IsNullOrWhiteSpace(newDataSourcePath))
                                {
                                    return;
                                }
                            }
                            ExecuteLongOperation(async () =>
                            {
                                await Tool.SetFullPath(TocElement, newDataSourcePath, TocElement.SearchToken);
                                TocElement.SearchMode = SearchMode.Replaced;
                                Application.Current.Dispatcher.Invoke(new Action(TocElement.RefreshSearch));
                            }
                            );
                        },
                        (_) =>
                        {
                            return !IsGroupLayer && !SearchInProgress;
                        }
                    );
                }
                return _changeDataSourceCommand;
            }
        }
        /// <summary>
        /// The parameter is a new workspace, and the dataset name is carried over from the current
        /// path. If both the current path kind and the new workspace classify as LocalDatabase,
        /// DataSource.Name is reused; otherwise the current file name without extension is used.
        /// Example: C:\data\roads.shp moved to D:\out becomes D:\out\roads. A blank parameter does
        /// nothing.
        /// </summary>
        public virtual ICommand ChangeDataStoreCommand
        {
            get
            {
                if (_changeDataStoreCommand == null)
                {
                    _changeDataStoreCommand = new RelayCommand
                    (
                        (p) =>
                        {
                            // -> Apply
                            var newWorkspacePath = p as String;
                            if (!String.IsNullOrWhiteSpace(newWorkspacePath))
                            {
                                var datasetType = DatasetHelpers.ClassifyPath(newWorkspacePath);
                                var datasetName = "";
                                // Reads DataSource.PathKind, so this assumes the layer has a
                                // current path.
                                if (DataSource.PathKind == Severity.LocalDatabase)
                                {
                                    if (datasetType == Severity.LocalDatabase)
                                    {
                                        datasetName = DataSource.Name;
                                    }
                                    else
                                    {
                                        datasetName = System.IO.Path.GetFileNameWithoutExtension(DataSource.FullPath);
                                    }
                                }
                                else
                                {
                                    datasetName = System.IO.Path.GetFileNameWithoutExtension(DataSource.FullPath);
                                }
                                
                                ExecuteLongOperation(async () =>
                                {
                                    await Tool.SetFullPath(TocElement, System.IO.Path.Combine(newWorkspacePath, datasetName), TocElement.SearchToken);
                                    TocElement.SearchMode = SearchMode.Replaced;
                                    Application.Current.Dispatcher.Invoke(new Action(TocElement.RefreshSearch));
                                }
                                );
                            }
                        },
                        (_) =>
                        {
                            return !IsGroupLayer && !SearchInProgress;
                        }
                    );
                }
                return _changeDataStoreCommand;
            }
        }

        /// <summary>
        /// A true parameter counts the statistic before copying. The command is enabled only for a
        /// valid, idle leaf.
        /// </summary>
        public ICommand CopyPathCommand
        {
            get
            {
                if (_copyPathCommand == null)
                {
                    _copyPathCommand = new RelayCommand
                    (
                        (p) =>
                        {
                            switch (p as Boolean?)
                            {
                                case true:
                                    StatisticsManager.IncreaseValue(Tool.Name, StatisticsPropertyType.CopyPathSelectedExecuted);
                                    break;
                                default: break;
                            }
                            // Copies the workspace root rather than the full dataset path, then
                            // refreshes bindings.
                            Clipboard.SetText(WorkspacePath);
                            OnPropertyChanged(string.Empty);
                        },
                        (_) =>
                        {
                            return !IsGroupLayer && IsValid && !SearchInProgress;
                        }
                    );
                }
                return _copyPathCommand;
            }
        }

        /// <summary>
        /// Treats the clipboard text as a new workspace and keeps the dataset name, using the same
        /// naming rule as ChangeDataStoreCommand. Empty or whitespace clipboard text does nothing.
        /// </summary>
        public virtual ICommand PastePathCommand
        {
            get
            {
                if (_pastePathCommand == null)
                {
                    _pastePathCommand = new RelayCommand
                    (
                        (p) =>
                        {
                            if (SearchInProgress)
                            {
                                return;
                            }

                            switch (p as Boolean?)
                            {
                                case true:
                                    StatisticsManager.IncreaseValue(Tool.Name, StatisticsPropertyType.PastePathTocElementExecuted);
                                    break;
                                default: break;
                            }

                            var workspacePath = Clipboard.GetText();

                            if (String.IsNullOrWhiteSpace(workspacePath))
                            {
                                return;
                            }
                            var datasetType = DatasetHelpers.ClassifyPath(workspacePath);
                            var datasetName = "";
                            if (DataSource.PathKind == Severity.LocalDatabase)
                            {
                                if (datasetType == Severity.LocalDatabase)
                                {
                                    datasetName = DataSource.Name;
                                }
                                else
                                {
                                    datasetName = System.IO.Path.GetFileNameWithoutExtension(DataSource.FullPath);
                                }
                            }
                            else
                            {
                                datasetName = System.IO.Path.GetFileNameWithoutExtension(DataSource.FullPath);
                            }
                            ExecuteLongOperation(async () =>
                            {
                                await Tool.SetFullPath(TocElement, System.IO.Path.Combine(workspacePath, datasetName), TocElement.SearchToken);
                                TocElement.SearchMode = SearchMode.Replaced;
                                Application.Current.Dispatcher.Invoke(new Action(TocElement.RefreshSearch));
                            }
                            );
                        },
                        (_) =>
                        {
                            // Clipboard.ContainsText is checked each time WPF re-queries
                            // CanExecute, so the command is enabled only while text is on the
                            // clipboard.
                            return !IsGroupLayer && Clipboard.ContainsText() && !SearchInProgress;
                        }
                    );
                }
                return _pastePathCommand;
            }
        }

        /// <summary>
        /// Runs the tool's search with false for its second argument, and only for a valid, idle
        /// leaf. A true parameter counts the statistic first.
        /// </summary>
        public virtual ICommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                {
                    _searchCommand = new RelayCommand
                    (
                        (p) =>
                        {
                            if (NeedFix || SearchInProgress)
                            {
                                return;
                            }

                            switch (p as Boolean?)
                            {
                                case true:
                                    StatisticsManager.IncreaseValue(Tool.Name, StatisticsPropertyType.SearchTocElementExecuted);
                                    break;
                                default: break;
                            }
                            ExecuteLongOperation
                            (
                                async () =>
                                {
                                    await Tool.Search(TocElement, false, null, null);
                                    // Called after the search awaits, and before
                                    // ExecuteLongOperation clears SearchInProgress and refreshes
                                    // the element.
                                    TocElement.StopSearching();
                                }
                            );
                        },
                        (_) =>
                        {
                            return !IsGroupLayer && !NeedFix && !SearchInProgress;
                        }
                    );
                }
                return _searchCommand;
            }
        }

        /// <summary>
        /// The counterpart of SearchCommand for invalid layers: it calls Tool.Search with true and
        /// is enabled only while NeedFix holds. Unlike SearchCommand, it makes no StopSearching
        /// call afterwards.
        /// </summary>
        public virtual ICommand FixCommand
        {
            get
            {
                if (_fixCommand == null)
                {
                    _fixCommand = new RelayCommand
                    (
                        (p) =>
                        {
                            if (!NeedFix || SearchInProgress)
                            {
                                return;
                            }

                            switch (p as Boolean?)
                            {
                                case true:
                                    StatisticsManager.IncreaseValue(Tool.Name, StatisticsPropertyType.FixTocElementExecuted);
                                    break;
                                default: break;
                            }
                            ExecuteLongOperation(() => Tool.Search(TocElement, true, null, null));
                        },
                        (_) =>
                        {
                            return !IsGroupLayer && NeedFix && !SearchInProgress;
                        }
                    );
                }
                return _fixCommand;
            }
        }

        /// <summary>
        /// Clears the flag first so bindings update at once, then asks the layer to stop. Any
        /// exception from either step is caught and ignored. Dispose calls this with false, so no
        /// statistic is counted then.
        /// </summary>
        public virtual ICommand StopSearchingCommand
        {
            get
            {
                if (_stopSearchingCommand == null)
                {
                    _stopSearchingCommand = new RelayCommand
                    (
                        (p) =>
                        {
                            switch (p as Boolean?)
                            {
                                case true:
                                    StatisticsManager.IncreaseValue(Tool.Name, StatisticsPropertyType.StopSearchingTocElementExecuted);
                                    break;
                                default: break;
                            }
                            try
                            {
                                SearchInProgress = false;
                                TocElement.StopSearching();
                            }
                            catch
                            {

                            }
                        },
                        (_) =>
                        {
                            return !IsGroupLayer && SearchInProgress;
                        }
                    );
                }
                return _stopSearchingCommand;
            }
        }

        /// <summary>
        /// Runs synchronously: it stops any search, restores the original path, clears SearchMode
        /// and refreshes. After this, NeedReset and IsChanged are both false.
        /// </summary>
        public virtual ICommand ResetCommand
        {
            get
            {
                if (_resetCommand == null)
                {
                    _resetCommand = new RelayCommand
                    (
                        (p) =>
                        {
                            switch (p as Boolean?)
                            {
                                case true:
                                    StatisticsManager.IncreaseValue(Tool.Name, StatisticsPropertyType.ResetTocElementExecuted);
                                    break;
                                default: break;
                            }
                            TocElement.StopSearching();
                            TocElement.Path = TocElement.SearchFilter.DataSource;
                            TocElement.SearchMode = null;
                            UpdateElement();
                        },
                        (_) =>
                        {
                            return !IsGroupLayer && NeedReset && !SearchInProgress;
                        }
                    );
                }
                return _resetCommand;
            }
        }

        #endregion

        #region Public Methods

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// An empty hook for subclasses that subscribe to child events. Dispose(Boolean) calls it
        /// once, on the first disposal.
        /// </summary>
        public virtual void UnsubscribeFromChildrenEvents()
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Runs an operation in the background and returns before that operation completes. If a
        /// search is already running it returns without queuing anything, so a second command
        /// cannot overlap the first. The flag is raised before queuing so every command's
        /// CanExecute turns false at once.
        /// </summary>
        protected void ExecuteLongOperation(Func<Task> operation)
        {
            if (SearchInProgress)
            {
                return;
            }

            SearchInProgress = true;
            OnPropertyChanged(string.Empty);
            // The returned task is discarded, so the caller never sees exceptions from the
            // operation. The finally block still clears the flag and refreshes the element when
            // the operation fails.
            _ = QueuedTask.Run
            (
                async () =>
                {
                    try
                    {
                        await operation();
                    }
                    finally
                    {
                        SearchInProgress = false;
                        UpdateElement();
                    }
                }
            );
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The first call stops any running search and lets subclasses unsubscribe. The handler
        /// removal runs on every call with disposing true; removing a delegate that is no longer
        /// subscribed has no effect.
        /// </summary>
        private void Dispose(Boolean disposing)
        {
            if (_disposed == false)
            {
                _disposed = true;
                StopSearchingCommand.Execute(false);
                UnsubscribeFromChildrenEvents();
            }

            if (disposing)
            {
                TocElement.SearchFilter.SourceItems.CollectionChanged -= FoundDataSources_CollectionChanged;
            }
        }

        /// <summary>
        /// Performs the same workspace change as ChangeDataStoreCommand without going through a
        /// command. The only guard against a running search is the one inside ExecuteLongOperation,
        /// and it assumes DataSource is not null.
        /// </summary>
        public void DoChangeDataSource(String newWorkspacePath)
        {
            if (String.IsNullOrWhiteSpace(newWorkspacePath))
            {
                return;
            }

            var datasetType = DatasetHelpers.ClassifyPath(newWorkspacePath);
            var datasetName = "";
            if (DataSource.PathKind == Severity.LocalDatabase)
            {
                if (datasetType == Severity.LocalDatabase)
                {
                    datasetName = DataSource.Name;
                }
                else
                {
                    datasetName = System.IO.Path.GetFileNameWithoutExtension(DataSource.FullPath);
                }
            }
            else
            {
                datasetName = System.IO.Path.GetFileNameWithoutExtension(DataSource.FullPath);
            }

            ExecuteLongOperation
            (
                async () =>
                {
                    await Tool.SetFullPath(TocElement, System.IO.Path.Combine(newWorkspacePath, datasetName), TocElement.SearchToken);
                    TocElement.SearchMode = SearchMode.Replaced;
                    Application.Current.Dispatcher.Invoke(new Action(TocElement.RefreshSearch));
                }
            );
        }

        /// <summary>
        /// Counted under the paste-path statistic. It passes default(CancellationToken), which
        /// never signals, so the layer's SearchToken cannot cancel this change.
        /// </summary>
        private void DoManualChangePath(String value)
        {
            StatisticsManager.IncreaseValue(Tool.Name, StatisticsPropertyType.PastePathTocElementExecuted);

            ExecuteLongOperation
            (
                async () =>
                {
                    await Tool.SetFullPath(TocElement, value, default(CancellationToken));
                    TocElement.SearchMode = SearchMode.Replaced;
                    Application.Current.Dispatcher.Invoke(new Action(TocElement.RefreshSearch));
                }
            );
        }

        /// <summary>
        /// A path picked from the changes history is assigned directly, without SetFullPath, and
        /// marked as Selected. The history popup is then closed and the element refreshed.
        /// </summary>
        private void OnChangesHistoryDataSourceSelected(Object sender, DataSourcePath dataSource)
        {
            TocElement.Path = dataSource;
            TocElement.SearchMode = SearchMode.Selected;
            Application.Current.Dispatcher.Invoke(new Action(TocElement.RefreshSearch));
            ChangesHistoryPopupOpen = false;
            UpdateElement();
        }

        /// <summary>
        /// Refreshes bindings so FoundItemsCount and ShowFoundItemsCounter follow the search
        /// results as they arrive.
        /// </summary>
        private void FoundDataSources_CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("");
            OnPropertyChanged("");
        }

        /// <summary>
        /// Internal so that other view models in the assembly can force a refresh of this entry's
        /// bindings.
        /// </summary>
        internal void UpdateElement()
        {
            OnPropertyChanged("");
            OnPropertyChanged(string.Empty);
        }

        #endregion
    }
}
