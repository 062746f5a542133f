/*
 * Wraps ArcGIS Pro map members (standalone tables, group layers, feature layers and raster layers)
 * in proxy objects that implement the add-in's IMapMember interface family. The generic
 * ObtainProxy extension looks up a factory delegate by the member's runtime type in a dictionary,
 * which is built by reflecting over this class's public static ObtainProxy overloads and is cached
 * in a static task after the first request. Most factories construct a proxy and wrap it in a
 * task. Group layers instead go through an asynchronous Create that loads their child-layer
 * containers before the proxy is returned. Layer proxies share LayerBase for scales, map path and
 * spatial reference, while feature-layer and table proxies forward row access to a RowSetProxy
 * built over the wrapped ArcGIS object.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.Common;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Internal;
using IMapMember = SoldeVik.TelroDor.Objects.IMapMember;
using Envelope = ArcGIS.Core.Geometry.Envelope;
using EnvelopeBuilder = ArcGIS.Core.Geometry.EnvelopeBuilder;
using GeometryEngine = ArcGIS.Core.Geometry.GeometryEngine;

namespace SoldeVik.TelroDor.Objects
{
    internal static partial class MapMemberProxy
    {
        #region Static members

        /// <summary>
        /// The lookup key is the exact runtime type of the member, so a factory registered for a
        /// base type is not found for a derived one. If no factory is found, the method returns
        /// default(TMapMember). The cast throws InvalidCastException when the created proxy does
        /// not implement the requested interface.
        /// </summary>
        public static async Task<TMapMember> ObtainProxy<TMapMember>(this MapMember originMapMember)
            where TMapMember : IMapMember
        {
            var factoryMap = await GetMapMembersFactoryMap().Fast();
            var factoryFunction = factoryMap.TryGet(originMapMember.GetType());
            var mapMemberTask = factoryFunction?.Invoke(originMapMember);
            if (mapMemberTask != null)
            {
                var mapMember = await mapMemberTask.Fast();
                return (TMapMember) mapMember;
            }
            else
            {
                return default(TMapMember);
            }
        }

        /// <summary>
        /// The cached task is shared by all callers: the first call starts the reflection scan on
        /// the thread pool and later calls await the same task. If the scan throws, the fault stays
        /// cached.
        /// </summary>
        private static Task<Dictionary<Type, Func<MapMember, Task<IMapMember>>>> _mapMembersFactoryMapTask;
        private static Task<Dictionary<Type, Func<MapMember, Task<IMapMember>>>> GetMapMembersFactoryMap()
        {
            return _mapMembersFactoryMapTask ?? (_mapMembersFactoryMapTask =
                Task.Run(() => CreateMapMembersFactoryMap()));
        }

        /// <summary>
        /// Registers one delegate for each overload below that passes every filter.
        /// ObtainProxy(FeatureLayer) is public and static, returns Task&lt;IMapMember&gt; and takes
        /// one FeatureLayer, which derives from MapMember, so it is keyed under
        /// typeof(FeatureLayer). The generic ObtainProxy&lt;TMapMember&gt; returns
        /// Task&lt;TMapMember&gt;, not Task&lt;IMapMember&gt;, so it is skipped.
        /// </summary>
        private static Dictionary<Type, Func<MapMember, Task<IMapMember>>> CreateMapMembersFactoryMap()
        {
            var thisType = typeof(MapMemberProxy);
            var taskType = typeof(Task<IMapMember>);
            var mapMemberType = typeof(MapMember);
            var map = new Dictionary<Type, Func<MapMember, Task<IMapMember>>>();
            // Only public static methods declared on this class are scanned. Methods of the nested
            // proxy classes are not included.
            var methodInfos = thisType.GetMethods(BindingFlags.Static | BindingFlags.Public);
            foreach (var methodInfo in methodInfos)
            {
                // Skips compiler-generated special methods such as property accessors and
                // operators.
                if (!methodInfo.IsSpecialName)
                {
                    if (methodInfo.ReturnType == taskType)
                    {
                        var methodParameters = methodInfo.GetParameters();
                        if (methodParameters.Length == 1)
                        {
                            var methodInfo1 = methodInfo;
                            var mapMemberActualType = methodInfo1.GetParameters().First().ParameterType;
                            // IsSubclassOf is strict, so an overload taking MapMember itself would
                            // not be registered. Two overloads with the same parameter type would
                            // make map.Add throw and fault the cached task.
                            if (mapMemberActualType.IsSubclassOf(mapMemberType))
                            {
                                // Builds and compiles p => Method((ActualType)p) once. Later calls
                                // are then plain delegate invocations rather than reflective
                                // invokes, and the cast fails if a member of another type reaches
                                // the delegate.
                                var pThis = Expression.Parameter(mapMemberType);
                                var convert = Expression.Convert(pThis, mapMemberActualType);
                                var lambda =
                                 Expression.Lambda<Func<MapMember, Task<IMapMember>>>(
                                    Expression.Call(methodInfo, convert), pThis).Compile();

                                //l => mName(l as mapMemberActualType)
                                map.Add(mapMemberActualType, lambda);
                            }
                        }
                    }
                }
            }
            return map;
        }
        /// <summary>
        /// The proxy is built synchronously and wrapped in a task typed as IMapMember, so the
        /// overload matches the factory signature and is registered by the scan.
        /// </summary>
        public static Task<IMapMember> ObtainProxy(StandaloneTable agpStandaloneTable)
        {
            return new AgpStandaloneTableProxy(agpStandaloneTable).AsTask<IMapMember>();
        }

        /// <summary>
        /// Group layers need asynchronous initialization, so this factory returns the task from
        /// Create rather than a completed one.
        /// </summary>
        public static Task<IMapMember> ObtainProxy(this GroupLayer agpGroupLayer)
        {
            return AgpGroupLayerProxy.Create(agpGroupLayer);
        }

        public static Task<IMapMember> ObtainProxy(FeatureLayer agpFeatureLayer)
        {
            return new AgpFeatureLayerProxy(agpFeatureLayer).AsTask<IMapMember>();
        }

        public static Task<IMapMember> ObtainProxy(RasterLayer agpRasterLayer)
        {
            return new AgpRasterLayerProxy(agpRasterLayer).AsTask<IMapMember>();
        }

        #endregion

        #region AgpMapMemberProxy

        private abstract partial class AgpMapMemberProxyBase<TAgpMapMember> : ProxyBase<TAgpMapMember>, IMapMember
            where TAgpMapMember : MapMember
        {
            private readonly IAsyncValue<string> _name;
            public IAsyncValue<string> Name => _name;

            private readonly IAsyncValue<string> _uri;
            public IAsyncValue<string> Uri => _uri;
            
        }

        #endregion

        #region AgpLayerProxy

        /// <summary>
        /// Shared layer behaviour. The spatial reference is deferred to an async property, while
        /// the scales and the map path are read once in the constructor.
        /// </summary>
        private abstract class LayerBase<TAgpLayer> : AgpMapMemberProxyBase<TAgpLayer>, ILayer
            where TAgpLayer : Layer
        {
            private readonly TAgpLayer _agpLayer;

            private readonly string _mapPath;

            public string MapPath => _mapPath;

            private readonly IAsyncValue<ISpatialReference> _spatialReference;
            public IAsyncValue<ISpatialReference> SpatialReference => _spatialReference;

            private readonly double _minScale;
            public double MinScale => _minScale;

            private readonly double _maxScale;
            public double MaxScale => _maxScale;



            protected LayerBase(TAgpLayer agpLayer) : base(agpLayer)
            {
                _agpLayer = agpLayer;
                // The delegate yields a null spatial reference when the layer's data connection is
                // broken or ArcGIS reports no spatial reference, so consumers must handle null
                // instead of an exception.
                _spatialReference = AgpAsyncProperty.CreateAsyncProp<ISpatialReference>(() =>
                    {
                        if (_agpLayer.ConnectionStatus == ConnectionStatus.Broken)
                        {
                            return Task.FromResult<ISpatialReference>(null);
                        }
                        var agpSpatialRef = _agpLayer.GetSpatialReference();
                        if (agpSpatialRef == null)
                        {
                            return Task.FromResult<ISpatialReference>(null);
                        }

                        return agpSpatialRef.ToSpatialReference();
                    }, true);
                // These values are captured at construction. SetMinScale and SetMaxScale change
                // the ArcGIS layer but do not update these fields.
                _minScale = _agpLayer.GetMinScale();
                _maxScale = _agpLayer.GetMaxScale();
                _mapPath = GetMapPath(_agpLayer);
            }

            /// <summary>
            /// Prefixes the names of enclosing layers, joined by backslashes, and stops at the
            /// first parent that is not a Layer (the map). For example, "Roads" inside group
            /// "Transport" inside group "Base" gives "Base\Transport\Roads".
            /// </summary>
            private static string GetMapPath(Layer layer)
            {
                if (layer == null)
                {
                    throw new ArgumentNullException(nameof(layer));
                }

                var mapPath = layer.Name;
                var container = layer.Parent;
                while (container is Layer parentLayer)
                {
                    mapPath = string.Concat(parentLayer.Name, "\\", mapPath);
                    container = parentLayer.Parent;
                }

                return mapPath;
            }
            

            #region ILayer

            /// <summary>
            /// QueuedTask.Run executes the change on ArcGIS Pro's main CIM thread, and the returned
            /// task completes once the scale has been applied.
            /// </summary>
            public Task SetMinScale(double scale)
            {
                return QueuedTask.Run(() => _agpLayer.SetMinScale(scale));

            }

            public Task SetMaxScale(double scale)
            {
                return QueuedTask.Run(() => _agpLayer.SetMaxScale(scale));
            }

            #endregion

            #region ITocItem

            /// <summary>
            /// Plain layers report no children. Group layers override both members.
            /// </summary>
            public virtual bool HasSubItems => false;
            public virtual IEnumerable<ITocItem> SubItems => Enumerable.Empty<ITocItem>();

            #endregion

        }

        private abstract class AgpCompositeLayerProxy<TAgpCompositeLayer> : LayerBase<TAgpCompositeLayer>,
            ICompositeLayer
            where TAgpCompositeLayer : CompositeLayer
        {
            private readonly TAgpCompositeLayer _origin;
            private IMapMemberContainer<ILayer> _layerContainer;

            protected AgpCompositeLayerProxy(TAgpCompositeLayer origin) : base(origin)
            {
                _origin = origin;
            }

            /// <summary>
            /// Base initialization must finish first. The child container is loaded afterwards, and
            /// the members below dereference _layerContainer, so they may only be used after
            /// Initialize has completed.
            /// </summary>
            protected override async Task Initialize()
            {
                await base.Initialize().ConfigureAwait(false);
                _layerContainer = await _origin.GetLayers().Fast();
            }

            /// <summary>
            /// The `is` pattern is false for a null container as well as for one that is not
            /// disposable, so both cases return without doing anything.
            /// </summary>
            protected override void OnDispose()
            {
                if (!(_layerContainer is IDisposable containerToDispose))
                {
                    return;
                }
                containerToDispose.Dispose();
            }

            #region ICompositeLayer

            /// <summary>
            /// Subscriptions go straight to the container. The container must therefore exist,
            /// which means Initialize must have run, before a handler is added or removed.
            /// </summary>
            public event NotifyCollectionChangedEventHandler CollectionChanged
            {
                add => _layerContainer.CollectionChanged += value;
                remove => _layerContainer.CollectionChanged -= value;
            }

            /// <summary>
            /// Find and enumeration use the container loaded in Initialize, not the editable one
            /// held by the group-layer subclass.
            /// </summary>
            public Task<ILayer> Find(string mapMemberUri)
            {
                return _layerContainer.Find(mapMemberUri);
            }

            public TaskAwaiter<IEnumerable<Task<ILayer>>> GetAwaiter()
            {
                return _layerContainer.GetAwaiter();
            }

            public IAsyncEnumerable<TResult> OfType<TResult>()
            {
                return ((IAsyncEnumerable<ILayer>) _layerContainer).OfType<TResult>();
            }

            public IAsyncEnumerable<ILayer> Layers { get; private set; }

            #endregion


        }

        /// <summary>
        /// Holds a second, editable container obtained through GetItems&lt;ILayer&gt;. Add, remove,
        /// move and range removal go through that container, while Find, enumeration and change
        /// events use the base container.
        /// </summary>
        private class AgpGroupLayerProxy : AgpCompositeLayerProxy<GroupLayer>, IGroupLayer
        {
            private readonly GroupLayer _agpGroupLayer;
            private IEditableMapMemberContainer<ILayer> _layerContainer;

            /// <summary>
            /// The constructor is private, so this is the only way to build the proxy. It
            /// constructs the proxy, runs the base initialization that loads the read-only
            /// container, and then loads the editable container.
            /// </summary>
            public static async Task<IMapMember> Create(GroupLayer agpGroupLayer)
            {
                var layer = new AgpGroupLayerProxy(agpGroupLayer);
                await layer.Initialize().ConfigureAwait(false);
                Debug.Assert(layer._agpGroupLayer != null, "After initialization _agpGroupLayer != null");
                layer._layerContainer = await layer._agpGroupLayer.GetItems<ILayer>().Fast();
                return layer;
            }

            private AgpGroupLayerProxy(GroupLayer agpGroupLayer) : base(agpGroupLayer)
            {
                _agpGroupLayer = agpGroupLayer;
            }

            #region IEditableMapMemberContainer<ILayer>

            public Task<ILayer> AddByUri(Uri uri)
            {
                return _layerContainer.AddByUri(uri);
            }

            public Task Remove(ILayer layer)
            {
                return _layerContainer.Remove(layer);
            }

            #endregion

            #region IMoving<ILayer>

            /// <summary>
            /// The move is delegated only when the editable container also implements
            /// IMoving&lt;ILayer&gt;.
            /// </summary>
            public Task Move(ILayer layer, int position)
            {
                if (!(_layerContainer is IMoving<ILayer> layerContainerToMove))
                {
                    return null;
                }
                return layerContainerToMove.Move(layer, position);
            }

            #endregion

            #region IEditableContainer<TItem>

            public Task RemoveRange(IEnumerable<ILayer> layers)
            {
                return _layerContainer.RemoveRange(layers);
            }
            #endregion

            #region ITocItem

            public override bool HasSubItems => true;

            /// <summary>
            /// Re-evaluated on every enumeration. It creates a new proxy for each child layer
            /// through the generic factory and waits synchronously on each task. OfType drops null
            /// results and proxies that are not TOC items.
            /// </summary>
            public override IEnumerable<ITocItem> SubItems =>
                _agpGroupLayer.Layers.Select(x => MapMemberProxy.ObtainProxy<IMapMember>(x).Result)
                    .OfType<ITocItem>();

            #endregion
        }

        private class AgpRasterLayerProxy : LayerBase<RasterLayer>, IBasicRasterLayer, IRasterLayer
        {
            private readonly RasterLayer _agpRasterLayer;
            private readonly IAsyncValue<IRaster> _raster;

            #region IBasicRasterLayer

            public IAsyncValue<IRaster> Raster => _raster;

            #endregion

            public AgpRasterLayerProxy(RasterLayer agpRasterLayer) : base(agpRasterLayer)
            {
                _agpRasterLayer = agpRasterLayer;
                // The raster is fetched and converted on the main CIM thread whenever the async
                // value requests it.
                _raster =
                    AsyncValue.CreateAsyncValue(() => QueuedTask.Run(() => _agpRasterLayer.GetRaster().ToRaster()), false);
            }
        }

        /// <summary>
        /// Pairs layer behaviour with row-set access. Search, Select and Fields are served by a
        /// RowSetProxy, while the selection and label state are read from the FeatureLayer.
        /// </summary>
        private class AgpFeatureLayerProxy : LayerBase<FeatureLayer>, IFeatureLayer, IDisplayRowSet<IFeature>, IRowSet<IFeature>
        {
            private readonly FeatureLayer _agpFeatureLayer;

            private readonly IAsyncValue<bool> _isEditable;
            private readonly IRowSet<IFeature> _rowSet;

            public AgpFeatureLayerProxy(FeatureLayer agpFeatureLayer) : base(agpFeatureLayer)
            {
                _agpFeatureLayer = agpFeatureLayer;
                // RowSetProxy receives a search delegate, a selection delegate and a field
                // factory. Each delegate calls the wrapped FeatureLayer directly, as the private
                // Search and Select methods below also do.
                _rowSet = RowSetProxy.Create<IFeature>(queryFilter => _agpFeatureLayer.Search(queryFilter),
                    (queryFilter, method) => _agpFeatureLayer.Select(queryFilter, method),
                    FieldsFactory);
                // The shape type is converted once because a layer's geometry type is fixed.
                _shapeType = _agpFeatureLayer.ShapeType.ToGeometryType();
                // Each flag is exposed as a mutable async value whose delegate reads the current
                // setting from the ArcGIS layer.
                _isEditable = AgpAsyncProperty.CreateMutableAsyncProp(() => _agpFeatureLayer.IsEditable, true);
                _isSelectable = AgpAsyncProperty.CreateMutableAsyncProp(() => _agpFeatureLayer.IsSelectable, true);
                _selectionCount = AgpAsyncProperty.CreateAsyncProp<int>(SelectionCountFactory, true);
                _isLabelVisible = AgpAsyncProperty.CreateMutableAsyncProp(() => _agpFeatureLayer.IsLabelVisible, true);
            }

            private RowCursor Search(QueryFilter queryFilter)
            {
                return _agpFeatureLayer.Search(queryFilter);
            }

            private Selection Select(QueryFilter queryFilter, SelectionCombinationMethod method)
            {
                return _agpFeatureLayer.Select(queryFilter, method);
            }

            /// <summary>
            /// Null-propagates through table, definition and fields. If any step yields null, the
            /// result is an empty sequence, so the row set never receives null.
            /// </summary>
            private IEnumerable<Field> FieldsFactory()
            {
                var table = _agpFeatureLayer.GetTable();
                var tableDef = table?.GetDefinition();
                var agpFields = tableDef?.GetFields();
                return agpFields ?? Enumerable.Empty<Field>();
            }

            private int SelectionCountFactory()
            {
                return _agpFeatureLayer.SelectionCount;
            }

            /// <summary>
            /// Computes the bounding box of the selected features. The minimums start at
            /// double.MaxValue and the maximums at double.MinValue, so the first usable envelope
            /// replaces them. For example, extents (0,0)-(2,1) and (1,-1)-(3,4) merge to
            /// (0,-1)-(3,4).
            /// </summary>
            private async Task<Envelope> GetSelectionExtent(Selection selection)
            {
                double xMin = double.MaxValue, yMin = double.MaxValue, xMax = double.MinValue, yMax = double.MinValue;
                // A null filter returns every selected row. The second argument requests a
                // recycling cursor, so each feature is read only during its own loop iteration.
                using (var cursor = selection.Search(null, true))
                {
                    while (cursor.MoveNext())
                    {
                        // Skips rows that are not features, features without geometry, and
                        // geometries whose extent is missing or empty.
                        if (!(cursor.Current is Feature agpFeature))
                        {
                            continue;
                        }
                        var geometry = agpFeature.GetShape();
                        if (geometry == null || geometry.IsEmpty)
                        {
                            continue;
                        }

                        if (!((geometry.Extent as Envelope) is Envelope env) || env.IsEmpty)
                        {
                            continue;
                        }

                        if (env.XMax > xMax) xMax = env.XMax;
                        if (env.YMax > yMax) yMax = env.YMax;
                        if (env.XMin < xMin) xMin = env.XMin;
                        if (env.YMin < yMin) yMin = env.YMin;
                    }
                }

                // The box is built in the layer's spatial reference, which is awaited from the
                // async property and converted back to an ArcGIS spatial reference.
                var spatialReference = await SpatialReference;
                return EnvelopeBuilder.CreateEnvelope(xMin, yMin, xMax, yMax, spatialReference.ToAgpSpatialReference());
            }
            
            #region IFeatureLayerBase
            private readonly IAsyncValue<bool> _isSelectable;
            public IAsyncValue<bool> IsSelectable => _isSelectable;

            private readonly GeometryType _shapeType;
            public GeometryType ShapeType => _shapeType;

            private readonly IAsyncValue<int> _selectionCount;
            public IAsyncValue<int> SelectionCount => _selectionCount;

            /// <summary>
            /// There are three paths. Without the selection flag it returns the layer's full
            /// extent. With the flag but no selected features it returns a task whose result is
            /// null. Otherwise it returns the merged extent of the selected features.
            /// </summary>
            public Task<IEnvelope> QueryExtent(bool useSelection)
            {
                if (!useSelection)
                {
                    return QueuedTask.Run(() => (_agpFeatureLayer.QueryExtent(false) as Envelope).ToEnvelope());
                }

                if (_agpFeatureLayer.SelectionCount <= 0)
                {
                    return Task.FromResult<IEnvelope>(null);
                }

                return QueuedTask.Run(async () =>
                {
                    var selection = _agpFeatureLayer.GetSelection();
                    var extent = await GetSelectionExtent(selection);
                    // Projects the selection box into the spatial reference of the layer's full
                    // extent, so both paths report coordinates in the same system.
                    extent = (Envelope) GeometryEngine.Instance.Project(extent,
                        _agpFeatureLayer.QueryExtent(false).SpatialReference);
                    return await extent.ToEnvelope();
                });
            }
            #endregion

            #region IFeatureLayer
            private readonly IAsyncValue<bool> _isLabelVisible;
            public IAsyncValue<bool> IsLabelVisible => _isLabelVisible;

            /// <summary>
            /// Label classes are converted one at a time and in ArcGIS order, and each conversion
            /// is awaited before the next one starts.
            /// </summary>
            public async Task<IReadOnlyCollection<ILabelClass>> GetLabelClasses()
            {
                var list = new List<ILabelClass>();
                foreach (var labelClassEnumeration in _agpFeatureLayer.GetLabelClasses())
                {
                    list.Add(await labelClassEnumeration.ToLabelClass());
                }

                return list;
            }

            /// <summary>
            /// The feature class is retrieved and converted on the main CIM thread.
            /// </summary>
            public Task<IFeatureClass> GetFeatureClass()
            {
                return QueuedTask.Run<IFeatureClass>(() => _agpFeatureLayer.GetFeatureClass().ToFeatureClass());
            }
            #endregion

            #region IRowSet

            /// <summary>
            /// Awaiting the proxy awaits the row set and yields one task per feature.
            /// </summary>
            public TaskAwaiter<IEnumerable<Task<IFeature>>> GetAwaiter()
            {
                return _rowSet.GetAwaiter();
            }

            public IAsyncEnumerable<TResult> OfType<TResult>()
            {
                return _rowSet.OfType<TResult>();
            }

            #endregion

            #region IFieldsContainer

            public IFieldCollection Fields => _rowSet.Fields;

            #endregion

            #region IDisplayRowSet<IFeature>

            public IAsyncValue<int> RowsCount => _rowSet.RowsCount;

            public IAsyncValue<bool> IsEditable => _isEditable;

            /// <summary>
            /// IRowSet and IDisplayRowSet both declare Search and Select, so each is implemented
            /// explicitly and forwarded to the matching interface on the row set.
            /// </summary>
            IAsyncEnumerable<IFeature> IRowSet<IFeature>.Search(IQueryFilter queryFilter)
            {
                return _rowSet.Search(queryFilter);
            }

            Task<IRowSet<IFeature>> IRowSet<IFeature>.Select(IQueryFilter queryFilter)
            {
                return _rowSet.Select(queryFilter);
            }

            /// <summary>
            /// The display variants cast the row set to IDisplayRowSet&lt;IFeature&gt; so that the
            /// call reaches that interface's implementation.
            /// </summary>
            IAsyncEnumerable<IFeature> IDisplayRowSet<IFeature>.Search(IQueryFilter queryFilter)
            {
                return (_rowSet as IDisplayRowSet<IFeature>).Search(queryFilter);
            }

            Task<IRowSet<IFeature>> IDisplayRowSet<IFeature>.Select(IQueryFilter queryFilter, SetOperation mode)
            {
                return (_rowSet as IDisplayRowSet<IFeature>).Select(queryFilter, mode);
            }

            #endregion
        }

        private partial class AgpStandaloneTableProxy : AgpMapMemberProxyBase<StandaloneTable>, IStandaloneTable,
            IDisplayRowSet<IRow>, IRowSet<IRow>
        {
            private readonly StandaloneTable _agpStandaloneTable;

            private readonly IRowSet<IRow> _rowSet;
            private readonly IAsyncValue<bool> _isEditable;
            private readonly IAsyncValue<bool> _isSelectable;
            private readonly IAsyncValue<int> _selectionCount;

            /// <summary>
            /// The table is obtained and converted on the main CIM thread.
            /// </summary>
            public Task<ITable> GetTable()
            {
                return QueuedTask.Run(() => _agpStandaloneTable.GetTable().ToTable());
            }

            public IAsyncValue<int> RowsCount => _rowSet.RowsCount;

            /// <summary>
            /// As with the feature layer, the two row-set interfaces are implemented explicitly and
            /// each forwards to the same interface on _rowSet.
            /// </summary>
            IAsyncEnumerable<IRow> IRowSet<IRow>.Search(IQueryFilter queryFilter)
            {
                return _rowSet.Search(queryFilter);
            }

            Task<IRowSet<IRow>> IRowSet<IRow>.Select(IQueryFilter queryFilter)
            {
                return _rowSet.Select(queryFilter);
            }
            IAsyncEnumerable<IRow> IDisplayRowSet<IRow>.Search(IQueryFilter queryFilter)
            {
                return (_rowSet as IDisplayRowSet<IRow>).Search(queryFilter);
            }

            Task<IRowSet<IRow>> IDisplayRowSet<IRow>.Select(IQueryFilter queryFilter, SetOperation mode)
            {
                return (_rowSet as IDisplayRowSet<IRow>).Select(queryFilter, mode);
            }

            #region IDisplayRowSet<IRow>


            public IAsyncValue<bool> IsEditable => _isEditable;

            public IAsyncValue<bool> IsSelectable => _isSelectable;

            public TaskAwaiter<IEnumerable<Task<IRow>>> GetAwaiter()
            {
                return _rowSet.GetAwaiter();
            }

            public IAsyncEnumerable<TResult> OfType<TResult>()
            {
                return _rowSet.OfType<TResult>();
            }

            public IFieldCollection Fields => _rowSet.Fields;

            #endregion

            #region ITocItem implementation

            /// <summary>
            /// Standalone tables have no children in the table of contents.
            /// </summary>
            public bool HasSubItems => false;

            public IEnumerable<ITocItem> SubItems => Enumerable.Empty<ITocItem>();

            #endregion

            #region Selection

            public IAsyncValue<int> SelectionCount => _selectionCount;

            #endregion
        }

        #endregion
    }
}
