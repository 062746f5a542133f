// Stand-in for the GIS host's SDK: a layer of a raster dataset.
using ArcGIS.Core.Data.Raster;

namespace ArcGIS.Desktop.Mapping {
	public class RasterLayer : BasicRasterLayer {
		public RasterLayer() {
		}

		public RasterLayer(Raster raster) : base(raster) {
		}
	}
}
