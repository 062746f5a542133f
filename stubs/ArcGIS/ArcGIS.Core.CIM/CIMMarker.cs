// Stand-in for the GIS host's SDK: a marker symbol layer (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMMarker : CIMSymbolLayer {
	}
}
