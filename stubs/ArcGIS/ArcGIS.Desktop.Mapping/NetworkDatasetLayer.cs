// Stand-in for the GIS host's SDK: a layer of a network dataset.
namespace ArcGIS.Desktop.Mapping {
	public class NetworkDatasetLayer : Layer {
	}
}
