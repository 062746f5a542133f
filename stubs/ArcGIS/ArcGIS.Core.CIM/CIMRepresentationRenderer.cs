// Stand-in for the GIS host's SDK: a representation renderer definition (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRepresentationRenderer : CIMRenderer {
	}
}
