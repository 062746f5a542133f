// Stand-in for the GIS host's SDK: a layer of an elevation surface.
namespace ArcGIS.Desktop.Mapping {
	public class SurfaceLayer : Layer {
	}
}
