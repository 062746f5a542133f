/*
 * Finds the layers and standalone tables of the active map, searches for replacement data sources
 * for them, and rewrites their CIM data connections. GetTocElements and Execute pass map members
 * through GetDataConnFromLayers, which builds LayerNode trees on the main CIM thread, and then
 * through GetTocElementsFromDataConnections, which turns those nodes into SearchableLayer trees.
 * Search wraps RunSearch between BeforeSearch and AfterSearch, and AfterSearch may store the first
 * sibling result through SetFullPath. ExecuteApplyCommand and ApplyScheme then act on the chosen
 * paths and record statistics. Ranking comparers live in a static dictionary keyed by full path
 * and shared by every instance.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Extensions;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using Microsoft.Win32;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GroupLayer = ArcGIS.Desktop.Mapping.GroupLayer;

namespace SoldeVik.TelroDor.Tools.DataSourceManager {

    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = false)]
    public sealed partial class DataSourceManagerTool : CategorizedComponent {

        /// <summary>
        /// Backing delegate for StateChanged; the tool is subscribed to ActiveMapViewChangedEvent
        /// only while this holds at least one handler.
        /// </summary>
        private EventHandler _stateChangedHandler;
        public event EventHandler StateChanged {
            add {
                // The null check comes before the combine, so the map view event is subscribed
                // once, when the first handler is added.
                if (_stateChangedHandler == null)
                    ActiveMapViewChangedEvent.Subscribe(ActiveMapViewChangedHandler, false);
                _stateChangedHandler = (EventHandler)Delegate.Combine(_stateChangedHandler, value);
            }
            remove {
                _stateChangedHandler = (EventHandler)Delegate.Remove(_stateChangedHandler, value);
                // Once the last handler is removed, the map view subscription is dropped as well.
                if (_stateChangedHandler == null)
                    ActiveMapViewChangedEvent.Unsubscribe(ActiveMapViewChangedHandler);
            }
        }
        /// <summary>
        /// Any change of the active map view is reported as a state change, which lets listeners
        /// re-read IsAvailable and GetMapName.
        /// </summary>
        private void ActiveMapViewChangedHandler(ActiveMapViewChangedEventArgs args) => RaiseStateChangedEvent();
        private void RaiseStateChangedEvent() => _stateChangedHandler?.Invoke(this, EventArgs.Empty);

        #region Customizable properties

        [CustomizableProperty(typeof(DocumentCheckOption), 0)]
        public DocumentCheckOption AutoCheckDataSource {
            get; set;
        }

        /// <summary>
        /// The attribute declares a minimum of 1 and a default of 3 for this setting.
        /// </summary>
        [CustomizableProperty((object)null, Min = 1, DefaultValue = 3)]
        public int SearchDepth {
            get; set;
        }

        [CustomizableProperty(true)]
        public bool SearchFolderConnections {
            get; set;
        }

        [CustomizableProperty(true)]
        public bool SearchInSiblingsFolders {
            get; set;
        }

        [CustomizableProperty(typeof(DataSourceFolder), 1)]
        public DataSourceFolder StartDirectory {
            get; set;
        }

        #endregion

        /// <summary>
        /// Static, so comparers outlive the tool instance and are shared across instances; keys use
        /// the default case-sensitive string comparison of FullPath.
        /// </summary>
        private static readonly Dictionary<string, DataSourceComparer> _comparers = new();

        public bool IsAvailable =>
            MapView.Active?.Map != null;

        public string GetMapName() =>
            MapView.Active?.Map.Name;

        #region Ranking comparer

        /// <summary>
        /// Returns null when no comparer has yet been created for this path by GetRankingComparer.
        /// </summary>
        public static DataSourceComparer GetComparer(string path) {
            _comparers.TryGetValue(path, out var comparer);
            return comparer;
        }

        /// <summary>
        /// Creates a comparer on first request and caches it, so later calls with the same FullPath
        /// return that same instance even if the other fields of dataSource differ.
        /// </summary>
        public DataSourceComparer GetRankingComparer(DataSourcePath dataSource) {
            var path = dataSource.FullPath;
            if (!_comparers.TryGetValue(path, out var comparer))
                _comparers[path] = comparer = new(dataSource);
            return comparer;
        }

        #endregion

        #region Apply command (replacement with paths coming from a dialog)

        /// <summary>
        /// A disabled license throws rather than returning. Each replacement is applied in order;
        /// one failure is logged and recorded as a Failure run result without stopping the loop. An
        /// element that is not changeable, or whose change returns false, records no statistics.
        /// </summary>
        public async Task ExecuteApplyCommand(IReadOnlyList<Tuple<SearchableLayer, SearchMode?>> dataSourceReplacements) {
            if (!LicenseManager.Instance.IsFeatureEnabled(Resources.Resource.DataSourceManagerFeature, true))
                throw new InvalidDataException(Resources.Resource.DataSourceManagerInvalidSearch);

            var count = (uint)dataSourceReplacements.Count;
            var dlg = new ProgressDialog(Resources.Resource.DataSourceManagerApply, Resources.Resource.DataSourceManagerApplyMessage, count, false);
            // The using declaration disposes the progressor source when the method returns.
            using var source = new CancelableProgressorSource(dlg);
            source.Progressor.Max = count;
            dlg.Show();

            foreach ((var tocElement, var changeType) in dataSourceReplacements) {
                if (!tocElement.IsChangeable)
                    continue;
                try {
                    source.Status = tocElement.Name;
                    // The element's PathName is the new data source; success marks it changed and
                    // records the change type, with a null type counted as Manual.
                    if (await ChangeMapMemberDataSourceAsync(tocElement.Layer, tocElement.PathName, source.Progressor)) {
                        tocElement.MarkChanged();
                        StatisticsManager.SetValue(Name, StatisticsPropertyType.RunResult, RunResultType.Success);
                        StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.ChangedDatasources);
                        StatisticsManager.SetValue(Name, StatisticsPropertyType.DatasourceChangedBy, changeType.GetValueOrDefault(SearchMode.Manual));
                    }
                } catch (Exception e) {
                    Log.Error(e, string.Concat(Resources.Resource.DataSourceManagerApplyErrorPrefix, tocElement.Name, Resources.Resource.DataSourceManagerApplyErrorSuffix));
                    StatisticsManager.SetValue(Name, StatisticsPropertyType.RunResult, RunResultType.Failure);
                }
            }
        }

        #endregion

        // The map view initialised check (DSMAutoCheckerModule): a source is searched for each broken layer and table
        // of the map and the first one found is applied, as the window's search and apply do.
        public async Task Execute(Map map, bool isAuto) {
            // The flattened lists include members nested in group layers, and only members whose
            // connection status is Broken are kept.
            var broken = map.GetLayersAsFlattenedList().Cast<MapMember>().Concat(map.GetStandaloneTablesAsFlattenedList())
                .Where(m => m.ConnectionStatus == ConnectionStatus.Broken).ToList();
            var tocElements = await GetTocElementsFromDataConnections(await GetDataConnFromLayers(broken));
            foreach (var tocElement in tocElements)
                await Search(tocElement, forceSearch: true);
            // Each element's SearchMode, set to Search by AfterSearch when a source was found, is
            // passed on as the change type for the statistics.
            await ExecuteApplyCommand(tocElements.Select(e => Tuple.Create(e, e.SearchMode)).ToList());
        }

        #region Find elements in TOC

        /// <summary>
        /// Returns null both when there is no active map and when building fails, so callers must
        /// tell null apart from an empty list.
        /// </summary>
        public async Task<IReadOnlyList<SearchableLayer>> GetTocElements() {
            var map = MapView.Active?.Map;
            if (map == null)
                return null;

            try {
                var layers = map.Layers.Cast<MapMember>().Concat(map.StandaloneTables).ToList(); // a group layer brings its own layers and tables
                var dataConnections = await GetDataConnFromLayers(layers);
                Log.Debug("{0}", Resources.Resource.DataSourceManagerLogLayerStart + string.Join(Resources.Resource.SearchDataSourceCompleteList, dataConnections.Select(d => d?.MapMember?.Name)));

                var tocElements = await GetTocElementsFromDataConnections(dataConnections);
                Log.Debug("{0}", Resources.Resource.DataSourceManagerLogLayerFinished + string.Join(Resources.Resource.SearchDataSourceCompleteList, tocElements.Select(d => d.Name)));

                return tocElements;
            } catch (Exception e) {
                Log.Error(e, Resources.Resource.DataSourceManagerGetTocElementsError);
                return null;
            }
        }

        /// <returns>List of all connections</returns>
        private async Task<IReadOnlyList<LayerNode>> GetDataConnFromLayers<T>(IReadOnlyList<T> esriLayers) where T : MapMember =>
            await QueuedTask.Run(async () => {
                var elements = new List<LayerNode>();

                // The cast lets one loop body handle layers and standalone tables alike.
                foreach (var esriLayer in esriLayers.Cast<MapMember>()) {
                    var connection = esriLayer.GetDataConnection();
                    var layerType = (esriLayer as Layer)?.MapLayerType;

                    if (esriLayer is GraphicsLayer)
                        continue;
                    if (layerType == MapLayerType.BasemapBackground || layerType == MapLayerType.BasemapTopReference)
                        continue;

                    if (esriLayer is GroupLayer groupLayer) {
                        var layerConnections = await GetDataConnFromLayers(groupLayer.Layers);
                        var tableConnections = await GetDataConnFromLayers(groupLayer.StandaloneTables);
                        elements.Add(new LayerNode(connection, esriLayer, layerConnections.Concat(tableConnections)));
                        continue;
                    }

                    // These defaults remain when the lookup below throws, so a failing member is
                    // still added with an Unknown workspace type.
                    var workspaceType = Severity.Unknown;
                    var connectionString = string.Empty;
                    var databaseName = string.Empty;
                    try {
                        var dataset = esriLayer.GetDataset();
                        if (dataset != null) {
                            // When a dataset is returned, its workspace path and datastore are the
                            // source of the node's details.
                            connectionString = dataset.GetWorkspacePath();
                            using var datastore = dataset.GetDatastore();
                            if (datastore != null) {
                                workspaceType = datastore.GetDatastoreKind();
                                var profile = datastore.GetDatastorePath();
                                if (profile != null)
                                    databaseName = profile;
                            }
                        } else {
                            // When no dataset is returned, the workspace location is read from the
                            // CIM connection and classified by its path string alone.
                            connectionString = FileTools.GetWorkspaceLocation(connection);
                            workspaceType = DatasetHelpers.ClassifyPath(connectionString);
                        }
                    } catch (Exception e) {
                        Log.Error(e.Message);
                        Log.Error(e.StackTrace);
                    }
                    elements.Add(new LayerNode(connection, esriLayer, workspaceType, databaseName, connectionString));
                }
                return elements;
            });

        /// <summary>
        /// Nodes without a map member are skipped, and a node that throws is logged and left out,
        /// so the result can be shorter than the input. Group nodes become elements with empty
        /// names that hold their converted children; leaf nodes are classified as feature layer,
        /// raster layer or table.
        /// </summary>
        private static async Task<IReadOnlyList<SearchableLayer>> GetTocElementsFromDataConnections(IEnumerable<LayerNode> dataConnections) {
            var tocElements = new List<SearchableLayer>();

            foreach (var dataConnection in dataConnections) {
                if (dataConnection.MapMember == null)
                    continue;
                try {
                    // A non-null ChildNodes marks a group node; its children are converted
                    // recursively before the group element is added.
                    if (dataConnection.ChildNodes != null) {
                        var children = await GetTocElementsFromDataConnections(dataConnection.ChildNodes);
                        var groupElement = new SearchableLayer(dataConnection.MapMember, dataConnection.DataConnection, string.Empty, null, "");
                        groupElement.Children = new(children);
                        tocElements.Add(groupElement);
                        continue;
                    }

                    var mapMember = dataConnection.MapMember;
                    // GetDefinition must run on the main CIM thread; members that are not layers,
                    // such as standalone tables, yield a null definition.
                    var layerDefinition = await QueuedTask.Run(() => {
                        if (mapMember is not Layer layer) return null;
                        return layer.GetDefinition();
                    });

                    var tocElement = new SearchableLayer(mapMember, dataConnection.DataConnection, dataConnection.DatasetName, dataConnection.dsType, dataConnection.DatasetDefinition);
                    // Terrain, parcel fabric and topology layers are recognised by their CIM
                    // definition and counted as feature layers along with BasicFeatureLayer.
                    tocElement.IsFeatureLayer = mapMember is BasicFeatureLayer ||
                        layerDefinition is CIMTerrainLayer || layerDefinition is CIMParcelFabricLayer ||
                        layerDefinition is CIMTopologyLayer;
                    tocElement.IsRasterLayer = mapMember is BasicRasterLayer || mapMember is MosaicLayer;
                    tocElement.IsTable = mapMember is StandaloneTable;
                    tocElements.Add(tocElement);
                } catch (Exception e) {
                    Log.Error(e, Resources.Resource.DataSourceManagerLogLayerTocElementsError1);
                }
            }
            return tocElements;
        }

        #endregion

        #region Statistics

        /// <summary>
        /// Creates a fresh tool instance and compares each customizable property with the default
        /// declared in its attribute, recording only those that differ. Example: a SearchDepth of 3
        /// equals the declared default and is not recorded, while 5 is recorded.
        /// </summary>
        public void WriteCustomizationStatisticProperties() {
            var type = typeof(DataSourceManagerTool);
            var customization = Activator.CreateInstance<DataSourceManagerTool>();

            // Equals compares the property value with the boxed attribute default, so a default of
            // another runtime type counts as different.
            if (!customization.AutoCheckDataSource.Equals(GetCustomizableAttribute(nameof(AutoCheckDataSource))))
                StatisticsManager.SetValue(Name, StatisticsPropertyType.CustomizeSettingsAutoCheck, customization.AutoCheckDataSource);
            if (!customization.SearchDepth.Equals(GetCustomizableAttribute(nameof(SearchDepth))))
                StatisticsManager.SetValue(Name, StatisticsPropertyType.CustomizeSettingsSearchDepth, customization.SearchDepth);
            if (!customization.SearchFolderConnections.Equals(GetCustomizableAttribute(nameof(SearchFolderConnections))))
                StatisticsManager.SetValue(Name, StatisticsPropertyType.CustomizeSettingsFolderConnections, customization.SearchFolderConnections);
            if (!customization.SearchInSiblingsFolders.Equals(GetCustomizableAttribute(nameof(SearchInSiblingsFolders))))
                StatisticsManager.SetValue(Name, StatisticsPropertyType.CustomizeSettingsSiblings, customization.SearchInSiblingsFolders);
            if (!customization.StartDirectory.Equals(GetCustomizableAttribute(nameof(StartDirectory))))
                StatisticsManager.SetValue(Name, StatisticsPropertyType.CustomizeSettingsPriorityFolder, customization.StartDirectory);

            // Reads the CustomizablePropertyAttribute of the named public property by reflection
            // and returns its DefaultValue.
            object GetCustomizableAttribute(string memberName) =>
                ((CustomizablePropertyAttribute)Attribute.GetCustomAttribute(type.GetProperty(memberName), typeof(CustomizablePropertyAttribute))).DefaultValue;
        }

        #endregion

        #region Run

        /// <summary>Apply scheme</summary>
        /// <param name="schemeFilePath">Scheme file path</param>
        /// <param name="tocElements">Elements to change</param>
        /// <returns>Number of changes</returns>
        public async Task<int> ApplyScheme(string schemeFilePath, IReadOnlyList<SearchableLayer> tocElements) {
            // Returns -1 when the scheme license is off or the scheme is empty, distinct from 0,
            // which means no element matched.
            if (!LicenseManager.Instance.IsFeatureEnabled(Resources.Resource.DataSourceManagerSchemeFeature, false))
                return -1;
            StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.SchemeLoaded);

            var count = (uint)tocElements.Count;

            // Read scheme file
            var scheme = DatasourceNode.EnumerateDatasources(DatasourceNode.LoadDatasources(schemeFilePath)).ToList();
            if (scheme.Count <= 0)
                return -1;

            // Build dictionary
            var schemeHash = scheme.Distinct()
                .GroupBy(x => x.CurrentDatasource).Select(x => x.First())
                .ToDictionary(x => x.CurrentDatasource, x => x.Datasource, StringComparer.OrdinalIgnoreCase);

            // The dictionary built above maps each current source to its replacement, ignoring
            // case; when the scheme lists a current source more than once, the first entry wins,
            // so duplicates never make ToDictionary throw.
            var dlg = new ProgressDialog(Resources.Resource.DataSourceManagerApply, Resources.Resource.DataSourceManagerApplyMessage, count, false);
            // Not in a using statement; the finally block below disposes it together with the
            // dialog.
            var source = new CancelableProgressorSource(dlg);
            source.Progressor.Max = count;
            dlg.Show();

            var searchedElementCount = 0;
            try {
                try {
                    foreach (var tocElement in tocElements) {
                        // Elements without a path or without a scheme entry for their full path
                        // are skipped.
                        if (!schemeHash.TryGetValue(tocElement.Path?.FullPath ?? string.Empty, out var newPath))
                            continue;
                        source.Status = tocElement.Name;

                        // SetFullPath only updates the element's Path; the map itself is not
                        // changed here, so the new source takes effect only when it is later
                        // applied.
                        await SetFullPath(tocElement, newPath, source.CancellationTokenSource.Token);
                        tocElement.SearchMode = SearchMode.Manual;
                        // RefreshSearch is marshalled onto the WPF dispatcher thread, so the
                        // element's display is refreshed on the UI thread.
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(tocElement.RefreshSearch));

                        // Counts elements whose path was set from the scheme, not data connections
                        // changed on the map.
                        searchedElementCount++;
                    }
                } catch (Exception e) {
                    // An exception, including cancellation through the dialog's token, stops the
                    // loop and returns the count so far; the finally block still hides and
                    // disposes the dialog.
                    Log.Error(Resources.Resource.DataSourceManagerSchemeError + e);
                    return searchedElementCount;
                }
            } finally {
                dlg.Hide();
                dlg.Dispose();
                source.Dispose();
            }
            return searchedElementCount;
        }

        /// <summary>
        /// Resets the element's search state and result count and marks it as searching; when it
        /// has no SearchTask, only those flags are reset. searchParams is stored as the task's
        /// Handler before its earlier items are cleared.
        /// </summary>
        private void BeforeSearch(SearchableLayer tocElement, LayerSourceInfo? searchParams) {
            Log.Debug("{0}", Resources.Resource.DataSourceManagerBeforeSearch);
            if (tocElement == null)
                return;

            tocElement.BeginSearch();
            tocElement.ResultCount = 0;
            tocElement.IsSearching = true;

            if (tocElement.SearchTask == null)
                return;

            tocElement.SearchTask.Handler = searchParams;
            tocElement.SearchTask.IsActive = true;
            tocElement.SearchTask.ClearItems();
        }

        /// <summary>
        /// Clears the searching flag; only when setNewAutoDataSource is true is the first sibling
        /// result stored as the new path, so the order of Siblings decides which source wins.
        /// SearchMode.Search marks the path as found by search, as opposed to Manual.
        /// </summary>
        private async Task AfterSearch(SearchableLayer tocElement, bool setNewAutoDataSource) {
            Log.Debug("{0}", Resources.Resource.DataSourceManagerLogChanged);
            if (tocElement == null)
                return;

            tocElement.IsSearching = false;
            tocElement.ResultCount = 0;

            if (!setNewAutoDataSource)
                return;

            var newDataSource = tocElement.SearchTask.Siblings.FirstOrDefault();
            if (newDataSource == null)
                return;

            await SetFullPath(tocElement, newDataSource.FullPath, tocElement.SearchToken);
            tocElement.SearchMode = SearchMode.Search;
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(tocElement.RefreshSearch));
        }

        /// <param name="tocElement">Element to change</param>
        /// <param name="forceSearch">User ForceSearch flag</param>
        /// <param name="searchParams">Search params</param>
        public async Task Search(SearchableLayer tocElement, bool forceSearch, LayerSourceInfo? searchParams = null, IEnumerable<MapMemberItem3>? searchTasks = null) {
            Log.Debug("{0}", Resources.Resource.DataSourceManagerSearch);

            try {
                // The finally block makes AfterSearch run even when RunSearch throws, so
                // IsSearching is cleared on failure too; forceSearch decides whether a found
                // source is stored.
                BeforeSearch(tocElement, searchParams);
                await RunSearch(tocElement.SearchTask, tocElement.SearchToken);
            } finally {
                StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.DatasourceSearchTime);
                await AfterSearch(tocElement, forceSearch);
            }
        }

        /// <summary>
        /// A null path is ignored. On the main CIM thread the path is resolved into a
        /// DataSourcePath: an existing source takes its workspace kind and database path from its
        /// datastore, while a missing one is split into directory and name and classified by its
        /// directory. Path is assigned only after the final cancellation check, so cancelling
        /// leaves the previous Path in place.
        /// </summary>
        public async Task SetFullPath(SearchableLayer tocElement, string fullPath, CancellationToken cancelToken = default) {
            if (fullPath == null)
                return;

            await QueuedTask.Run(() => {
                cancelToken.ThrowIfCancellationRequested();

                var databaseName = string.Empty;
                var exists = DatasetUtilities.TryGetDatasetSource(fullPath, out var dataStore, out var featureDatasetDef, out var datasetName);
                cancelToken.ThrowIfCancellationRequested();

                string directory;
                Severity workspaceType;
                if (exists) {
                    workspaceType = dataStore.GetDatastoreKind();
                    databaseName = dataStore.GetDatastorePath();
                    // Item1 of the split is the directory part of the path.
                    directory = PathSplitter.Split(fullPath).Item1;
                    // exists is reassigned here, so the DataSourcePath built below records whether
                    // the dataset itself could be opened, not only its datastore.
                    exists = DatasetHelpers.TryGetDataset(tocElement.Layer, fullPath, out var dataset, true);
                    cancelToken.ThrowIfCancellationRequested();

                    if (exists) {
                        // A feature class that belongs to a feature dataset not already named in
                        // the path gets that feature dataset added to its directory.
                        if (dataset is FeatureClass featureClass && featureDatasetDef == null) {
                            var featureDatasetName = featureClass.GetFeatureDataset()?.GetName();
                            if (!string.IsNullOrEmpty(featureDatasetName))
                                directory = Path.Combine(directory, featureDatasetName);
                        }
                        if (dataset != null)
                            datasetName = dataset.GetName();
                    }

                    // File-system feature layers need the shapefile extension on the dataset name;
                    // for example, a name "roads" has DatasetHelpers.ShpExtension appended, while
                    // a name that already ends with it is left as it is.
                    if (workspaceType == Severity.FileSystem && tocElement.Layer is FeatureLayer &&
                        !datasetName.EndsWith(DatasetHelpers.ShpExtension))
                        datasetName = string.Concat(datasetName, DatasetHelpers.ShpExtension);
                } else {
                    (directory, datasetName) = PathSplitter.Split(fullPath);
                    workspaceType = DatasetHelpers.ClassifyPath(directory);
                }

                var dataSource = new DataSourcePath(directory, datasetName, databaseName, workspaceType, exists);
                cancelToken.ThrowIfCancellationRequested();
                tocElement.Path = dataSource;
            });
        }

        #endregion

        #region ChangeDataSource

        /// <summary>Updates the MapMember WorkspacePath</summary>
        /// <param name="workspacePath">The new workspace path</param>
        public Task<bool> ChangeMapMemberWorkspace(MapMember mapMember, string workspacePath, CancelableProgressor progressor) =>
            QueuedTask.Run(() => {
                var dataConnection = mapMember.GetDataConnection();
                var workspaceName = FileTools.GetWorkspaceLocation(dataConnection);
                var dataset = FileTools.GetDatasetName(dataConnection);

                if (DatasetHelpers.ClassifyPath(workspaceName) != Severity.FileSystem ||
                    DatasetHelpers.ClassifyPath(workspacePath) != Severity.FileSystem)
                    dataset = DatasetHelpers.GetDatasetBaseName(Path.Combine(workspaceName, dataset));

                if (!DatasetHelpers.TryGetDataset(mapMember, Path.Combine(workspacePath, dataset), out var newDataset, true))
                    return false;

                return ChangeMapMemberDataSource(mapMember, newDataset.GetPath().LocalPath);
            }, progressor);

        /// <summary>Updates the MapMember DataSource</summary>
        /// <param name="dataSourcePath">The new data source</param>
        public bool ChangeMapMemberDataSource(MapMember mapMember, string dataSourcePath) {
            try {
                if (!DatasetUtilities.TryGetDatasetSource(dataSourcePath, out var datastore, out var featureDatasetDef, out var datasetName))
                    return false;
                if (string.IsNullOrEmpty(datasetName))
                    return false;

                var datasetType = MapMemberConnectionResolver.GetDataConnection(mapMember).GetDatasetType();
                var dataConnectionType = datastore.GetDatastoreKind();
                // Stays Custom for datastore kinds other than file-system, Enterprise and
                // LocalDatabase.
                var workspaceFactory = WorkspaceFactory.Custom;
                string workspace;

                if (dataConnectionType == Severity.FileSystem) {
                    FileSystemDatastoreType fileDatastoreType;
                    // In a file-system workspace, feature layers and tables are treated as
                    // shapefiles and every other member as a raster.
                    if (mapMember is BasicFeatureLayer || mapMember is StandaloneTable) {
                        workspaceFactory = WorkspaceFactory.Shapefile;
                        fileDatastoreType = FileSystemDatastoreType.Shapefile;
                    } else {
                        workspaceFactory = WorkspaceFactory.Raster;
                        fileDatastoreType = FileSystemDatastoreType.Raster;
                    }
                    // Rebuilds the connection string with the chosen file-system datastore type
                    // instead of reusing the datastore's own string.
                    workspace = new FileSystemDatastore(new FileSystemConnectionPath(datastore.GetPath(), fileDatastoreType)).GetConnectionString();
                } else {
                    // Database
                    if (dataConnectionType == Severity.Enterprise)
                        workspaceFactory = WorkspaceFactory.SDE;
                    else if (dataConnectionType == Severity.LocalDatabase)
                        workspaceFactory = WorkspaceFactory.FileGDB;
                    workspace = datastore.GetConnectionString();
                }

                CIMDataConnection dataConnection;
                // A path that passes through a feature dataset needs a feature dataset connection
                // naming it; otherwise a standard connection is enough.
                if (featureDatasetDef != null) {
                    var connection = new CIMFeatureDatasetDataConnection();
                    connection.WorkspaceConnectionString = workspace;
                    connection.FeatureDataset = featureDatasetDef.GetName();
                    connection.WorkspaceFactory = workspaceFactory;
                    connection.Dataset = datasetName;
                    connection.DatasetType = datasetType;
                    dataConnection = connection;
                } else {
                    var layerDataConnection = new CIMStandardDataConnection();
                    layerDataConnection.WorkspaceConnectionString = workspace;
                    layerDataConnection.WorkspaceFactory = workspaceFactory;
                    layerDataConnection.Dataset = datasetName;
                    layerDataConnection.DatasetType = datasetType;
                    dataConnection = layerDataConnection;
                }

                mapMember.SetDataConnection(dataConnection, true);

                // Clearing the display cache keeps the layer from drawing cached content of the
                // old source.
                if (mapMember is FeatureLayer layer)
                    layer.ClearDisplayCache();

                return true;
            } catch (Exception exc) {
                Log.Error(exc);
                return false;
            }
        }

        /// <summary>
        /// Updates the MapMember DataSource
        /// </summary>
        /// <param name="dataSourcePath">The new data source</param>
        public Task<bool> ChangeMapMemberDataSourceAsync(MapMember mapMember, string dataSourcePath, CancelableProgressor progressor) {
            // Runs the synchronous change on the main CIM thread, with the progressor attached to
            // the queued task.
            return QueuedTask.Run(() => ChangeMapMemberDataSource(mapMember, dataSourcePath), progressor);
        }

        #endregion

        #region Dialogs for FileOps

        /// <summary>File select dialog for replacement file.</summary>
        public string? ChangeDataSourceDialog() {
            // Filters for items that can be added to a map; returns null when the dialog is
            // cancelled.
            var returnElement = OpenChangeDataStoreDialog(ItemFilters.composite_addToMap);
            return returnElement?.Path;
        }

        public string? ChangeDataStoreDialog() {
            // Filters for workspaces of any kind; returns null when the dialog is cancelled.
            var returnElement = OpenChangeDataStoreDialog(ItemFilters.workspaces_all);
            return returnElement?.Path;
        }

        public string? LoadSchemeDialog() {
            var dlg = new OpenItemDialog {
                InitialLocation = Project.Current.HomeFolderPath, MultiSelect = false, Filter = Resources.Resource.DataSourceMangerLoadScheme
            };

            if (dlg.ShowDialog() != true)
                return null;
            // Single selection is enforced and the dialog returned true, so the first item is the
            // chosen scheme file.
            return dlg.Items.First().Path;
        }

        public Item? OpenChangeDataStoreDialog(string filter) {
            var fileDirectory = Project.Current.HomeFolderPath;
            // A home folder path that contains "FileSystemConnections" and ends with a backslash
            // is replaced by the first part that PathSplitter.Split returns, which then serves as
            // the initial location.
            if (fileDirectory.Contains("FileSystemConnections") && fileDirectory.EndsWith('\\'))
                fileDirectory = PathSplitter.Split(fileDirectory).Item1;

            var dlg = new OpenItemDialog {
                InitialLocation = fileDirectory, MultiSelect = false, Filter = filter, Title = Resources.Resource.DataSourceManagerChangeDataStore
            };

            if (dlg.ShowDialog() != true) return null;
            return dlg.Items.First();
        }

        /// <summary>
        /// Uses the Win32 save dialog with existence checks off, so a new file name can be typed;
        /// overwriting asks first, and cancelling returns null.
        /// </summary>
        public string? SaveSchemeDialog() {
            var dialog = new SaveFileDialog {
                OverwritePrompt = true,
                CheckPathExists = false,
                AddExtension = true,
                CheckFileExists = false,
                RestoreDirectory = true,
                Title = Resources.Resource.DataSourceManagerSaveScheme,
                DefaultExt = Resources.Resource.SchemeFileExtension,
                Filter = Resources.Resource.SchemeFileFilter
            };
            if (dialog.ShowDialog() != true)
                return null;
            return dialog.FileName;
        }

        #endregion

        /// <summary>
        /// Shows the message in the ArcGIS Pro message box; caption may be null.
        /// </summary>
        public void ShowEsriMessage(string message, string? caption) {
            ArcGIS.Desktop.Framework.Dialogs.MessageBox.Show(message, caption);
        }
    }
}
