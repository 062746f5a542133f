// Stand-in for the GIS host's SDK: the image sublayer of a mosaic layer.
namespace ArcGIS.Desktop.Mapping {
	public class ImageMosaicSubLayer : BasicRasterLayer {
	}
}
