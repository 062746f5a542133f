// Stand-in for the GIS host's SDK: a layer of a raster dataset.
namespace ArcGIS.Desktop.Mapping {
	public class RasterLayer : BasicRasterLayer {
	}
}
