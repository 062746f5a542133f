/*
 * Adapts a feature data layer and a raster dataset to one dataset-item shape. Each wrapper stores
 * the wrapped element, a display name, a workspace path and optional record properties, all set in
 * the constructor. Async values are built through DeferredFactory.Create around private methods,
 * so descriptors, counts and geometry checks run only when awaited. The feature wrapper passes
 * counts through to its layer, while the raster wrapper reports zero counts and no geometry. Both
 * yield a null descriptor and an empty id when no element is wrapped.
 */
using System;
using System.Threading.Tasks;

using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FeatureClassDataSource2 : DataSourceProviderBase, IDatasetItem
    {
        private readonly IFeatureDataLayer DataElement2;
        private string _DisplayName;
        private string _SourcePath;
        private IRecordProperties? _DatasetInfo;

        public FeatureClassDataSource2(IFeatureDataLayer dataElement, string workspacePath, string datasetName, IRecordProperties? datasetInfo = null)
        {
            // The values are stored through the public setters; the discarded results of the
            // assignments are not used.
            _ = this.ItemPath = workspacePath;
            _ = this.ItemAlias = datasetName;
            DataElement2 = dataElement;
            _ = this.DatasetInfo = datasetInfo;
        }

        public IFeatureDataLayer FeatureClass => DataElement2;

        /// <summary>
        /// Each read of this property builds a new deferred value around GetDatasetDescriptor.
        /// </summary>
        public override IValueAsync<DataSourceDescriptor> DataSources
            => DeferredFactory.Create<DataSourceDescriptor>(GetDatasetDescriptor, false);

        public string ItemAlias
        {
            get => _DisplayName;
            set => _DisplayName = value;
        }

        public string ItemPath
        {
            get => _SourcePath;
            set => _SourcePath = value;
        }

        public IRecordProperties? DatasetInfo
        {
            get => _DatasetInfo;
            set => _DatasetInfo = value;
        }

        /// <summary>
        /// The flag comes from FeatureCount, which is the layer's selection count, so it is true
        /// only when that count is above zero.
        /// </summary>
        public IValueAsync<bool> HasGeometry
            => DeferredFactory.Create<bool>(CheckHasRowsAsync, false);

        public IValueAsync<long> RowCount
        {
            get
            {
                // With no layer wrapped, a deferred zero is returned so callers can still await a
                // count.
                return DataElement2 == null
                    ? DeferredFactory.Create<long>(() => Task.FromResult(0L), false)
                    : DataElement2.RowsCount;
            }
        }

        public IValueAsync<long> FeatureCount
        {
            get
            {
                // This reports SelectionCount, not RowsCount: a layer with 500 rows and 3 selected
                // gives 3 here and 500 from RowCount.
                return DataElement2 == null
                    ? DeferredFactory.Create<long>(() => Task.FromResult(0L), false)
                    : DataElement2.SelectionCount;
            }
        }

        /// <summary>
        /// Empty when no layer is wrapped or its MapPath is null.
        /// </summary>
        public string ItemId
            => DataElement2?.MapPath ?? string.Empty;

        public string DatasetName => ItemAlias;

        public object DataElement => DataElement2;

        /// <summary>
        /// Nothing is awaited, so completed tasks are returned; the shape type is stored as an int
        /// under the GeometryType subtype key.
        /// </summary>
        private Task<DataSourceDescriptor?> GetDatasetDescriptor()
        {
            if (DataElement2 == null)
            {
                return Task.FromResult<DataSourceDescriptor?>(null);
            }

            var descriptor = new DataSourceDescriptor();
            descriptor.Type = XtDatasetType.FeatureClass;
            descriptor.Subtypes.Add(DataSourceSubtype.GeometryType, (int)DataElement2.ShapeType);
            return Task.FromResult<DataSourceDescriptor?>(descriptor);
        }

        private async Task<bool> CheckHasRowsAsync()
        {
            return (await FeatureCount) > 0;
        }
    }

    /// <summary>
    /// Has the same naming and identity members as the feature wrapper, but the descriptor depends
    /// on the raster's info.
    /// </summary>
    internal sealed class RasterDataSource2 : DataSourceProviderBase, IDatasetItem
    {
        private readonly RasterDataset2 DataElement2;
        private string _DisplayName;
        private string _SourcePath;
        private IRecordProperties? _DatasetInfo;

        public RasterDataSource2(RasterDataset2 dataElement, string workspacePath, string datasetName, IRecordProperties? datasetInfo = null)
        {
            _ = this.ItemPath = workspacePath;
            _ = this.ItemAlias = datasetName;
            DataElement2 = dataElement;
            _ = this.DatasetInfo = datasetInfo;
        }

        public RasterDataset2 Raster => DataElement2;

        public override IValueAsync<DataSourceDescriptor> DataSources
            => DeferredFactory.Create<DataSourceDescriptor>(GetDatasetDescriptor, false);

        public string ItemAlias
        {
            get => _DisplayName;
            set => _DisplayName = value;
        }

        public string ItemPath
        {
            get => _SourcePath;
            set => _SourcePath = value;
        }

        public IRecordProperties? DatasetInfo
        {
            get => _DatasetInfo;
            set => _DatasetInfo = value;
        }

        /// <summary>
        /// Rasters report no geometry and zero row and feature counts whatever the dataset holds.
        /// </summary>
        public IValueAsync<bool> HasGeometry
            => DeferredFactory.Create<bool>(() => Task.FromResult(false), false);

        public IValueAsync<long> RowCount
            => DeferredFactory.Create<long>(() => Task.FromResult(0L), false);

        public IValueAsync<long> FeatureCount
            => DeferredFactory.Create<long>(() => Task.FromResult(0L), false);

        public string ItemId
            => DataElement2?.MapPath ?? string.Empty;

        public string DatasetName => ItemAlias;

        public object DataElement => DataElement2;

        /// <summary>
        /// Awaits RasterInfo and then its GeometryType; a result implementing IRasterBandWrapper
        /// selects RasterBand, and any other result, null included, selects RasterDataset.
        /// </summary>
        private async Task<DataSourceDescriptor?> GetDatasetDescriptor()
        {
            if (DataElement2 == null)
            {
                return null;
            }

            var descriptor = new DataSourceDescriptor();
            var data = await (await DataElement2.RasterInfo).GeometryType;
            if (data is IRasterBandWrapper)
            {
                descriptor.Type = XtDatasetType.RasterBand;
            }
            else
            {
                descriptor.Type = XtDatasetType.RasterDataset;
            }

            return descriptor;
        }
    }
}
