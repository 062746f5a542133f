// Stand-in for the GIS host's SDK: the base of how a renderer was made (held).
namespace ArcGIS.Core.CIM {
	public abstract class CIMRendererAuthoringInfo : CIMObject {
	}
}
