// Stand-in for the GIS host's SDK: one graphic of a vector marker: a geometry and its symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMMarkerGraphic : CIMObject {
		public ArcGIS.Core.Geometry.Geometry Geometry { get; set; }
		public CIMSymbol Symbol { get; set; }
	}
}
