// Stand-in for the GIS host's SDK: the base of where markers are placed (held).
namespace ArcGIS.Core.CIM {
	public abstract class CIMMarkerPlacement : CIMObject {
	}
}
