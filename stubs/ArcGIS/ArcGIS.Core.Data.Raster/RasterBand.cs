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

		// Its dataset's path, then its name.
		public override System.Uri GetPath() => _rasterDataset == null ? base.GetPath()
			: new System.Uri(System.IO.Path.Combine(_rasterDataset.GetPath().OriginalString, GetName()), System.UriKind.RelativeOrAbsolute);

		public override Definition GetDefinition() => new Definition(GetName(), DatasetType.RasterBand);

		public Envelope GetExtent() => _rasterDataset?.GetExtent();

		public SpatialReference GetSpatialReference() => _rasterDataset?.GetSpatialReference();
	}
}
