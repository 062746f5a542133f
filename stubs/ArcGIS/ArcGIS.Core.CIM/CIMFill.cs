// Stand-in for the GIS host's SDK: a fill symbol layer (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMFill : CIMSymbolLayer {
	}
}
