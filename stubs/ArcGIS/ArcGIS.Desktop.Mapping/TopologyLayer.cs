// Stand-in for the GIS host's SDK: a layer of a topology.
namespace ArcGIS.Desktop.Mapping {
	public class TopologyLayer : CompositeLayer {
	}
}
