// Stand-in for the GIS host's SDK: a procedural symbol layer (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMProceduralSymbolLayer : CIMSymbolLayer {
	}
}
