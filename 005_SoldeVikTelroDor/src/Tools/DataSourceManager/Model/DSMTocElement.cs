/*
 * Wraps one map member (or one data source beneath it) as a tree node for reviewing and changing
 * data sources. The constructor builds a DSMDataSource from the CIM connection, loads that
 * source's stored change history and then builds child nodes from the map member. Nodes where
 * IsMapMember is true act as containers: search state, stop, apply and reset are passed down to
 * SubItems. Leaf nodes keep a pending ChangeDatasourceType and their own cancellation source, and
 * commit or roll back against ChangesHistory.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Internal.Core;
using ArcGIS.Desktop.Mapping;
using log4net;
using System;
using System.Linq;
using System.Threading;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.DataSourceManager.Model
{
    public partial class DSMTocElement
    {
        #region Private Members

        /// <summary>
        /// Replaced by Cancel after every cancellation, so a token taken earlier stays cancelled
        /// while later callers get a fresh one.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();
        private bool _searchInProgress;
        private MapMember _mapMember;
        private DSMDataSource _dataSourceItem;
        private System.Collections.ObjectModel.ObservableCollection<DSMTocElement> _subItems;
        /// <summary>
        /// Null means the node has no uncommitted data source change; Apply and Reset do nothing on
        /// a leaf while it is null.
        /// </summary>
        private DSMChangeType? _changeDatasourceType;
        private DSMChangesHistory _changesHistory;
        private DataSourceSearchTask _searchTask;
        private int _foundItemsCount;
        private bool _isTable;
        private bool _isFeatureLayer;
        private bool _isRaster;

        #endregion
        #region Constructors

        public DSMTocElement(MapMember mapMember, CIMDataConnection dataConnection, string wsProgId, DatastoreType? dsType = null, string datastorePath = "")
        {
            MapMember = mapMember;

            // When the connection yields no connection string, the node's own path is used
            // instead.
            var connectionString = dataConnection.ConnectionString();
            if (string.IsNullOrEmpty(connectionString))
                connectionString = GetPath();

            // For shapefile workspaces the connection string is made to end with
            // SearchNode.BACKSLASH, whether the member is a standalone table or a layer.
            if (dataConnection.GetWorkspaceFactory() == ArcGIS.Core.CIM.WorkspaceFactory.Shapefile)
            {
                if (mapMember is StandaloneTable)
                {
                    if (!connectionString.EndsWith(SearchNode.BACKSLASH))
                        connectionString = connectionString + SearchNode.BACKSLASH;
                }
                else
                {
                    if (!connectionString.EndsWith(SearchNode.BACKSLASH))
                        connectionString = connectionString + SearchNode.BACKSLASH;
                }
            }

            if (string.IsNullOrEmpty(datastorePath))
                datastorePath = dataConnection.DatastorePath();

            // For a feature dataset connection the dataset name is appended with Path.Combine, so
            // the source name points inside the dataset rather than at the workspace.
            var datasourceName = datastorePath;
            if (dataConnection is CIMFeatureDatasetDataConnection)
                datasourceName = System.IO.Path.Combine(datasourceName, ((CIMFeatureDatasetDataConnection)dataConnection).FeatureDataset);

            // A group layer always counts as a feature; any other member counts only while its
            // connection status is not Broken.
            var isFeature = mapMember is GroupLayer || mapMember?.ConnectionStatus != ConnectionStatus.Broken;
            DataSource = new DSMDataSource(datasourceName, connectionString, wsProgId, dsType, isFeature);
            // The history must exist before the children are built, because GetSubItems receives
            // it.
            ChangesHistory = new DSMChangesHistory(DataSource, DSMHistoryStorage.Current.GetChanges(DataSource));
            SubItems = mapMember.GetSubItems(ChangesHistory);
        }

        #endregion
        #region Properties

        public MapMember MapMember { get { return _mapMember; } set { _mapMember = value; } }
        public DSMDataSource DataSource { get { return _dataSourceItem; } set { _dataSourceItem = value; } }
        public System.Collections.ObjectModel.ObservableCollection<DSMTocElement> SubItems { get { return _subItems; } set { _subItems = value; } }

        public DatastoreType? DatastoreType { get { return DataSource.DatastoreType; } }
        public DSMChangeType? ChangeDatasourceType { get { return _changeDatasourceType; } set { _changeDatasourceType = value; } }
        public DSMChangesHistory ChangesHistory { get { return _changesHistory; } set { _changesHistory = value; } }
        public DataSourceSearchTask SearchTask { get { return _searchTask; } set { _searchTask = value; } }
        public int FoundItemsCount { get { return _foundItemsCount; } set { _foundItemsCount = value; } }
        public string DataSourceFullPath { get { return DataSource.TableName; } }
        /// <summary>
        /// Null and empty SubItems both report false.
        /// </summary>
        public bool HasSubItems
        {
            get
            {
                if (SubItems == null)
                    return false;

                return SubItems.Count() > 0;
            }
        }
        public bool IsValid
        {
            // Container nodes are always valid; a leaf is valid only while its data source exists.
            get { return IsMapMember || DataSource.Exists; }
        }
        public string Name
        {
            get { return MapMember.Name; }
        }
        public bool SearchInProgress
        {
            get
            {
                // For a container the stored flag is ignored and the state is true if any child is
                // still searching, so setting it on a container has no visible effect.
                if (IsMapMember)
                    return SubItems.Any(child => child.SearchInProgress == true);
                else
                    return _searchInProgress;
            }
            set
            {
                _searchInProgress = value;
            }
        }

        public CancellationToken CancellationToken { get { return _cts.Token; } }

        public SoldeVik.TelroDor.Objects.Geometry.GeometryType ShapeType { get { return MapMember.ToGeometryType(); } }

        public string OriginalDataSourceFullPath
        {
            get
            {
                if (ChangesHistory == null)
                    return null;

                return ChangesHistory.OriginalDataSourceFullPath;
            }
        }

        public bool IsTable { get { return _isTable; } set { _isTable = value; } }
        public bool IsFeatureLayer { get { return _isFeatureLayer; } set { _isFeatureLayer = value; } }
        public bool IsRaster { get { return _isRaster; } set { _isRaster = value; } }

        #endregion

        #region Public Methods

        public void Cancel()
        {
            // Cancel is signalled before Dispose so holders of the old token see the cancellation.
            _cts?.Cancel();
            _cts?.Dispose();
            _cts = new CancellationTokenSource();
        }

        public void StopSearching()
        {
            SearchInProgress = false;
            Cancel();

            // Leaves stop here; containers repeat the stop on every child.
            if (!IsMapMember)
                return;

            foreach (var child in SubItems)
                child.StopSearching();
        }

        public void Apply()
        {
            if (IsMapMember)
            {
                foreach (var child in SubItems)
                    child.Apply();
                return;
            }

            // Leaves with no pending change are left untouched, so calling Apply twice commits
            // only once.
            if (!ChangeDatasourceType.HasValue)
                return;

            // Committing records the current source in the history and clears the pending marker.
            ChangesHistory.SetDataSource(DataSource);
            ChangeDatasourceType = null;
        }

        public void Reset()
        {
            if (IsMapMember)
            {
                foreach (var child in SubItems)
                    child.Reset();
                return;
            }
            if (!ChangeDatasourceType.HasValue)
                return;

            // Rolls back to the source recorded as original when the history was loaded.
            var originalDataSource = ChangesHistory.OriginalDataSource;

            DataSource = originalDataSource;
            ChangeDatasourceType = null;

            // The history is changed on the UI dispatcher, with Invoke waiting until the original
            // is recorded as a manual change.
            System.Windows.Application.Current.Dispatcher.Invoke(() => AddToHistory(originalDataSource, true));
        }

        public void AddToHistory(DSMDataSource dataSource, bool isManual)
        {
            if (!isManual)
            {
                // The Contains check keeps a source from being listed twice in the same list;
                // automatic and manual changes are kept apart.
                if (!ChangesHistory.AutoChanges.Contains(dataSource))
                    ChangesHistory.AutoChanges.AddNewUnique(dataSource);
                return;
            }

            if (!ChangesHistory.ManualChanges.Contains(dataSource))
                ChangesHistory.ManualChanges.AddNewUnique(dataSource);
        }

        public void AddCurrentToHistory()
        {
            // Counted as manual unless the pending change came from a search; no pending change
            // (null) also counts as manual.
            AddToHistory(DataSource, ChangeDatasourceType == null || ChangeDatasourceType != DSMChangeType.Search);
        }
        #endregion
    }
}
