// Stand-in for the GIS host's SDK: the definition of a layer (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMBaseLayer : CIMObject {
	}
}
