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

		// Its dataset's raster, at the band's index (Band_<n>).
		public override RasterBandDefinition GetDefinition() => new RasterBandDefinition(GetName(), _rasterDataset?.CreateFullRaster(),
			int.TryParse(GetName().StartsWith("Band_") ? GetName().Substring(5) : null, out int number) ? number - 1 : -1);

		public Envelope GetExtent() => _rasterDataset?.GetExtent();

		// A one-band raster of its dataset's cells of this band (null when it belongs to no dataset with a raster).
		public Raster CreateDefaultRaster() {
			var raster = _rasterDataset?.CreateFullRaster();
			int index = int.TryParse(GetName().StartsWith("Band_") ? GetName().Substring(5) : null, out int number) ? number - 1 : -1;
			return raster == null || index < 0 || index >= raster.GetBandCount() ? null : raster.CopyBand(index);
		}

		public SpatialReference GetSpatialReference() => _rasterDataset?.GetSpatialReference();
	}
}
