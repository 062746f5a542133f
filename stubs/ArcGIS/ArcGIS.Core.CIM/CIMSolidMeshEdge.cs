// Stand-in for the GIS host's SDK: the solid edges of a mesh symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMSolidMeshEdge : CIMSymbolLayer {
		public CIMColor Color { get; set; }
	}
}
