// Stand-in for the GIS host's SDK: the definition of a topology layer: the URIs of its layers (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMTopologyLayer : CIMBaseLayer {
		public CIMDataConnection DataConnection { get; set; }
		public string[] Layers { get; set; }
	}
}
