// Stand-in for the GIS host's SDK: a mesh symbol (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMMeshSymbol : CIMMultiLayerSymbol {
	}
}
