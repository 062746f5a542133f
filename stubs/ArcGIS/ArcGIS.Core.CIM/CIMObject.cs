// Stand-in for the GIS host's SDK: the base of the host's cartographic definitions (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMObject {
	}
}
