// Stand-in for the GIS host's SDK: the definition of a view that a pane is created from (held, not drawn).
namespace ArcGIS.Core.CIM {
	public abstract class CIMView {
	}
}
