// Stand-in for the GIS host's SDK: a band of a raster dataset: its name, the dataset it belongs to (if given), and that dataset's
// extent and spatial reference.
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data.Raster {
	public class RasterBand : BasicRasterDataset {
		private readonly RasterDataset _rasterDataset;

		public RasterBand(string name) : this(null, name) {
		}

		public RasterBand(RasterDataset rasterDataset, string name) : base(rasterDataset?.Datastore, name) {
			_rasterDataset = rasterDataset;
		}

		public string Name => GetName();

		public RasterDataset GetRasterDataset() => _rasterDataset;

		public override Definition GetDefinition() => new Definition(GetName(), DatasetType.RasterBand);

		public Envelope GetExtent() => _rasterDataset?.GetExtent();

		public SpatialReference GetSpatialReference() => _rasterDataset?.GetSpatialReference();
	}
}
