// Stand-in for the GIS host's SDK: a raster dataset: the raster put in is handed back, with its name, format, extent,
// spatial reference and bands (the raster's; named Band_1, Band_2, ...).
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data.Raster {
	public class RasterDataset : BasicRasterDataset {
		private readonly Raster _raster;
		private readonly string _format;

		public RasterDataset(Datastore datastore, string name, Raster raster, string format = null) : base(datastore, name) {
			_raster = raster;
			_format = format;
			if (raster != null) raster.RasterDataset = this;
		}

		public Raster CreateFullRaster() => _raster;

		public override RasterDatasetDefinition GetDefinition() => new RasterDatasetDefinition(GetName(), _format, _raster);

		public Envelope GetExtent() => _raster?.GetExtent();

		public SpatialReference GetSpatialReference() => _raster?.GetSpatialReference();

		public int GetBandCount() => _raster?.GetBandCount() ?? 0;

		// Its bands are named Band_1, Band_2, ...
		public RasterBand GetBand(int index) => index >= 0 && index < GetBandCount() ? new RasterBand(this, $"Band_{index + 1}") : null;

		public RasterBand GetBand(string name) => GetBandByName(name);

		public RasterBand GetBandByName(string name) {
			for (int i = 0; i < GetBandCount(); i++)
				if (string.Equals($"Band_{i + 1}", name, System.StringComparison.OrdinalIgnoreCase)) return GetBand(i);
			return null;
		}
	}
}
