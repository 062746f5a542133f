// Stand-in for the GIS host's SDK: a layer that shows a raster: the raster it was given, its extent and spatial reference, its colorizer.
using ArcGIS.Core.CIM;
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

		// The colorizer kept in its definition (none until set).
		public CIMRasterColorizer GetColorizer() => (GetDefinition() as CIMRasterLayer)?.Colorizer;

		public void SetColorizer(CIMRasterColorizer colorizer) {
			var definition = GetDefinition() as CIMRasterLayer ?? new CIMRasterLayer { Name = Name };
			definition.Colorizer = colorizer;
			SetDefinition(definition);
		}

		public override Envelope QueryExtent(bool selectionOnly = false) => _raster?.GetExtent();

		public override SpatialReference GetSpatialReference() => _raster?.GetSpatialReference();
	}
}
