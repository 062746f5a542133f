/*
 * Extension methods wrap ArcGIS Pro feature classes, tables, raster datasets, raster bands and
 * rasters in objects that expose their metadata and rows as async values. Each dataset wrapper
 * receives a factory for a definition wrapper. DatasetWrapperBase hands that factory to
 * PropertyFactory3, and the definition wrapper's constructor invokes its own definition getter, so
 * the underlying Definition is fetched whenever PropertyFactory3 runs that factory. Dataset-level
 * values such as Name, AliasName, extent and shape type are chained through DeferredFactory: first
 * await Source to get the definition wrapper, then await that wrapper's own value. Row access goes
 * through queryables that QueryableFactory builds over the table's Search and an ObjectID Select,
 * while RasterWrapper reaches its dataset through QueuedTask.Run.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static partial class DatasetExtensions
    {
        #region Extensions

        /// <summary>
        /// The result serves both table-row and shaped-record queries, plus extent, spatial
        /// reference and shape type, from one object.
        /// </summary>
        public static IFeatureClassWrapper ToFeatureClassWrapper(this FeatureClass @this)
        {
            return new FeatureClassWrapper(@this);
        }

        public static ITableWrapper ToTableWrapper(this Table @this)
        {
            return new TableDatasetWrapper(@this);
        }

        public static IBasicRasterDatasetWrapper ToBasicRasterDatasetWrapper(this BasicRasterDataset @this)
        {
            return new BasicRasterDatasetWrapper(@this);
        }

        /// <summary>
        /// The wrapper is typed only as IHasGeometryType, whose GeometryType value resolves to the
        /// raster's dataset wrapper.
        /// </summary>
        public static IHasGeometryType ToRasterWrapper(this Raster @this)
        {
            return new RasterWrapper(@this);
        }

        public static IRasterBandWrapper ToRasterBandWrapper(this RasterBand @this)
        {
            return new RasterBandDatasetWrapper(@this);
        }

        public static IRasterDatasetWrapper ToRasterDatasetWrapper(this RasterDataset @this)
        {
            return new RasterDatasetWrapper(@this);
        }

        #endregion Extensions

        #region Definitions

        /// <summary>
        /// Holds one Definition and exposes its name as an async value built from ReadName;
        /// subclasses read further values from the protected Definition.
        /// </summary>
        private abstract class DefinitionWrapper<T0> : INamedValue where T0 : Definition
        {
            private readonly T0 _definition;
            private readonly IValueAsync<string> _name;

            #region Constructors

            /// <summary>
            /// The definition is stored as given and not checked here, so a null definition
            /// surfaces only when ReadName or a subclass reader runs.
            /// </summary>
            protected DefinitionWrapper(T0 definition)
            {
                _definition = definition;
                _name = PropertyFactory3.Create<string>(ReadName, true);
            }

            #endregion Constructors

            #region Properties

            protected T0 Definition => _definition;

            public IValueAsync<string> Name => _name;

            #endregion Properties

            #region Private Methods

            /// <summary>
            /// Runs when the Name value evaluates it, not during construction.
            /// </summary>
            private string ReadName()
            {
                return Definition.GetName();
            }

            #endregion Private Methods
        }

        /// <summary>
        /// Used for basic raster datasets, where only the name is read from the Definition.
        /// </summary>
        private sealed class GenericDefinitionWrapper : DefinitionWrapper<Definition>
        {
            public GenericDefinitionWrapper(Definition definition)
                : base(definition)
            {
            }
        }

        /// <summary>
        /// Adds extent, spatial reference and shape type to the alias and model names from
        /// TableDefinitionWrapperBase; the passed getter is invoked once, in the base constructor.
        /// </summary>
        private sealed class FeatureClassInfo : TableDefinitionWrapperBase<FeatureClassDefinition>,
            IShapeDescriptor, IModelNames, INamedValue
        {
            private readonly IValueAsync<IEnvelope> _fields;
            private readonly IValueAsync<ISpatialReference> _spatialReference;
            private readonly IValueAsync<GeometryType> _shapeType;

            #region Constructors

            public FeatureClassInfo(Func<FeatureClassDefinition> definitionFunc)
                : base(definitionFunc)
            {
                // _fields holds the extent and is exposed as ExtentValue.
                _fields = PropertyFactory3.Create<IEnvelope>(ReadFields, true);
                _spatialReference = PropertyFactory3.Create<ISpatialReference>(ReadSpatialReference, true);
                _shapeType = PropertyFactory3.Create<GeometryType>(ReadShapeType, true);
            }

            #endregion Constructors

            #region Properties

            public IValueAsync<IEnvelope> ExtentValue => _fields;

            public IValueAsync<ISpatialReference> SpatialRefValue => _spatialReference;

            public IValueAsync<GeometryType> ShapeType => _shapeType;

            #endregion Properties

            #region Private Methods

            /// <summary>
            /// Converts the definition's envelope with CreateIExtent into the IEnvelope type used
            /// by the geometry objects.
            /// </summary>
            private IEnvelope ReadFields()
            {
                return Definition.GetExtent().CreateIExtent();
            }

            private ISpatialReference ReadSpatialReference()
            {
                // The SDK spatial reference is converted with AsSpatialReference, so callers get
                // ISpatialReference rather than the ArcGIS type.
                return Definition.GetSpatialReference().AsSpatialReference();
            }

            private GeometryType ReadShapeType()
            {
                // The SDK shape type is mapped through ToGeometryType into the GeometryType
                // exposed as ShapeType.
                return Definition.GetShapeType().ToGeometryType();
            }

            #endregion Private Methods
        }

        /// <summary>
        /// Width and Height come from the band definition's GetWidth and GetHeight, and CellSize
        /// from GetMeanCellSize.
        /// </summary>
        private abstract class RasterBandWrapperBase : DefinitionWrapper<RasterBandDefinition>, IRasterInfo, INamedValue
        {
            private readonly IValueAsync<int> _blockWidth;
            private readonly IValueAsync<int> _blockHeight;
            private readonly IValueAsync<Tuple<double, double>> _valueRange;

            #region Constructors

            /// <summary>
            /// The getter is invoked immediately, so the band definition is fetched when this
            /// wrapper is built, which happens inside the factory DatasetWrapperBase gives to
            /// PropertyFactory3.
            /// </summary>
            protected RasterBandWrapperBase(Func<RasterBandDefinition> rasterBandDefinitionFunc)
                : base(rasterBandDefinitionFunc.Invoke())
            {
                _blockWidth = PropertyFactory3.Create<int>(ReadBlockWidth, true);
                _blockHeight = PropertyFactory3.Create<int>(ReadBlockHeight, true);
                _valueRange = PropertyFactory3.Create<Tuple<double, double>>(ReadValueRange, true);
            }

            #endregion Constructors

            #region Properties

            public IValueAsync<int> Width => _blockWidth;

            public IValueAsync<int> Height => _blockHeight;

            public IValueAsync<Tuple<double, double>> CellSize => _valueRange;

            #endregion Properties

            #region Private Methods

            private int ReadBlockWidth()
            {
                return Definition.GetWidth();
            }

            private int ReadBlockHeight()
            {
                return Definition.GetHeight();
            }

            private Tuple<double, double> ReadValueRange()
            {
                // GetMeanCellSize returns a pair of doubles, passed through unchanged as the
                // CellSize value.
                return Definition.GetMeanCellSize();
            }

            #endregion Private Methods
        }

        private sealed class RasterBandWrapper : RasterBandWrapperBase
        {
            public RasterBandWrapper(Func<RasterBandDefinition> rasterBandDefinitionFunc)
                : base(rasterBandDefinitionFunc)
            {
            }
        }

        /// <summary>
        /// Exposes band count plus comma-joined band names and pixel types, each read band by band
        /// from the dataset definition.
        /// </summary>
        private abstract class RasterDatasetDefinitionWrapperBase : DefinitionWrapper<RasterDatasetDefinition>,
            IBandedRaster, INamedValue
        {
            private readonly IValueAsync<int> _bandCount;
            private readonly IValueAsync<string> _path;
            private readonly IValueAsync<string> _formatName;

            #region Constructors

            /// <summary>
            /// The getter must return a RasterDatasetDefinition: the as cast turns any other type
            /// into null, and every reader below dereferences Definition.
            /// </summary>
            protected RasterDatasetDefinitionWrapperBase(Func<Definition> rasterDatasetDefinitionFunc)
                : base(rasterDatasetDefinitionFunc.Invoke() as RasterDatasetDefinition)
            {
                _bandCount = PropertyFactory3.Create<int>(ReadBandCount, true);
                _path = PropertyFactory3.Create<string>(ReadPath, true);
                _formatName = PropertyFactory3.Create<string>(ReadFormatName, true);
            }

            #endregion Constructors

            #region Properties

            public IValueAsync<int> BandCount => _bandCount;

            /// <summary>
            /// BandNames is backed by _path, which ReadPath fills.
            /// </summary>
            public IValueAsync<string> BandNames => _path;

            public IValueAsync<string> PixelTypes => _formatName;

            #endregion Properties

            #region Private Methods

            private int ReadBandCount()
            {
                return Definition.GetBandCount();
            }

            private string ReadPath()
            {
                // Joins band names in index order: three bands named A, B and C give "A,B,C",
                // while zero bands give an empty range and so an empty string.
                return string.Join(",", Enumerable.Range(0, Definition.GetBandCount()).Select(i => Definition.GetBand(i).GetName()));
            }

            private string ReadFormatName()
            {
                // Same walk as ReadPath, but over each band's pixel type; string.Join calls
                // ToString on each enum value, giving a comma-separated list of enum names.
                return string.Join(",", Enumerable.Range(0, Definition.GetBandCount()).Select(i => Definition.GetBand(i).GetPixelType()));
            }

            #endregion Private Methods
        }

        private sealed class RasterDatasetDefinitionWrapper : RasterDatasetDefinitionWrapperBase
        {
            public RasterDatasetDefinitionWrapper(Func<Definition> rasterDatasetDefinitionFunc)
                : base(rasterDatasetDefinitionFunc)
            {
            }
        }

        /// <summary>
        /// The TableDefinition constraint lets FeatureClassDefinition share this base, so feature
        /// classes and plain tables expose alias and model names the same way.
        /// </summary>
        private abstract class TableDefinitionWrapperBase<T0> : DefinitionWrapper<T0>, IModelNames, INamedValue
            where T0 : TableDefinition
        {
            private readonly IValueAsync<string> _aliasName;
            private readonly IValueAsync<string> _modelName;

            /// <summary>
            /// The getter is invoked right away, so the table definition is fetched when this
            /// wrapper is built.
            /// </summary>
            protected TableDefinitionWrapperBase(Func<T0> func) : base(func.Invoke())
            {
                _aliasName = PropertyFactory3.Create<string>(ReadAliasName, true);
                _modelName = PropertyFactory3.Create<string>(ReadModelName, true);
            }

            public IValueAsync<string> AliasName => _aliasName;

            public IValueAsync<string> ModelName => _modelName;

            private string ReadAliasName()
            {
                return Definition.GetAliasName();
            }

            private string ReadModelName()
            {
                return Definition.GetModelName();
            }
        }

        /// <summary>
        /// Used by TableDatasetWrapper for plain tables.
        /// </summary>
        private sealed class TableDefinitionWrapper : TableDefinitionWrapperBase<TableDefinition>
        {
            public TableDefinitionWrapper(Func<TableDefinition> func) : base(func)
            {
            }
        }

        #endregion Definitions

        #region Dataset

        /// <summary>
        /// Keeps the dataset through ValueHolder, the definition wrapper (T1) as Source, and the
        /// datastore item as Fields.
        /// </summary>
        private abstract class DatasetWrapperBase<T0, T1> : ValueHolder<T0>, IFieldContainer, IDatasetAccess, INamedValue
            where T0 : Dataset
            where T1 : INamedValue
        {
            private readonly IValueAsync<T1> _source;
            private readonly IValueAsync<string> _name;
            private readonly IValueAsync<IDatasetSource2> _metadata;

            #region Constructors

            protected DatasetWrapperBase(T0 dataset, Func<T1> dataDefinitionFunc)
                : base(dataset)
            {
                // dataDefinitionFunc builds the definition wrapper, whose own constructor then
                // fetches the definition.
                _source = PropertyFactory3.Create<T1>(dataDefinitionFunc, true);
                // The dataset's datastore is converted through ToItemAsync and exposed as Fields.
                _metadata = PropertyFactory3.CreateAsync<IDatasetSource2>(
                    () => dataset.GetDatastore().ToItemAsync(), true);
                // Two awaits: the first resolves Source to the definition wrapper, the second
                // awaits that wrapper's Name, so the result is the definition's GetName() value.
                _name = DeferredFactory.Create<string>(async () => await (await Source).Name, false);
            }

            #endregion Constructors

            #region Properties

            /// <summary>
            /// Protected so subclasses can chain their own values off the definition wrapper the
            /// same way Name does.
            /// </summary>
            protected IValueAsync<T1> Source => _source;

            public IValueAsync<string> Name => _name;

            public IValueAsync<IDatasetSource2> Fields => _metadata;

            #endregion Properties
        }

        #endregion Dataset

        #region FeatureClass

        private sealed partial class FeatureClassWrapper : TableWrapperBase<FeatureClass, IShapeDescriptor>,
            IFeatureClassWrapper, IFieldContainer, IDatasetAccess, INamedValue, ISelectableTable<IShapedRecord>,
            IRowCount, IAwaitableQuery<IShapedRecord>, IShapeDescriptor, IModelNames
        {
            /// <summary>
            /// A second queryable over the same feature class, typed as IShapedRecord;
            /// TableWrapperBase keeps its own ITableRow queryable for the table-row interfaces.
            /// </summary>
            private readonly ISelectableTable<IShapedRecord> _features;
            private readonly IValueAsync<IEnvelope> _fields;
            private readonly IValueAsync<ISpatialReference> _spatialReference;
            private readonly IValueAsync<GeometryType> _shapeType;

            /// <summary>
            /// The base receives a factory that builds FeatureClassInfo around
            /// featureClass.GetDefinition, so Source here is a FeatureClassInfo carrying extent,
            /// spatial reference and shape type.
            /// </summary>
            public FeatureClassWrapper(FeatureClass featureClass)
                : base(featureClass, () => new FeatureClassInfo(featureClass.GetDefinition))
            {
                // Search serves queries, and the lambda serves selections, always by ObjectID with
                // the caller's option.
                _features = QueryableFactory.CreateRowQueryable<IShapedRecord>(featureClass.Search,
                    (queryFilter, option) => featureClass.Select(queryFilter, SelectionType.ObjectID, option));
                // Same two-step chain as Name: await Source to get the FeatureClassInfo, then
                // await its extent value.
                _fields = DeferredFactory.Create<IEnvelope>(async () => await (await Source).ExtentValue, false);
                _spatialReference = DeferredFactory.Create<ISpatialReference>(async () => await (await Source).SpatialRefValue, false);
                _shapeType = DeferredFactory.Create<GeometryType>(async () => await (await Source).ShapeType, false);
            }

            private ISelectableTable<IShapedRecord> Features => _features;

            /// <summary>
            /// Hides the base GetAwaiter2, so awaiting through this type yields shaped-record
            /// tasks; a reference typed as the base class still gets the ITableRow awaiter.
            /// </summary>
            public new TaskAwaiter<IEnumerable<Task<IShapedRecord>>> GetAwaiter2()
            {
                return Features.GetAwaiter2();
            }

            /// <summary>
            /// Because the class lists IRowCount again, this public property takes over
            /// IRowCount.RowsCount from the base's explicit implementation, so counts come from the
            /// shaped-record queryable.
            /// </summary>
            public IValueAsync<long> RowsCount => Features.RowsCount;

            /// <summary>
            /// Serves ISelectableTable of IShapedRecord; the ITableRow versions remain the base's
            /// explicit implementations.
            /// </summary>
            public IAwaitableQuery<IShapedRecord> GetItems(ISourceSettings settings = null)
            {
                return Features.GetItems(settings);
            }

            public Task<ISelectableTable<IShapedRecord>> SelectAsync(ISourceSettings settings = null)
            {
                return Features.SelectAsync(settings);
            }

            public IValueAsync<IEnvelope> ExtentValue => _fields;

            public IValueAsync<ISpatialReference> SpatialRefValue => _spatialReference;

            public IValueAsync<GeometryType> ShapeType => _shapeType;
        }

        #endregion FeatureClass

        #region Table

        /// <summary>
        /// Adds row queries, counts, and alias and model names to DatasetWrapperBase; T1 must be
        /// IModelNames so AliasName and ModelName can be chained off Source.
        /// </summary>
        private abstract class TableWrapperBase<T0, T1> : DatasetWrapperBase<T0, T1>, ISelectableTable<ITableRow>,
            IRowCount, IAwaitableQuery<ITableRow>
            where T0 : Table
            where T1 : IModelNames
        {
            private readonly ISelectableTable<ITableRow> _rows;
            private readonly IValueAsync<string> _aliasName;
            private readonly IValueAsync<string> _modelName;

            #region Constructors

            protected TableWrapperBase(T0 table, Func<T1> tableDefinitionFunc)
                : base(table, tableDefinitionFunc)
            {
                // Called with the table's definition getter before the row queryable is built.
                TableDefinitionPrimer.Prime(table.GetDefinition);
                // Same Search and ObjectID Select pair as FeatureClassWrapper, typed as ITableRow.
                _rows = QueryableFactory.CreateRowQueryable<ITableRow>(table.Search,
                    (queryFilter, option) => table.Select(queryFilter, SelectionType.ObjectID, option));
                _aliasName = DeferredFactory.Create<string>(async () => await (await Source).AliasName, false);
                _modelName = DeferredFactory.Create<string>(async () => await (await Source).ModelName, false);
            }

            #endregion Constructors

            #region Properties

            protected ISelectableTable<ITableRow> Rows => _rows;

            public IValueAsync<string> AliasName => _aliasName;

            public IValueAsync<string> ModelName => _modelName;

            #endregion Properties

            /// <summary>
            /// Awaiting the wrapper awaits Rows, yielding one task per row.
            /// </summary>
            public TaskAwaiter<IEnumerable<Task<ITableRow>>> GetAwaiter2()
            {
                return Rows.GetAwaiter2();
            }

            /// <summary>
            /// Type filtering is delegated to the ITableRow queryable.
            /// </summary>
            public IAwaitableQuery<TResult> OfType<TResult>()
            {
                return Rows.OfType<TResult>();
            }

            /// <summary>
            /// Explicit, so a derived class that re-lists IRowCount with a public RowsCount
            /// replaces this mapping.
            /// </summary>
            IValueAsync<long> IRowCount.RowsCount => Rows.RowsCount;

            /// <summary>
            /// Reachable only through an ISelectableTable of ITableRow reference.
            /// </summary>
            IAwaitableQuery<ITableRow> ISelectableTable<ITableRow>.GetItems(ISourceSettings settings)
            {
                return Rows.GetItems(settings);
            }

            Task<ISelectableTable<ITableRow>> ISelectableTable<ITableRow>.SelectAsync(ISourceSettings settings)
            {
                return Rows.SelectAsync(settings);
            }
        }

        /// <summary>
        /// Its Source is a TableDefinitionWrapper over table.GetDefinition, giving alias and model
        /// names for a plain table.
        /// </summary>
        private class TableDatasetWrapper : TableWrapperBase<Table, IModelNames>, ITableWrapper, IFieldContainer,
            IDatasetAccess, INamedValue, IModelNames, ISelectableTable<ITableRow>, IRowCount, IAwaitableQuery<ITableRow>
        {
            public TableDatasetWrapper(Table table)
                : base(table, () => new TableDefinitionWrapper(table.GetDefinition))
            {
            }
        }

        #endregion Table

        #region Raster

        /// <summary>
        /// Adds nothing to DatasetWrapperBase except the BasicRasterDataset constraint on T0, which
        /// the band and dataset wrappers share.
        /// </summary>
        private abstract class BasicRasterDatasetWrapperBase<T0, T1> : DatasetWrapperBase<T0, T1>
            where T0 : BasicRasterDataset
            where T1 : INamedValue
        {
            public BasicRasterDatasetWrapperBase(T0 dataset, Func<T1> dataDefinitionFunc)
                : base(dataset, dataDefinitionFunc)
            {
            }
        }

        private class BasicRasterDatasetWrapper : BasicRasterDatasetWrapperBase<BasicRasterDataset, INamedValue>,
            IBasicRasterDatasetWrapper, IFieldContainer, IDatasetAccess, INamedValue
        {
            /// <summary>
            /// GetDefinition() is called inside the lambda, so the definition is fetched only when
            /// the factory runs, and only its name is exposed.
            /// </summary>
            public BasicRasterDatasetWrapper(BasicRasterDataset dataset)
                : base(dataset, () => new GenericDefinitionWrapper(dataset.GetDefinition()))
            {
            }
        }

        /// <summary>
        /// A Raster is not a Dataset, so this skips DatasetWrapperBase and exposes only its source
        /// dataset, under the GeometryType property.
        /// </summary>
        internal sealed class RasterWrapper : ValueHolder<Raster>, IHasGeometryType
        {
            /// <summary>
            /// The same raster the base stores, kept here for LoadBasicRasterDataset.
            /// </summary>
            private readonly Raster _raster;
            private readonly IValueAsync<IFieldGroup> _basicRasterDataset;

            #region Constructors

            public RasterWrapper(Raster raster)
                : base(raster)
            {
                _raster = raster;
                // The dataset is loaded through LoadBasicRasterDatasetAsync when the deferred
                // value runs, not in the constructor.
                _basicRasterDataset = DeferredFactory.Create<IFieldGroup>(LoadBasicRasterDatasetAsync, false);
            }

            #endregion Constructors

            #region Properties

            public IValueAsync<IFieldGroup> GeometryType => _basicRasterDataset;

            #endregion Properties

            #region Private Methods

            private Task<IFieldGroup> LoadBasicRasterDatasetAsync()
            {
                // QueuedTask.Run moves the load onto ArcGIS Pro's main CIM thread, where
                // ArcGIS.Core calls such as GetRasterDataset must run.
                return QueuedTask.Run<IFieldGroup>(LoadBasicRasterDataset, TaskCreationOptions.None);
            }

            private IBasicRasterDatasetWrapper LoadBasicRasterDataset()
            {
                // The dataset wrapper is returned as IFieldGroup through the QueuedTask result
                // type.
                return _raster.GetRasterDataset().ToBasicRasterDatasetWrapper();
            }

            #endregion Private Methods
        }

        private sealed class RasterBandDatasetWrapper : BasicRasterDatasetWrapperBase<RasterBand, INamedValue>,
            IRasterBandWrapper, IBasicRasterDatasetWrapper, IFieldContainer, IDatasetAccess, INamedValue
        {
            /// <summary>
            /// Its Source is a RasterBandWrapper over band.GetDefinition, giving width, height and
            /// mean cell size.
            /// </summary>
            public RasterBandDatasetWrapper(RasterBand band)
                : base(band, () => new RasterBandWrapper(band.GetDefinition))
            {
            }
        }

        private sealed class RasterDatasetWrapper : BasicRasterDatasetWrapperBase<RasterDataset, IBandedRaster>,
            IRasterDatasetWrapper, IBasicRasterDatasetWrapper, IFieldContainer, IDatasetAccess, INamedValue
        {
            /// <summary>
            /// The GetDefinition method group converts to a Func of Definition because it returns a
            /// reference type derived from Definition; the base casts it back.
            /// </summary>
            public RasterDatasetWrapper(RasterDataset dataset)
                : base(dataset, () => new RasterDatasetDefinitionWrapper(dataset.GetDefinition))
            {
            }
        }

        #endregion Raster
    }
}
