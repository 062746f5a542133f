// Stand-in for the GIS host's SDK: the base of a symbol definition (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMSymbol : CIMObject {
	}
}
