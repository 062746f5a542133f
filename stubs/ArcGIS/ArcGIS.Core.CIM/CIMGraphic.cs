// Stand-in for the GIS host's SDK: the base of a graphic (a shape with a symbol) shown over a map (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMGraphic : CIMObject {
	}
}
