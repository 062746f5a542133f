// Stand-in for the GIS host's SDK: a layer of graphics (nothing is drawn).
namespace ArcGIS.Desktop.Mapping {
	public class GraphicsLayer : Layer {
	}
}
