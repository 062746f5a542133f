// Stand-in for the GIS host's SDK: a raster dataset: the raster put in is handed back, with its name and format.
using ArcGIS.Core.Data;

namespace ArcGIS.Core.Data.Raster {
	public class RasterDataset : BasicRasterDataset {
		private readonly Raster _raster;
		private readonly string _format;

		public RasterDataset(Datastore datastore, string name, Raster raster, string format = null) : base(datastore, name) {
			_raster = raster;
			_format = format;
		}

		public Raster CreateFullRaster() => _raster;

		public RasterDatasetDefinition GetDefinition() => new RasterDatasetDefinition(GetName(), _format);
	}
}
