// Stand-in for the GIS host's SDK: a geometric effect of a symbol layer (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMGeometricEffect : CIMObject {
	}
}
