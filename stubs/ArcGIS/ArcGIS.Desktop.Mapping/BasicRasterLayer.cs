// Stand-in for the GIS host's SDK: a layer that shows a raster.
namespace ArcGIS.Desktop.Mapping {
	public abstract class BasicRasterLayer : Layer {
	}
}
