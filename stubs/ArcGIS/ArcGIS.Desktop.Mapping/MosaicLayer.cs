// Stand-in for the GIS host's SDK: a layer of a mosaic dataset.
namespace ArcGIS.Desktop.Mapping {
	public class MosaicLayer : CompositeLayer {
	}
}
