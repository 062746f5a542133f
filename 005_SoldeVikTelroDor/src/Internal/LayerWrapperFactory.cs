/*
 * Wraps ArcGIS Pro map members (feature, group, mosaic, composite, raster and image service
 * layers, and standalone tables) in private adapter classes that expose the add-in's own layer
 * interfaces. GetWrapper picks a wrapper by the member's runtime type from a dictionary of
 * compiled delegates, which BuildFactories builds by reflection over the public static Wrap
 * methods and which GetFactories caches on first use. The wrapper hierarchy layers up:
 * MapMemberBase captures name, URI and map path, LayerWrapperBase adds scales and spatial
 * reference, and the raster, feature and composite bases add data access. Calls into the ArcGIS
 * object model that need the main CIM thread go through QueuedTask.Run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Geometry;
using ArcGeometry = ArcGIS.Core.Geometry.Geometry;
using Envelope = ArcGIS.Core.Geometry.Envelope;
using EnvelopeBuilderEx = ArcGIS.Core.Geometry.EnvelopeBuilderEx;
using GeometryEngine = ArcGIS.Core.Geometry.GeometryEngine;

namespace SoldeVik.TelroDor.Internal
{
    internal static partial class LayerWrapperFactory
    {
        /// <summary>
        /// Cache of factories keyed by the exact MapMember subtype each Wrap method accepts; it
        /// stays null until the first GetWrapper call, after which the same dictionary is reused.
        /// </summary>
        private static Dictionary<Type, Func<MapMember, ILayer>> factories;

        public static ILayer WrapFeatureLayer(FeatureLayer layer) => new FeatureLayerWrapper(layer);

        public static ILayer WrapGroupLayer(this GroupLayer layer) => GroupLayerWrapper.Create(layer);

        public static ILayer WrapImageServiceLayer(ImageServiceLayer layer) => new ImageServiceLayerWrapper(layer);

        public static ILayer WrapMosaicLayer(this MosaicLayer layer) => MosaicLayerWrapper.Create(layer);

        public static ILayer WrapCompositeLayer(this CompositeLayer layer) => CompositeLayerWrapper.Create(layer);

        public static ILayer WrapRasterLayer(RasterLayer layer) => new RasterLayerWrapper(layer);

        /// <summary>
        /// Looks up a factory for the member's exact runtime type, then for its direct base type
        /// only, so a type two levels below a registered one gets no wrapper. An unmatched member
        /// yields default (null for reference types), while a wrapper that does not implement T
        /// throws InvalidCastException at the cast. A null member throws at GetType. Each call runs
        /// the factory again, so every call returns a new wrapper.
        /// </summary>
        public static T GetWrapper<T>(this MapMember member)
            where T : ILayer
        {
            Type type = member.GetType();
            Dictionary<Type, Func<MapMember, ILayer>> map = GetFactories();

            Func<MapMember, ILayer> factory = map.GetValueOrDefault(type);
            if (factory == null)
                factory = map.GetValueOrDefault(type.BaseType);

            ILayer wrapper = factory?.Invoke(member);
            if (wrapper == null)
                return default;

            return (T)wrapper;
        }

        /// <summary>
        /// Returns the cached dictionary, building and storing it on the first call.
        /// </summary>
        private static Dictionary<Type, Func<MapMember, ILayer>> GetFactories()
        {
            Dictionary<Type, Func<MapMember, ILayer>> result = factories;

            if (result == null)
            {
                result = BuildFactories();
                factories = result;
            }

            return result;
        }

        /// <summary>
        /// Scans the public static methods of this class and turns each one shaped like ILayer
        /// WrapX(SomeMapMemberSubtype) into a Func&lt;MapMember, ILayer&gt;. For example,
        /// WrapFeatureLayer becomes m =&gt; WrapFeatureLayer((FeatureLayer)m), keyed by
        /// typeof(FeatureLayer). Two methods taking the same parameter type make Dictionary.Add
        /// throw ArgumentException.
        /// </summary>
        private static Dictionary<Type, Func<MapMember, ILayer>> BuildFactories()
        {
            Type factoryType = typeof(LayerWrapperFactory);
            Type layerType = typeof(ILayer);
            Type memberType = typeof(MapMember);

            var map = new Dictionary<Type, Func<MapMember, ILayer>>();

            MethodInfo[] methods = factoryType.GetMethods(BindingFlags.Static | BindingFlags.Public);

            for (int i = 0; i < methods.Length; i++)
            {
                MethodInfo method = methods[i];

                // Skips generic methods such as GetWrapper, whose signature could not be bound to
                // a single parameter type.
                if (method.IsGenericMethod)
                    continue;

                // The return type must be exactly ILayer, not a subtype, and the method must take
                // exactly one parameter.
                if (method.ReturnType != layerType || method.GetParameters().Length != 1)
                    continue;

                Type parameterType = method.GetParameters().First().ParameterType;

                // IsSubclassOf is strict, so a method taking MapMember itself is not registered;
                // only derived layer and table types become keys.
                if (!parameterType.IsSubclassOf(memberType))
                    continue;

                // The compiled lambda takes a MapMember and downcasts it to the method's parameter
                // type. The cast always succeeds for members found by exact type or direct base
                // type, because the key equals or is a base of the runtime type.
                ParameterExpression parameter = Expression.Parameter(memberType);

                UnaryExpression converted = Expression.Convert(parameter, parameterType);

                Func<MapMember, ILayer> factory = Expression
                    .Lambda<Func<MapMember, ILayer>>(Expression.Call(method, converted), parameter)
                    .Compile();

                map.Add(parameterType, factory);
            }

            return map;
        }

        public static ILayer WrapStandaloneTable(StandaloneTable table) => new StandaloneTableWrapper(table);

        #region MapMember Factory

        private abstract partial class CompositeLayerBase<T>
            : LayerWrapperBase<T>,
                TocAnnotationItem,
                ISpatialLayer,
                ILayer,
                IMapNode,
                IEntity,
                INamed,
                IOffsetPosition,
                ILayerSource<ISpatialLayer>,
                IAwaitableQuery<ISpatialLayer>,
                INotifyCollectionChanged
            where T : CompositeLayer
        {
            /// <summary>
            /// Child-layer source that the event, FindAsync, GetAwaiter2 and OfType all forward to;
            /// each of these members depends on it being assigned.
            /// </summary>
            private ILayerSource<ISpatialLayer> source;

            /// <summary>
            /// Subscriptions go straight to the source's own CollectionChanged, so the source
            /// raises the notifications and the handler is called with the source as sender.
            /// </summary>
            public event NotifyCollectionChangedEventHandler CollectionChanged
            {
                add => ((INotifyCollectionChanged)source).CollectionChanged += value;
                remove => ((INotifyCollectionChanged)source).CollectionChanged -= value;
            }

            public Task<ISpatialLayer> FindAsync(string name) => source.FindAsync(name);

            public TaskAwaiter<IEnumerable<Task<ISpatialLayer>>> GetAwaiter2() => source.GetAwaiter2();

            public IAwaitableQuery<TResult> OfType<TResult>() =>
                ((IAwaitableQuery<ISpatialLayer>)source).OfType<TResult>();

            public IAwaitableQuery<ISpatialLayer> Layers { get; private set; }

            protected CompositeLayerBase(T layer)
                : base(layer)
            {
            }

            /// <summary>
            /// Disposes the source only when it implements IDisposable; a null source or a
            /// non-disposable one leaves Release doing nothing.
            /// </summary>
            protected override void Release()
            {
                if (source is not IDisposable disposable)
                    return;

                disposable.Dispose();
            }
        }

        private partial class FeatureLayerWrapper :
            LayerWrapperBase<FeatureLayer>,
            IFeatureDataLayer,
            IGeometryLayer,
            ISpatialLayer,
            ILayer,
            IMapNode,
            IEntity,
            INamed,
            IOffsetPosition,
            FeatureSource3,
            ISelectionInfo,
            IRowCount,
            ILayerQuery<IShapedRecord>,
            ISelectableTable<IShapedRecord>,
            IAwaitableQuery<IShapedRecord>
        {
            /// <summary>
            /// Row query over the layer; the collection, count and selection members of this class
            /// all delegate to it.
            /// </summary>
            private readonly ISelectableTable<IShapedRecord> records;
            private readonly GeometryType shapeType;
            private readonly IValueAsync<long> selectionCount;

            public FeatureLayerWrapper(FeatureLayer layer) : base(layer)
            {
                // The selection callback receives time, range and floor arguments but forwards
                // only the filter and selection method to FeatureLayer.Select, so those three have
                // no effect on selection.
                records = QueryableFactory.CreateRowQueryableWithTime<IShapedRecord>(layer.Search, (filter, method, time, range, floor) => layer.Select(filter, method));
                // Geometry type is converted once here and not refreshed if the layer's data
                // source later changes.
                shapeType = layer.ShapeType.ToGeometryType();
                selectionCount = PropertyFactory3.Create<long>(GetSelectionCount, true);
            }

            public GeometryType ShapeType => shapeType;

            /// <summary>
            /// Runs on the CIM thread and serializes the resulting envelope. The extent starts as
            /// the layer's queried extent; when includeHidden is set and the layer has a selection,
            /// it is widened by the union with the extent computed over the table's rows.
            /// </summary>
            public Task<IEnvelope> GetGeometryAsync(bool includeHidden) => QueuedTask.Run(() =>
            {
                Envelope extent = Value.QueryExtent(false);

                if (includeHidden && Value.SelectionCount > 0)
                {
                    Envelope featuresExtent = GetFeaturesExtent();
                    extent = (Envelope)GeometryEngine.Instance.Union(featuresExtent, extent.Extent);
                }

                return EnvelopeJsonSerializer.FromEnvelope(extent);
            }, TaskCreationOptions.None);

            /// <summary>
            /// Computes the bounding box of all rows that pass the layer's active definition query,
            /// not only the selected ones. For two features with extents (0,0,2,2) and (1,-1,5,1)
            /// the result is (0,-1,5,2). If no row contributes, the bounds keep their starting
            /// values of double.MaxValue and double.MinValue.
            /// </summary>
            private Envelope GetFeaturesExtent()
            {
                // Minimums start at the largest double and maximums at the smallest, so the first
                // extent that contributes replaces all four.
                double xMin = double.MaxValue;
                double yMin = double.MaxValue;
                double xMax = double.MinValue;
                double yMax = double.MinValue;

                QueryFilter filter = null;
                DefinitionQuery definitionQuery = Value.ActiveDefinitionQuery;

                // Without an active definition query the filter stays null and the search covers
                // every row.
                if (definitionQuery != null)
                    filter = new QueryFilter { WhereClause = definitionQuery.WhereClause };

                // The cursor is opened with recycling on, so each Row object is only valid until
                // the next MoveNext; the extent is read and the row disposed inside the same
                // iteration.
                using (RowCursor cursor = Value.GetTable().Search(filter, true))
                {
                    while (cursor.MoveNext())
                    {
                        using (Row row = cursor.Current)
                        {
                            // Rows that are not features, have no shape or have an empty extent
                            // are skipped and do not affect the bounds.
                            if (row is not Feature feature)
                                continue;

                            ArcGeometry shape = feature.GetShape();
                            if (shape == null || shape.IsEmpty)
                                continue;

                            Envelope envelope = shape.Extent;
                            if (envelope == null || envelope.IsEmpty)
                                continue;

                            if (envelope.XMax > xMax)
                                xMax = envelope.XMax;

                            if (envelope.YMax > yMax)
                                yMax = envelope.YMax;

                            if (envelope.XMin < xMin)
                                xMin = envelope.XMin;

                            if (envelope.YMin < yMin)
                                yMin = envelope.YMin;
                        }
                    }
                }

                // The envelope uses the layer's spatial reference, so the coordinates are taken to
                // be in that reference.
                return EnvelopeBuilderEx.CreateEnvelope(xMin, yMin, xMax, yMax, Value.GetSpatialReference());
            }

            public bool HasLabels => Value.IsLabelVisible;

            /// <summary>
            /// Returns a model of each of the layer's label classes, in the order the layer holds
            /// them, in a list sized to the label class count.
            /// </summary>
            public IReadOnlyCollection<ILabelClass> GetFieldList()
            {
                ReadOnlyObservableCollection<LabelClass> labelClasses = Value.LabelClasses;
                List<ILabelClass> result = new List<ILabelClass>(labelClasses.Count);

                foreach (LabelClass labelClass in labelClasses)
                    result.Add(labelClass.ToLabelClassModel());

                return result;
            }

            /// <summary>
            /// Builds the descriptor from the layer's feature class on the CIM thread.
            /// </summary>
            public Task<RecordsetDescriptor> GetRecordsetAsync() =>
                QueuedTask.Run(new Func<RecordsetDescriptor>(CreateRecordsetDescriptor), TaskCreationOptions.None);

            public TaskAwaiter<IEnumerable<Task<IShapedRecord>>> GetAwaiter2() => records.GetAwaiter2();

            public IAwaitableQuery<TResult> OfType<TResult>() => records.OfType<TResult>();

            public IValueAsync<long> RowsCount => records.RowsCount;

            IAwaitableQuery<IShapedRecord> ISelectableTable<IShapedRecord>.GetItems(ISourceSettings settings) =>
                records.GetItems(settings);

            Task<ISelectableTable<IShapedRecord>> ISelectableTable<IShapedRecord>.SelectAsync(ISourceSettings settings) =>
                records.SelectAsync(settings);

            public IValueAsync<long> SelectionCount => selectionCount;

            /// <summary>
            /// The ILayerQuery members cast records to ILayerQuery at call time, so the object from
            /// QueryableFactory must implement that interface as well, or InvalidCastException is
            /// thrown.
            /// </summary>
            IAwaitableQuery<IShapedRecord> ILayerQuery<IShapedRecord>.GetItems(ISourceSettings settings) =>
                ((ILayerQuery<IShapedRecord>)records).GetItems(settings);

            Task<ISelectableTable<IShapedRecord>> ILayerQuery<IShapedRecord>.SelectAsync(ISourceSettings settings, WriteMode mode) =>
                ((ILayerQuery<IShapedRecord>)records).SelectAsync(settings, mode);

            public bool IsEditable => Value.IsEditable;

            public bool IsSelectable => Value.IsSelectable;

            /// <summary>
            /// Read through selectionCount rather than directly, which lets the property factory
            /// decide when the layer's count is read.
            /// </summary>
            private long GetSelectionCount() => Value.SelectionCount;

            private RecordsetDescriptor CreateRecordsetDescriptor() => new RecordsetDescriptor(Value.GetFeatureClass());
        }

        private class GroupLayerWrapper :
            CompositeLayerBase<GroupLayer>,
            IMapRoot,
            TocAnnotationItem,
            ISpatialLayer,
            ILayer,
            IMapNode,
            IEntity,
            INamed,
            IOffsetPosition,
            ILayerSource<ISpatialLayer>,
            IAwaitableQuery<ISpatialLayer>,
            INotifyCollectionChanged,
            IProcessor<ISpatialLayer>,
            ILayerCollection<ISpatialLayer>,
            ILayerSource<ILayer>,
            IAwaitableQuery<ILayer>
        {
            /// <summary>
            /// Collection views over the group's layers and standalone tables; Create assigns both
            /// after Initialize has run, so neither is available during Initialize.
            /// </summary>
            private ILayerCollection<ISpatialLayer> layers;
            private ILayerCollection<IRasterLayer> tables;

            /// <summary>
            /// Construction happens in steps: the constructor, then Initialize, then both
            /// collections, with tables and TableCollection pointing to the same object.
            /// </summary>
            public static ILayer Create(GroupLayer layer)
            {
                var wrapper = new GroupLayerWrapper(layer);
                wrapper.Initialize();
                wrapper.layers = layer.AsLayerCollection();
                wrapper.TableCollection = wrapper.tables = layer.AsTableCollection();
                return wrapper;
            }

            private GroupLayerWrapper(GroupLayer layer) : base(layer) { }

            public Task<ISpatialLayer> LoadAsync(System.Uri uri) => layers.LoadAsync(uri);

            public Task Remove(ISpatialLayer layer) => layers.Remove(layer);

            public Task RemoveRange(IEnumerable<ISpatialLayer> items) => layers.RemoveRange(items);

            /// <summary>
            /// Forwards only when the layer collection also implements IProcessor; otherwise it
            /// returns null rather than a task, so callers must check the result before awaiting
            /// it.
            /// </summary>
            public Task ApplyAsync(ISpatialLayer layer, int index)
            {
                if (layers is not IProcessor<ISpatialLayer> processor)
                    return null;

                return processor.ApplyAsync(layer, index);
            }

            /// <summary>
            /// Searches layers first and then tables, so a layer wins when both share the name, and
            /// null is returned when neither matches.
            /// </summary>
            async Task<ILayer> ILayerSource<ILayer>.FindAsync(string name)
            {
                ILayer found = await layers.FindAsync(name);

                if (found != null)
                    return found;

                return await tables.FindAsync(name);
            }

            TaskAwaiter<IEnumerable<Task<ILayer>>> IAwaitableQuery<ILayer>.GetAwaiter2() =>
                AllMembers.GetAwaiter2();

            public override bool IsGroup => true;

            /// <summary>
            /// Builds new wrappers on every enumeration, layers before tables. Members whose type
            /// has no registered factory come through as null, because GetWrapper returns default
            /// and this sequence does not filter it out.
            /// </summary>
            public override IEnumerable<IMapNode> ChildMembers
            {
                get
                {
                    IEnumerable<ILayer> childLayers = Value.Layers.Select(layer => layer.GetWrapper<ILayer>());
                    IEnumerable<ILayer> childTables = Value.StandaloneTables.Select(table => table.GetWrapper<ILayer>());
                    return childLayers.Union(childTables);
                }
            }

            public IAwaitableQuery<IRasterLayer> TableCollection { get; private set; }

            /// <summary>
            /// Sequence of the group's layers followed by its tables, both viewed as ILayer; the
            /// explicit IAwaitableQuery&lt;ILayer&gt; awaiter runs over this combined sequence.
            /// </summary>
            private IAwaitableQuery<ILayer> AllMembers =>
                AsyncSequenceHelpers.Concat<ILayer>(Layers.OfType<ILayer>(), TableCollection.OfType<ILayer>());
        }

        /// <summary>
        /// Gets raster info loading from BasicRasterLayerBase and the scale and path members from
        /// LayerWrapperBase.
        /// </summary>
        private class ImageServiceLayerWrapper :
            BasicRasterLayerBase,
            IImageServiceLayer,
            IFeatureLayer,
            ISpatialLayer,
            ILayer,
            IMapNode,
            IEntity,
            INamed,
            IOffsetPosition
        {
            private readonly ImageServiceLayer layer;

            public ImageServiceLayerWrapper(ImageServiceLayer layer) : base(layer)
            {
                this.layer = layer;
            }
        }

        private abstract class LayerWrapperBase<T>
            : MapMemberBase<T>,
                ISpatialLayer,
                ILayer,
                IMapNode,
                IEntity,
                INamed,
                IOffsetPosition
            where T : Layer
        {
            /// <summary>
            /// Spatial reference provider built from LoadSpatialReference.
            /// </summary>
            private readonly IValueAsync<ISpatialReference> spatialReference;
            /// <summary>
            /// Scales are copied once in the constructor, so MinScale and MaxScale keep their
            /// original values after MoveX or SetMaxScale change the layer.
            /// </summary>
            private readonly double minimumScale;
            private readonly double maximumScale;

            protected LayerWrapperBase(T layer) : base(layer)
            {
                spatialReference = PropertyFactory3.Create<ISpatialReference>(
                    new Func<ISpatialReference>(LoadSpatialReference), true);
                minimumScale = Value.MinScale;
                maximumScale = Value.MaxScale;
                // Replaces the name-only path that MapMemberBase set, because the base constructor
                // has already run by this point.
                MapPath = BuildMapPath(Value);
            }

            /// <summary>
            /// Prefixes the name of each enclosing layer, separated by a backslash, and stops at
            /// the first parent that is not a Layer, such as the map. A layer "Roads" inside group
            /// "Transport" inside group "Base" gives "Base\Transport\Roads".
            /// </summary>
            private static string BuildMapPath(Layer layer)
            {
                if (layer == null)
                    throw new ArgumentNullException(nameof(layer));

                string path = layer.Name;
                ILayerContainer container = layer.Parent;

                while (container is Layer parent)
                {
                    path = string.Concat(parent.Name, "\\", path);
                    container = parent.Parent;
                }

                return path;
            }

            public IValueAsync<ISpatialReference> SpatialReferenceSource => spatialReference;

            public double MinScale => minimumScale;

            /// <summary>
            /// Queues a change to the layer's minimum scale on the CIM thread.
            /// </summary>
            public Task MoveX(double scale) =>
                QueuedTask.Run(() => Value.SetMinScale(scale), TaskCreationOptions.None);

            public double MaxScale => maximumScale;

            public Task SetMaxScale(double scale) =>
                QueuedTask.Run(() => Value.SetMaxScale(scale), TaskCreationOptions.None);

            /// <summary>
            /// A layer with a broken data connection yields null instead of a spatial reference.
            /// </summary>
            private ISpatialReference LoadSpatialReference()
            {
                if (Value.ConnectionStatus == ConnectionStatus.Broken)
                    return null;

                return Value.GetSpatialReference().AsSpatialReference();
            }
        }

        private class MosaicLayerWrapper :
            CompositeLayerBase<MosaicLayer>,
            IMosaicLayer,
            TocAnnotationItem,
            ISpatialLayer,
            ILayer,
            IMapNode,
            IEntity,
            INamed,
            IOffsetPosition,
            ILayerSource<ISpatialLayer>,
            IAwaitableQuery<ISpatialLayer>,
            INotifyCollectionChanged
        {
            private readonly MosaicLayer layer;

            /// <summary>
            /// Calls Initialize right after construction, as the other composite wrappers do;
            /// Initialize must not be skipped.
            /// </summary>
            public static ILayer Create(MosaicLayer layer)
            {
                var wrapper = new MosaicLayerWrapper(layer);
                wrapper.Initialize();
                return wrapper;
            }

            private MosaicLayerWrapper(MosaicLayer layer) : base(layer) => this.layer = layer;

            public override bool IsGroup => true;

            /// <summary>
            /// Builds new wrappers on each enumeration, and OfType drops children that have no
            /// registered factory, so nulls never appear here.
            /// </summary>
            public override IEnumerable<IMapNode> ChildMembers =>
                layer.Layers.Select(child => child.GetWrapper<ILayer>()).OfType<IMapNode>();
        }

        private class CompositeLayerWrapper :
            CompositeLayerBase<CompositeLayer>
        {
            private readonly CompositeLayer layer;

            public static ILayer Create(CompositeLayer layer)
            {
                var wrapper = new CompositeLayerWrapper(layer);
                wrapper.Initialize();
                return wrapper;
            }

            private CompositeLayerWrapper(CompositeLayer layer) : base(layer) => this.layer = layer;

            public override bool IsGroup => true;

            /// <summary>
            /// Builds new wrappers on each enumeration, and OfType&lt;IMapNode&gt; removes null
            /// results for child types without a factory.
            /// </summary>
            public override IEnumerable<IMapNode> ChildMembers =>
                layer.Layers.Select(child => child.GetWrapper<ILayer>()).OfType<IMapNode>();
        }

        /// <summary>
        /// Shares raster loading with the image service wrapper through BasicRasterLayerBase.
        /// </summary>
        private class RasterLayerWrapper :
            BasicRasterLayerBase,
            RasterDataset2,
            IFeatureLayer,
            ISpatialLayer,
            ILayer,
            IMapNode,
            IEntity,
            INamed,
            IOffsetPosition
        {
            private readonly RasterLayer layer;

            public RasterLayerWrapper(RasterLayer layer) : base(layer)
            {
                this.layer = layer;
            }
        }

        private abstract class BasicRasterLayerBase :
            LayerWrapperBase<BasicRasterLayer>,
            IFeatureLayer,
            ISpatialLayer,
            ILayer,
            IMapNode,
            IEntity,
            INamed,
            IOffsetPosition
        {
            private readonly BasicRasterLayer layer;
            private readonly IValueAsync<IHasGeometryType> rasterInfo;

            protected BasicRasterLayerBase(BasicRasterLayer layer) : base(layer)
            {
                this.layer = layer;
                // Raster info is loaded through an async factory, and LoadRasterInfoAsync moves
                // the GetRaster call onto the CIM thread.
                rasterInfo = DeferredFactory.Create<IHasGeometryType>(
                    new Func<Task<IHasGeometryType>>(LoadRasterInfoAsync), false);
            }

            public IValueAsync<IHasGeometryType> RasterInfo => rasterInfo;

            private Task<IHasGeometryType> LoadRasterInfoAsync() => QueuedTask.Run(
                new Func<IHasGeometryType>(LoadRasterInfo),
                TaskCreationOptions.None);

            /// <summary>
            /// Called only through LoadRasterInfoAsync, so GetRaster always runs on the CIM thread.
            /// </summary>
            private IHasGeometryType LoadRasterInfo() => layer.GetRaster().ToRasterWrapper();
        }

        private abstract class MapMemberBase<T> : ValueHolder<T>, ILayer, IMapNode, IEntity, INamed
            where T : MapMember
        {
            private readonly string name;
            private string mapPath;
            private readonly string uri;
            private readonly bool isGroup;
            private readonly IEnumerable<IMapNode> childMembers;

            /// <summary>
            /// Name, URI and a default map path equal to the name are captured once from the
            /// member. A wrapper is a plain, non-group node with no children unless a derived class
            /// overrides IsGroup and ChildMembers.
            /// </summary>
            protected MapMemberBase(T member) : base(member)
            {
                name = member.Name;
                MapPath = member.Name;
                uri = member.URI;
                isGroup = false;
                childMembers = Array.Empty<IMapNode>();
            }

            public string Name => name;

            public string MapPath
            {
                get => mapPath;
                protected set => mapPath = value;
            }

            public string Uri => uri;

            public virtual bool IsGroup => isGroup;

            public virtual IEnumerable<IMapNode> ChildMembers => childMembers;
        }

        private partial class StandaloneTableWrapper :
            MapMemberBase<StandaloneTable>,
            IRasterLayer,
            FeatureSource3,
            ILayer,
            IMapNode,
            IEntity,
            INamed,
            ISelectionInfo,
            IRowCount,
            ILayerQuery<IBaseRecord>,
            ISelectableTable<IBaseRecord>,
            IAwaitableQuery<IBaseRecord>
        {
            private readonly ISelectableTable<IBaseRecord> records;
            private readonly IValueAsync<long> selectionCount;

            /// <summary>
            /// Builds the same row query and selection count setup as the feature layer wrapper,
            /// then replaces the default map path with the container-qualified one.
            /// </summary>
            public StandaloneTableWrapper(StandaloneTable table) : base(table)
            {
                // As with feature layers, the selection callback ignores its time, range and floor
                // arguments and uses only the filter and method.
                records = QueryableFactory.CreateRowQueryableWithTime<IBaseRecord>(table.Search, (filter, method, time, range, floor) => table.Select(filter, method));
                selectionCount = PropertyFactory3.Create<long>(GetSelectionCount, true);
                MapPath = BuildMapPath(table);
            }

            /// <summary>
            /// Prefixes enclosing layer names with backslashes, as for layers. A table "Owners" in
            /// group "Parcels" gives "Parcels\Owners".
            /// </summary>
            private static string BuildMapPath(StandaloneTable table)
            {
                if (table == null)
                    throw new ArgumentNullException(nameof(table));

                string path = table.Name;
                IStandaloneTableContainer container = table.Parent;

                while (container is Layer parent)
                {
                    path = string.Concat(parent.Name, "\\", path);
                    // The loop ends when the parent's parent is not a standalone table container,
                    // because the as cast then yields null.
                    container = parent.Parent as IStandaloneTableContainer;
                }

                return path;
            }

            /// <summary>
            /// Builds the descriptor from the table on the CIM thread.
            /// </summary>
            public Task<RasterDescriptor2> GetDescriptorAsync() =>
                QueuedTask.Run(new Func<RasterDescriptor2>(CreateDescriptor), TaskCreationOptions.None);

            public IValueAsync<long> RowsCount => records.RowsCount;

            public IValueAsync<long> SelectionCount => selectionCount;

            IAwaitableQuery<IBaseRecord> ISelectableTable<IBaseRecord>.GetItems(ISourceSettings settings) =>
                records.GetItems(settings);

            Task<ISelectableTable<IBaseRecord>> ISelectableTable<IBaseRecord>.SelectAsync(ISourceSettings settings) =>
                records.SelectAsync(settings);

            IAwaitableQuery<IBaseRecord> ILayerQuery<IBaseRecord>.GetItems(ISourceSettings settings) =>
                ((ILayerQuery<IBaseRecord>)records).GetItems(settings);

            Task<ISelectableTable<IBaseRecord>> ILayerQuery<IBaseRecord>.SelectAsync(ISourceSettings settings, WriteMode mode) =>
                ((ILayerQuery<IBaseRecord>)records).SelectAsync(settings, mode);

            public bool IsEditable => Value.IsEditable;

            public bool IsSelectable => Value.IsSelectable;

            public TaskAwaiter<IEnumerable<Task<IBaseRecord>>> GetAwaiter2() => records.GetAwaiter2();

            public IAwaitableQuery<TResult> OfType<TResult>() => records.OfType<TResult>();

            private long GetSelectionCount() => Value.SelectionCount;

            private RasterDescriptor2 CreateDescriptor() => new RasterDescriptor2(Value.GetTable());
        }

        #endregion
    }
}
