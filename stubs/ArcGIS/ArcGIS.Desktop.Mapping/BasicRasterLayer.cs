// Stand-in for the GIS host's SDK: a layer that shows a raster: the raster it was given, its extent and spatial reference.
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Desktop.Mapping {
	public abstract class BasicRasterLayer : Layer {
		private readonly Raster _raster;

		protected BasicRasterLayer() {
		}

		protected BasicRasterLayer(Raster raster) {
			_raster = raster;
		}

		public Raster GetRaster() => _raster;

		public Envelope QueryExtent(bool selectionOnly = false) => _raster?.GetExtent();

		public override SpatialReference GetSpatialReference() => _raster?.GetSpatialReference();
	}
}
