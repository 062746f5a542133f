// Stand-in for the GIS host's SDK: a layer of a topology: the topology it was given.
namespace ArcGIS.Desktop.Mapping {
	public class TopologyLayer : CompositeLayer {
		private readonly ArcGIS.Core.Data.Topology.Topology _topology;

		public TopologyLayer(ArcGIS.Core.Data.Topology.Topology topology = null) {
			_topology = topology;
		}

		public ArcGIS.Core.Data.Topology.Topology GetTopology() => _topology;
	}
}
