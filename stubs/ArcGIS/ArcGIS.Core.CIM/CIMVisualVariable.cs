// Stand-in for the GIS host's SDK: the base of a renderer's visual variables (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMVisualVariable : CIMObject {
	}
}
