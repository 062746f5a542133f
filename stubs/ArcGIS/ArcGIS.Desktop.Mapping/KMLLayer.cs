// Stand-in for the GIS host's SDK: a layer of a KML file.
namespace ArcGIS.Desktop.Mapping {
	public class KMLLayer : Layer {
	}
}
