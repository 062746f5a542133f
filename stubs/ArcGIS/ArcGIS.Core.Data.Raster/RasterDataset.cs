// Stand-in for the GIS host's SDK: a raster dataset: the raster put in is handed back.
using ArcGIS.Core.Data;

namespace ArcGIS.Core.Data.Raster {
	public class RasterDataset : BasicRasterDataset {
		private readonly Raster _raster;

		public RasterDataset(Datastore datastore, string name, Raster raster) : base(datastore, name) {
			_raster = raster;
		}

		public Raster CreateFullRaster() => _raster;

		public RasterDatasetDefinition GetDefinition() => new RasterDatasetDefinition(GetName());
	}
}
