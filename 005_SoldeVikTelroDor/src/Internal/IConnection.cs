/*
 * Wraps map members as nodes of a searchable tree. The SearchableLayer constructor finds the
 * workspace of the data connection, adds an ".sde" suffix for SDE workspaces and nests any feature
 * dataset. It then builds a DataSourcePath, a DataSourceNode filter from that path and a
 * MapMemberItem3 from the filter. Group nodes pass stop, reset and search calls down to their
 * Children, while leaves add or remove their own paths in the filter's SourceItems or
 * SelectedItems. NodeBuilder turns LayerNode trees into SearchableLayer trees.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ArcGIS.Desktop.Mapping;
using ArcGIS.Core.CIM;
using System.Collections.ObjectModel;
using System.Threading;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal
{
    public sealed class SearchableLayer 
    {
        #region private fields

        private bool _isSearchable;
        /// <summary>
        /// Each layer owns its own token source, and ResetCancellation replaces it; tokens read
        /// from SearchToken before a reset stay cancelled, and later reads get the new token.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        #endregion

        #region public constructor
        public SearchableLayer(MapMember mapMember, CIMDataConnection dataConnection, string geodatabase, Severity? dsType = null, string path = "")
        {
            Layer = mapMember;
            string workspace = FileTools.GetWorkspaceLocation(dataConnection);
            // With no workspace location the layer name is used; Name reads Layer, so Layer must
            // be assigned before this point.
            if (string.IsNullOrEmpty(workspace))
            {
                workspace = Name;
            }

            ArcGIS.Core.CIM.WorkspaceFactory wf = DatasourceBuilder.GetDatastoreTypeFromWorkspaceFactory(dataConnection).Item1;
            // For SDE, standalone tables get ".sde" with no trailing separator and other members
            // get ".sde\", e.g. "conn" becomes "conn.sde" for a table and "conn.sde\" for a
            // feature layer; a suffix already present is not added again.
            if (wf == ArcGIS.Core.CIM.WorkspaceFactory.SDE)
            {
                if (mapMember is StandaloneTable)
                {
                    if (!workspace.EndsWith(".sde"))
                    {
                        workspace = string.Concat(workspace, ".sde");
                    }
                }
                else if (!workspace.EndsWith(".sde\\"))
                {
                    workspace = string.Concat(workspace, ".sde\\");
                }
            }

            if (string.IsNullOrEmpty(path))
            {
                path = workspace;
            }

            string storageClass = path;
            // For a feature-dataset connection the dataset folder goes under the path, e.g.
            // "conn.sde\" plus "Transport" gives "conn.sde\Transport".
            if (dataConnection is CIMFeatureDatasetDataConnection cIMFeatureDatasetDataConnection)
            {
                storageClass = System.IO.Path.Combine(storageClass, cIMFeatureDatasetDataConnection.FeatureDataset);
            }

            // Group layers and null members are always valid; any other member is valid unless its
            // connection status is Broken.
            bool isValid = mapMember is GroupLayer || mapMember == null || mapMember.ConnectionStatus != ConnectionStatus.Broken;

            // The geodatabase argument becomes the alias, and a null dataset name becomes empty,
            // so FullPath then equals storageClass.
            Path = new DataSourcePath(storageClass, FileTools.GetDatasetName(dataConnection) ?? string.Empty, geodatabase, dsType, isValid);
            // Order matters: the filter is built from Path, and the search task is built from the
            // filter.
            SearchFilter = new DataSourceNode(Path, XtSingleton<DataSourceManagerTool>.Instance.GetRankingComparer(Path));
            SearchTask = new MapMemberItem3(mapMember, SearchFilter.DataSource, SearchFilter.SourceItems);
        }
        #endregion

        #region public properties
        public MapMember Layer { get; set; }
        public DataSourcePath Path { get; set; }
        public ObservableCollection<SearchableLayer> Children { get; set; }
        public Severity? DatasetType => Path.PathKind;
        public SearchMode? SearchMode { get; set; }
        public DataSourceNode SearchFilter { get; set; }
        public MapMemberItem3 SearchTask { get; set; }
        public int SearchDepth { get; set; }
        public string PathName => Path.FullPath;
        public bool HasChildren => Children?.Count > 0;
        /// <summary>
        /// A node with children counts as valid whatever its own path says.
        /// </summary>
        public bool IsValid => HasChildren || Path.IsValid;
        public string Name => LayerNameReader.GetName(Layer);

        public bool IsSearchable
        {
            get
            {
                // With children present, the stored flag is ignored and the node is searchable if
                // any child is; the setter still stores the flag.
                if (HasChildren)
                {
                    return Children.Any(child => child.IsSearchable);
                }

                return _isSearchable;
            }
            set
            {
                _isSearchable = value;
            }
        }

        public CancellationToken SearchToken => _cancellationTokenSource.Token;
        public SoldeVik.TelroDor.Objects.Geometry.GeometryType ShapeType => FileTools.GetGeometryPropertyType(Layer);
        public string FilterText => SearchFilter?.DataSourceName;
        public bool IsSearching { get; set; }
        public bool IsExpanded { get; set; }
        public bool IsSelected { get; set; }
        public bool IsFeatureLayer { get; set; }
        public bool IsRasterLayer { get; set; }
        public bool IsTable { get; set; }
        public int ResultCount { get; set; }

        // A layer (not a group) whose new data source exists can have it applied.
        public bool IsChangeable => Layer != null && !HasChildren && Path.IsValid;
        #endregion

        #region public methods

        /// <summary>
        /// Cancels, then disposes, then replaces the token source.
        /// </summary>
        public void ResetCancellation()
        {
            CancellationTokenSource cancellationTokenSource = this._cancellationTokenSource;
            if (cancellationTokenSource != null)
            {
                cancellationTokenSource.Cancel();
            }
            CancellationTokenSource cancellationTokenSource1 = this._cancellationTokenSource;
            if (cancellationTokenSource1 != null)
            {
                cancellationTokenSource1.Dispose();
            }
            this._cancellationTokenSource = new CancellationTokenSource();
        }

        public void StopSearching()
        {
            IsSearching = false;
            ResetCancellation();
            if (!HasChildren)
            {
                return;
            }

            foreach (var child in Children)
            {
                child.StopSearching();
            }
        }

        /// <summary>
        /// Groups only recurse. A leaf whose path is valid is left alone; an invalid leaf loses its
        /// path from SourceItems and has SearchMode cleared.
        /// </summary>
        public void RemoveSearchResults()
        {
            if (HasChildren)
            {
                foreach (var child in Children)
                {
                    child.RemoveSearchResults();
                }
                return;
            }

            if (IsValid)
            {
                return;
            }

            SearchFilter.SourceItems.Remove(Path);
            SearchMode = null;
        }

        /// <summary>
        /// An invalid leaf takes the filter's data source as its new Path and then records it in
        /// SourceItems through the application dispatcher, which blocks until the UI thread has run
        /// it.
        /// </summary>
        public void BeginSearch()
        {
            if (HasChildren)
            {
                foreach (var child in Children)
                {
                    child.BeginSearch();
                }
                return;
            }

            if (IsValid)
            {
                return;
            }

            DataSourcePath path = SearchFilter.DataSource;
            Path = path;
            SearchMode = null;
            System.Windows.Application.Current.Dispatcher.Invoke(() => RemoveFromSource(path, true));
        }

        /// <summary>
        /// When searched is true the path goes into SourceItems, otherwise into SelectedItems; in
        /// both cases a path already present is not added again.
        /// </summary>
        public void RemoveFromSource(DataSourcePath path, bool searched)
        {
            if (searched)
            {
                if (SearchFilter.SourceItems.Contains(path))
                {
                    return;
                }

                SearchFilter.SourceItems.Add(path);
                return;
            }

            if (!SearchFilter.SelectedItems.Contains(path))
            {
                SearchFilter.SelectedItems.Add(path);
            }
        }

        // The new data source is applied: no change is pending any more.
        public void MarkChanged() => SearchMode = null;

        public void RefreshSearch()
        {
            // In every mode other than Search, including null, the path goes to SourceItems; only
            // Search mode sends it to SelectedItems.
            RemoveFromSource(Path, SearchMode != global::SoldeVik.TelroDor.Internal.SearchMode.Search);
        }

        #endregion
    }

    internal sealed class NodeBuilder
    {
        #region private methods
        /// <summary>
        /// Nodes with no map member are skipped along with their whole subtree. Groups get an empty
        /// geodatabase, no type and the default path, and their children are built recursively.
        /// Leaves pass DatasetName as the geodatabase, so it becomes the alias, and
        /// DatasetDefinition as the path.
        /// </summary>
        private IEnumerable<SearchableLayer> ExtractDatasources(IEnumerable<LayerNode> icons)
        {
            List<SearchableLayer> list = [];
            foreach (LayerNode item in icons)
            {
                if (item.MapMember is null)
                {
                    continue;
                }

                if (item.ChildNodes is not null)
                {
                    IEnumerable<SearchableLayer> children = ExtractDatasources(item.ChildNodes);
                    SearchableLayer dataSource = new SearchableLayer(item.MapMember, item.DataConnection, string.Empty, null, "");
                    dataSource.Children = new ObservableCollection<SearchableLayer>(children);
                    list.Add(dataSource);
                    continue;
                }

                SearchableLayer item2 = new SearchableLayer(item.MapMember, item.DataConnection, item.DatasetName, item.dsType, item.DatasetDefinition);
                list.Add(item2);
            }

            return list;
        }
        #endregion
    }
}
