// Stand-in for the GIS host's SDK: the definition of a raster dataset or band: what both know, the spatial reference of the raster
// behind them (none without a raster).
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data.Raster {
	public abstract class BasicRasterDatasetDefinition : Definition {
		private readonly Raster _raster;

		private protected BasicRasterDatasetDefinition(string name, DatasetType datasetType, Raster raster) : base(name, datasetType) {
			_raster = raster;
		}

		public SpatialReference GetSpatialReference() => _raster?.GetSpatialReference();
	}
}
