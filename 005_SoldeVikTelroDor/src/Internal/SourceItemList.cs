/*
 * Holds an ordered list of data sources for one tool parameter and keeps the parameter's text
 * value in step with that list. Layers, file paths and source paths are turned into data sources
 * by a chain of loaders built from the dataset options, and the first loader that returns a result
 * wins. Every public add, replace, clear or text change updates the list and then rebuilds the
 * text value. The class also answers map-side questions about the list: which map nodes may be
 * picked, whether any table source has selected rows, whether features carry z values, and which
 * spatial reference and extent the sources share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    public sealed class SourceItemList : ToolParameter2, IDataSourceCollection2, IParameter, IParameterEvents, IDisposable, ISelectionFilter
    {
        private static readonly string[] PathSeparator = new[] {";"};
        /// <summary>
        /// Built once in the constructor by CreateLoaders. Its order sets the priority when more
        /// than one loader could load the same input.
        /// </summary>
        private readonly IReadOnlyList<IDataSourceLoader> Items;
        private readonly List<IDataSource> datasetItems;
        private bool useSelection;
        private readonly DatasetOptions options;
        private bool isRefreshing;
        private readonly bool isReadOnly;

        public SourceItemList(string toolName, string name, DatasetOptions options, ParameterType type, bool isMultiValue)
            : base(toolName, name, type)
        {
            this.options = options;
            Items = CreateLoaders(options);
            datasetItems = new List<IDataSource>();
            IsMultiValue = isMultiValue;
        }

        public bool IsMultiValue { get; }

        private IEnumerable<ImportResolverBase> resolverItems => Items.OfType<ImportResolverBase>();
        private IEnumerable<LoaderBase2> loaderItems => Items.OfType<LoaderBase2>();

        public IDataSource FirstEntry => datasetItems.FirstOrDefault();

        public IReadOnlyList<IDataSource> Entries => datasetItems;

        /// <summary>
        /// With the default index of -1 the new source is appended. LoadLayerAsync returns a failed
        /// placeholder for a null layer, so a source is still inserted in that case.
        /// </summary>
        public async Task<IDataSource> AddLayerAsync(ILayer layer, int index = -1)
        {
            IDataSource dataset = await LoadLayerAsync(layer);
            AddItem(dataset, index);
            UpdateValueAsText();
            return dataset;
        }

        public async Task<IDataSource> AddFileAsync(string path, int index = -1)
        {
            IDataSource dataset = await LoadFileAsync(path, index);
            UpdateValueAsText();
            return dataset;
        }

        /// <summary>
        /// Tries only the LoaderBase2 loaders. If none of them yields a source, a failed
        /// placeholder is stored with UpdateMode.Path, so the path is kept in the list and in the
        /// text value instead of being dropped. An empty path already returns a placeholder from
        /// LoadFromLoadersAsync, so this fallback is not reached for it.
        /// </summary>
        private async Task<IDataSource> LoadFileAsync(string path, int index = -1)
        {
            IDataSource dataset = await LoadFromLoadersAsync(path, loaderItems);
            if (dataset == null)
            {
                dataset = FailedDataSource.Create(path, UpdateMode.Path);
            }

            AddItem(dataset, index);
            return dataset;
        }

        public async Task<IDataSource> OpenSourceAsync(string path, int index = -1)
        {
            IDataSource dataset = await LoadSourceAsync(path, index);
            UpdateValueAsText();
            return dataset;
        }

        /// <summary>
        /// The resolvers are tried only when a project is open and the active view has a map.
        /// Without one, or when no resolver matches, the path goes through the file loaders, which
        /// always insert some source, possibly the failed placeholder.
        /// </summary>
        private async Task<IDataSource> LoadSourceAsync(string path, int index = -1)
        {
            if (ArcGIS.Desktop.Core.Project.Current != null)
            {
                MapView mapView = MapView.Active;
                Map map         = mapView?.Map;
                if (map != null)
                {
                    IDataSource dataset = await LoadFromLoadersAsync(path, resolverItems);
                    if (dataset != null)
                    {
                        AddItem(dataset, index);
                        return dataset;
                    }
                }
            }

            return await LoadFileAsync(path, index);
        }

        /// <summary>
        /// Clamps the index into the list. For example, with three items, index -1 inserts at 3,
        /// index 7 also inserts at 3, and index 1 inserts before the current second item.
        /// </summary>
        private void AddItem(IDataSource value, int index = -1)
        {
            var i = (index < 0) ? datasetItems.Count : Math.Min(index, datasetItems.Count);
            datasetItems.Insert(i, value);
        }

        /// <summary>
        /// Removes the entry first and then inserts the new one at the same index, so the replaced
        /// source keeps its position. An index outside the list leaves the list untouched and
        /// yields null.
        /// </summary>
        public Task<IDataSource> ReplaceLayerAsync(int index, ILayer layer)
        {
            if (!RemoveItem(index))
            {
                return Task.FromResult<IDataSource>(null);
            }

            return AddLayerAsync(layer, index);
        }

        public Task<IDataSource> ReplaceFileAsync(int index, string path)
        {
            if (!RemoveItem(index))
            {
                return Task.FromResult<IDataSource>(null);
            }

            return AddFileAsync(path, index);
        }

        public Task<IDataSource> ReplaceSourceAsync(int index, string path)
        {
            if (!RemoveItem(index))
            {
                return Task.FromResult<IDataSource>(null);
            }

            return OpenSourceAsync(path, index);
        }

        /// <summary>
        /// The shared bounds check for all Replace methods. It does not rebuild the text value,
        /// because the add that follows does that.
        /// </summary>
        private bool RemoveItem(int index)
        {
            if (index < 0 || index >= datasetItems.Count)
            {
                return false;
            }

            datasetItems.RemoveAt(index);
            return true;
        }

        public bool ContainsIndex(int index)
        {
            if (index < 0 || index >= datasetItems.Count)
            {
                return false;
            }

            datasetItems.RemoveAt(index);
            UpdateValueAsText();

            return true;
        }

        public void Clear()
        {
            datasetItems.Clear();
            UpdateValueAsText();
        }

        /// <summary>
        /// A real change raises PropertyChanged for HasSelection, so bound views read it again.
        /// Setting the same value raises nothing.
        /// </summary>
        public bool UseSelection
        {
            get => useSelection;
            set
            {
                if (value != useSelection)
                {
                    useSelection = value;
                    RaisePropertyChanged(nameof(HasSelection));
                }
            }
        }

        /// <summary>
        /// Each read creates a new deferred value that starts as false until the row count has been
        /// computed on the queued task.
        /// </summary>
        public IValueAsync<bool> HasSelection => DeferredFactory.Create<bool>(HasSelectedRowsAsync, false);

        /// <summary>Whether the tool reads the z values of these features (Intersection points).</summary>
        public bool UseZ { get; set; }

        /// <summary>
        /// Runs on QueuedTask because reading feature source properties needs that thread. Entries
        /// that are not feature sources count as having no z values.
        /// </summary>
        public Task<bool> HasZAsync() => QueuedTask.Run(() => Entries.Any(entry => entry.ToFeatureSource()?.GetHasZ() == true));

        public void WriteZStatistics(string componentName, bool useZ) =>
            SoldeVik.TelroDor.Tools.Statistics.StatisticsManager.SetValue(componentName, SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType.ZSelected, useZ);

        public DatasetOptions Owner => options;

        /// <summary>
        /// Rules apply in order. The descriptor's type bits must overlap the allowed dataset types,
        /// otherwise it is rejected. With no geometry or extension limits it is accepted. A missing
        /// subtype is accepted, and a subtype of an unexpected kind is treated as no match. A
        /// descriptor that fails the geometry check is still accepted if it passes the file type
        /// check.
        /// </summary>
        public bool CanAcceptDataSource(DataSourceDescriptor desc)
        {
            // Bitwise AND of the two flag sets. A result of 0 means no dataset type in common.
            int index = (int)desc.Type & (int)Owner.DatasetType;
            if (index == 0)
            {
                return false;
            }

            var geometryTypes = Owner.GeometryTypes;
            bool checkGeometry = geometryTypes != null && geometryTypes.Count > 0;
            var esriExtensions = Owner.FileFilters;
            bool checkExtension = esriExtensions != null && esriExtensions.Count > 0;
            if (!checkGeometry && !checkExtension)
            {
                return true;
            }

            // check for geometryType
            if (checkGeometry)
            {
                if (!desc.Subtypes.TryGetValue(DataSourceSubtype.GeometryType, out object value))
                {
                    return true;
                }

                try
                {
                    if (geometryTypes.Contains((GeometryType)value))
                    {
                        return true;
                    }
                }
                catch
                {
                }
            }

            // check for file types of the accepted extensions
            if (!checkExtension)
            {
                return false;
            }

            if (!desc.Subtypes.TryGetValue(DataSourceSubtype.FileType, out object fileType))
            {
                return true;
            }

            try
            {
                string type = (string)fileType;
                if (esriExtensions.Any(i => i.Extensions2.Contains(type)))
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        public bool IsRefreshing
        {
            get => isRefreshing;
            set => isRefreshing = value;
        }

        public bool IsReadOnly => isReadOnly;

        public bool UseProjectDefault { get; set; }

        IDataSource IDataSourceCollection2.Selected => FirstEntry;

        IReadOnlyList<IDataSource> IDataSourceCollection2.Sources => Entries;

        DatasetOptions IDataSourceCollection2.SelectionState => Owner;

        /// <summary>
        /// Explicitly maps the collection's loaded state onto IsRefreshing, so both names read and
        /// write the same field.
        /// </summary>
        bool IDataSourceCollection2.IsLoaded { get => IsRefreshing; set => IsRefreshing = value; }

        bool IDataSourceCollection2.IsEmpty => IsEmpty2;

        /// <summary>
        /// Group layers are selectable when any child is selectable, checked recursively. The group
        /// itself must still unwrap to a map member with an unbroken connection.
        /// </summary>
        public bool IsSelectable(IMapNode node)
        {
            ILayer layer = node as ILayer;
            MapMember mapMember = layer != null ? EnvelopeExtractor.Unwrap<MapMember>(layer) : null;
            if (mapMember == null || mapMember.ConnectionStatus == ConnectionStatus.Broken)
            {
                return false;
            }

            if (node.IsGroup)
            {
                return node.ChildMembers.Any(IsSelectable);
            }

            return CanBeSelected(node);
        }

        /// <summary>
        /// Same connection check as IsSelectable, but without recursing into groups.
        /// </summary>
        public bool CanBeSelected(IMapNode node)
        {
            ILayer layer = node as ILayer;
            MapMember mapMember = layer != null ? EnvelopeExtractor.Unwrap<MapMember>(layer) : null;
            if (mapMember == null || mapMember.ConnectionStatus == ConnectionStatus.Broken)
            {
                return false;
            }

            return CanBeSelected(mapMember);
        }
        
        /// <summary>
        /// Each allowed dataset type flag is tried in turn. A feature layer passes when no geometry
        /// types are listed or its shape type is one of them. Tables pass as IDisplayTable and
        /// rasters pass as BasicRasterLayer.
        /// </summary>
        private bool CanBeSelected(MapMember mapMember)
        {
            XtDatasetType dataType = Owner.DatasetType;
            if (dataType.HasFlag(XtDatasetType.FeatureClass))
            {
                if (mapMember is FeatureLayer ft)
                {
                    var geometryTypes = Owner.GeometryTypes;
                    if (geometryTypes == null || geometryTypes.Count == 0 || geometryTypes.Contains(GeometryTypeExtensions.ToGeometryType(ft.ShapeType)))
                    {
                        return true;
                    }
                }
            }

            if (dataType.HasFlag(XtDatasetType.Table))
            {
                if (mapMember is IDisplayTable)
                {
                    return true;
                }
            }

            if (dataType.HasFlag(XtDatasetType.RasterDataset))
            {
                if (mapMember is BasicRasterLayer)
                {
                    return true;
                }
            }

            return false;
        }

        public override bool IsEmpty2 => datasetItems.Count == 0;

        /// <summary>
        /// Empty or null text clears the list.
        /// </summary>
        public override async Task SetAsText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                datasetItems.Clear();
                UpdateValueAsText();
                return;
            }

            // In multi-value mode the text is split on ";", empty pieces are dropped and single
            // quotes around each piece are trimmed. In single-value mode the whole text is one
            // path.
            string[] words = !IsMultiValue ? new[]{text} : text.Split(PathSeparator, StringSplitOptions.RemoveEmptyEntries)
                                                              .Select(v => v.Trim('\'')).ToArray();
            // Existing sources are reused by a case-insensitive Identifier match. Each one can be
            // matched only once, because it is removed from the copy. For example, entries [A, B]
            // and the text "b;C" give [B, newly loaded C], and A is dropped.
            var list = datasetItems.ToList();
            datasetItems.Clear();
            foreach (var s in words)
            {
                IDataSource dataset = list.FirstOrDefault(a => string.Compare(s, a.Identifier, StringComparison.OrdinalIgnoreCase) == 0);
                if (dataset != null)
                {
                    list.Remove(dataset);
                    AddItem(dataset);
                }
                else
                {
                    // LoadSourceAsync appends to the list itself, so the order of the text is
                    // kept.
                    await LoadSourceAsync(s, -1);
                }
            }
            
            UpdateValueAsText();
        }

        private void UpdateValueAsText()
        {
            IEnumerable<string> values = IsMultiValue
                ? datasetItems.Select(a =>
                {
                    string path = a.Identifier;
                    return path.Contains(' ') ? string.Concat("", path, "") : path;
                })
                : datasetItems.Select(a => a.Identifier);
            ValueAsText = string.Join("", values);
        }

        /// <summary>
        /// Returns the first spatial reference that unwraps to a non-null value, or null if none
        /// does. A projected source is asked only for its projection reference. When that is null,
        /// the loop moves on without checking its plain spatial reference.
        /// </summary>
        internal ArcGIS.Core.Geometry.SpatialReference GetSpatialReference()
        {
            ArcGIS.Core.Geometry.SpatialReference spatialReference = null;
            foreach (IDataSource item in Entries)
            {
                if (item is IProjectedDataSource projected)
                {
                    spatialReference = EnvelopeExtractor.Unwrap<ArcGIS.Core.Geometry.SpatialReference>(projected.ProjectionReference);
                    if (spatialReference == null)
                    {
                        continue;
                    }
                    break;
                }

                if (item is ISpatialDataSource spatial)
                {
                    spatialReference = EnvelopeExtractor.Unwrap<ArcGIS.Core.Geometry.SpatialReference>(spatial.SpatialReference);
                    if (spatialReference != null)
                    {
                        break;
                    }
                }
            }

            return spatialReference;
        }

        /// <summary>
        /// The extent is computed for all entries, using the reference chosen by
        /// GetSpatialReference.
        /// </summary>
        public Task<IEnvelope> GetExtentAsync()
        {
            return SourceExtent.GetExtentAsync(Entries, GetSpatialReference());
        }

        /// <summary>
        /// Tries the resolvers in CreateLoaders order and stops at the first non-null result. If
        /// none matches, the result is null.
        /// </summary>
        private async Task<IDataSource> LoadLayerAsync(ILayer layer)
        {
            if (layer == null)
            {
                return FailedDataSource.Create(null, UpdateMode.None);
            }

            IDataSource dataset = null;
            foreach (ImportResolverBase resolver in resolverItems)
            {
                dataset = await resolver.LoadAsync(layer);
                if (dataset != null)
                {
                    break;
                }
            }

            return dataset;
        }

        /// <summary>
        /// Shared by the path-based loads. An empty path returns a failed placeholder with
        /// UpdateMode.None without asking any loader. Otherwise the first non-null result wins, or
        /// null if no loader matches.
        /// </summary>
        private static async Task<IDataSource> LoadFromLoadersAsync(string path, IEnumerable<IDataSourceLoader> acceptedItems)
        {
            if (string.IsNullOrEmpty(path))
            {
                return FailedDataSource.Create(null, UpdateMode.None);
            }

            IDataSource dataset = null;
            foreach (var item in acceptedItems)
            {
                dataset = await item.LoadAsync(path);
                if (dataset != null)
                {
                    break;
                }
            }

            return dataset;
        }

        /// <summary>
        /// Adds a loader and a resolver for each dataset type flag that is set, in a fixed order:
        /// feature classes, tables, rasters, files, containers. Both feature class loaders receive
        /// the geometry type limits, and the file resolver receives the file filters.
        /// </summary>
        private static List<IDataSourceLoader> CreateLoaders(DatasetOptions a)
        {
            var dataSourceItems = new List<IDataSourceLoader>();
            XtDatasetType dataType = a.DatasetType;
            if (dataType.HasFlag(XtDatasetType.FeatureClass))
            {
                IReadOnlyList<GeometryType> geometryTypes = a.GeometryTypes;
                dataSourceItems.Add(new FeatureClassLoader(geometryTypes));
                dataSourceItems.Add(new GeometryLayerSelector(geometryTypes));
            }
            if (dataType.HasFlag(XtDatasetType.Table))
            {
                dataSourceItems.Add(new TableImporter());
                dataSourceItems.Add(new StandaloneTableResolver());
            }
            if (dataType.HasFlag(XtDatasetType.RasterDataset))
            {
                dataSourceItems.Add(new RasterDatasetImporter());
                dataSourceItems.Add(new RasterLayerResolver());
            }
            if (dataType.HasFlag(XtDatasetType.File))
            {
                var extensionItems = a.FileFilters;
                dataSourceItems.Add(new FileImportResolver(extensionItems));
            }
            if (dataType.HasFlag(XtDatasetType.Container))
            {
                dataSourceItems.Add(new FeatureDatasetImporter());
            }
            return dataSourceItems;
        }

        /// <summary>
        /// Runs on QueuedTask because counting selected rows has to happen on that thread.
        /// </summary>
        private Task<bool> HasSelectedRowsAsync()
        {
            return QueuedTask.Run(HasSelectedRows);
        }

        /// <summary>
        /// Checks whether any table source in the list has selected rows
        /// </summary>
        private bool HasSelectedRows()
        {
            // Only TableSource2 entries are counted. Other source kinds never count as having a
            // selection.
            return datasetItems.OfType<TableSource2>().Any(i => i.ComputeSelectedCount() > 0L);
        }
    }
}
