// Stand-in for the GIS host's SDK: a raster dataset: the raster put in is handed back, with its name, format, extent and
// spatial reference (the raster's).
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.Data.Raster {
	public class RasterDataset : BasicRasterDataset {
		private readonly Raster _raster;
		private readonly string _format;

		public RasterDataset(Datastore datastore, string name, Raster raster, string format = null) : base(datastore, name) {
			_raster = raster;
			_format = format;
		}

		public Raster CreateFullRaster() => _raster;

		public override RasterDatasetDefinition GetDefinition() => new RasterDatasetDefinition(GetName(), _format);

		public Envelope GetExtent() => _raster?.GetExtent();

		public SpatialReference GetSpatialReference() => _raster?.GetSpatialReference();
	}
}
