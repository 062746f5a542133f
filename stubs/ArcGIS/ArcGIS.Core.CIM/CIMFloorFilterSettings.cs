// Stand-in for the GIS host's SDK: a floor filter of a view (held; searches don't evaluate it).
namespace ArcGIS.Core.CIM {
	public class CIMFloorFilterSettings : CIMObject {
	}
}
