// Stand-in for the GIS host's SDK: a layer of an image service.
namespace ArcGIS.Desktop.Mapping {
	public class ImageServiceLayer : BasicRasterLayer {
	}
}
