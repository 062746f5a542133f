/*
 * Wraps ArcGIS Pro datasets as data sources through a chain of classes, each adding what its
 * dataset kind exposes: the base keeps the dataset, its type, its path and a record-properties
 * handle; the table layer adds field definitions and a deferred row count; the feature-class layer
 * adds extent, spatial reference, shape type and Z/M flags; rasters take their extent and spatial
 * reference from whichever raster kind they hold. GetTextAsync and the row count reach the
 * geodatabase through QueuedTask.Run. The constructors call the dataset directly, so they rely on
 * the caller already being on the thread QueuedTask uses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Mapping;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;

using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    [DebuggerDisplay("{GetType().Name} - {DataSourcePath}")]
    [SuppressMessage("ReSharper", "RedundantOverride")]
    [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator")]
    internal class DatasetDataSource : ITypedDataSource, IDataSource
    {
        /// <summary>
        /// Protected so derived constructors can call GetRecordProperties again on their own typed
        /// reference, overwriting the value set in this constructor.
        /// </summary>
        protected IRecordProperties DatasetHandle;
        private readonly Dataset _dataset;
        private readonly XtDatasetType _datasetType;
        private readonly string _datasetPath;
        internal DatasetDataSource(Dataset dataset, string path)
        {
            _dataset = dataset;
            DatasetHandle = dataset.GetRecordProperties();
            _datasetType = dataset.GetDatasetType();
            _datasetPath = path;
        }

        internal Dataset Dataset { get { return _dataset; } }
        public XtDatasetType DatasetType { get { return _datasetType; } }
        public string DataSourcePath { get { return _datasetPath; } }
        /// <summary>
        /// The identifier is the path itself, so two sources built on the same path report the same
        /// identifier.
        /// </summary>
        public string Identifier => DataSourcePath;

        public Task<string> GetTextAsync()
        {
            return QueuedTask.Run(() =>
            {
                // A null dataset or a null name both end as an empty string, so callers never get
                // null text.
                string name = _dataset?.GetName();
                if (name == null)
                    name = string.Empty;
                return name;
            });
        }

        /// <summary>
        /// Properties and field alias names are one result: both return whatever
        /// DatasetHandle.GetProperties yields.
        /// </summary>
        public Task<Dictionary<string, string>> GetPropertiesAsync() => GetFieldAliasNames();

        public Task<Dictionary<string, string>> GetFieldAliasNames()
        {
            return DatasetHandle.GetProperties();
        }

        public virtual Task<DataSourceDescriptor> DescribeAsync()
        {
            var dataset = _dataset;
            // A null dataset gives a completed task whose result is null rather than a fault;
            // FeatureClassDataSource.DescribeAsync checks for this before adding to the
            // descriptor.
            if (dataset == null)
                return Task.FromResult<DataSourceDescriptor>(null);
            DataSourceDescriptor descriptor = new DataSourceDescriptor();
            descriptor.Type = dataset.GetDatasetType();
            return Task.FromResult(descriptor);
        }
    }

    [DebuggerDisplay("{GetType().Name} - {DataSourcePath}")]
    internal class TableDataSource : DatasetDataSource, IFieldSource
    {
        private readonly Table _table;
        private readonly IFieldDefinition[] _fields;
        private readonly IValueAsync<long> _rowCount;

        internal TableDataSource(Table table, string path)
            : base(table, path)
        {
            _table = table;
            // Field definitions are captured once here, so schema changes made after construction
            // are not reflected in Fields.
            _fields = _table.GetFields().Select(f => f.ToFieldDefinition()).ToArray();
            // The row count is wrapped in a deferred value built from GetRowCountAsync instead of
            // being counted in the constructor.
            _rowCount = DeferredFactory.Create<long>(GetRowCountAsync, false);
        }

        internal Table Table { get { return _table; } }
        public IFieldDefinition[] Fields { get { return _fields; } }
        /// <summary>
        /// Scans the field array on every call and is true if any field has the OID type.
        /// </summary>
        public bool HasObjectId { get { return Fields.Any(f => f.FieldType == SoldeVik.TelroDor.Objects.Data.FieldType.OID); } }
        public bool IsEditable { get { return true; } }

        /// <summary>
        /// Counts synchronously on the calling thread; GetRowCountAsync wraps this same call in
        /// QueuedTask.Run.
        /// </summary>
        internal long GetRowCount()
        {
            return Table.GetCount();
        }

        public IValueAsync<long> ObjectCount { get { return _rowCount; } }
        public bool IsSorted => false;

        private Task<long> GetRowCountAsync()
        {
            return QueuedTask.Run(() =>
            {
                return GetRowCount();
            });
        }
    }

    [DebuggerDisplay("{GetType().Name} - {DataSourcePath}")]
    internal class FeatureClassDataSource : TableDataSource, IGeometryDataSource, ISpatialDataSource
    {
        private readonly FeatureClass _featureClass;
        private readonly IEnvelope _extent;
        private readonly ISpatialReference _spatialReference;
        private readonly GeometryType _geometryType;
        private readonly bool _hasZ;
        private readonly bool _hasM;

        internal FeatureClassDataSource(FeatureClass featureClass, string path)
            : base(featureClass, path)
        {
            DatasetHandle = featureClass.GetRecordProperties();
            _featureClass = featureClass;
            // Extent, spatial reference, shape type and Z/M flags are read once and cached; the
            // using block disposes the definition right after these reads.
            _extent = featureClass.GetExtent().CreateIExtent();
            using (FeatureClassDefinition definition = _featureClass.GetDefinition())
            {
                _spatialReference = definition.GetSpatialReference().AsSpatialReference();
                _geometryType = definition.GetShapeType().ToGeometryType();
                _hasZ = definition.HasZ();
                _hasM = definition.HasM();
            }
        }

        internal FeatureClass FeatureClass { get { return _featureClass; } }
        public IEnvelope Extent { get { return _extent; } }
        public ISpatialReference SpatialReference { get { return _spatialReference; } }
        public bool IsGeometric => true;
        public GeometryType ShapeType { get { return _geometryType; } }
        public bool HasZ { get { return _hasZ; } }
        public bool HasM { get { return _hasM; } }

        public override async Task<DataSourceDescriptor> DescribeAsync()
        {
            DataSourceDescriptor descriptor = await base.DescribeAsync();
            if (descriptor == null)
                return null;
            // Adds the shape type, cast to its integer value, under the GeometryType subtype key
            // of the descriptor the base built.
            descriptor.Subtypes[DataSourceSubtype.GeometryType] = (int)ShapeType;
            return descriptor;
        }
    }

    [DebuggerDisplay("{GetType().Name} - {DataSourcePath}")]
    internal sealed class AnnotationDataSource : FeatureClassDataSource, IAnnotationDataSource
    {
        /// <summary>
        /// Adds no members; it only marks the feature class as an annotation source, and all data
        /// comes from FeatureClassDataSource.
        /// </summary>
        internal AnnotationDataSource(AnnotationFeatureClass annotationFeatureClass, string path)
            : base(annotationFeatureClass, path)
        {

        }
    }

    [SuppressMessage("ReSharper", "AccessToDisposedClosure")]
    internal sealed class RasterDataSource : DatasetDataSource, IRasterDataSource, ISpatialDataSource
    {
        private readonly BasicRasterDataset _rasterDataset;
        private readonly IEnvelope _extent;
        private readonly ISpatialReference _spatialReference;
        internal RasterDataSource(BasicRasterDataset rasterDataset, string path)
            : base(rasterDataset, path)
        {
            DatasetHandle = rasterDataset.GetRecordProperties();
            _rasterDataset = rasterDataset;

            // RasterDataset is tested before RasterBand; any other BasicRasterDataset kind leaves
            // Extent and SpatialReference null, so users of ISpatialDataSource must allow for null
            // here.
            RasterDataset rd = rasterDataset as RasterDataset;
            RasterBand rb = rasterDataset as RasterBand;
            if (rd != null)
            {
                _extent = rd.GetExtent().CreateIExtent();
                _spatialReference = rd.GetSpatialReference().AsSpatialReference();
            }
            else if (rb != null)
            {
                _extent = rb.GetExtent().CreateIExtent();
                _spatialReference = rb.GetSpatialReference().AsSpatialReference();
            }
            else
            {
                _extent = null;
                _spatialReference = null;
            }
        }

        internal BasicRasterDataset RasterDataset { get { return _rasterDataset; } }
        public IEnvelope Extent { get { return _extent; } }
        public ISpatialReference SpatialReference { get { return _spatialReference; } }
    }
}
