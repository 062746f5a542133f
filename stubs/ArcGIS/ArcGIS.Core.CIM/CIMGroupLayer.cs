// Stand-in for the GIS host's SDK: the definition of a group layer: the URIs of its layers and standalone tables (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMGroupLayer : CIMBaseLayer {
		public string[] Layers { get; set; }
		public string[] StandaloneTables { get; set; }
	}
}
