// Stand-in for the GIS host's SDK: a text graphic (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMTextGraphic : CIMObject {
	}
}
