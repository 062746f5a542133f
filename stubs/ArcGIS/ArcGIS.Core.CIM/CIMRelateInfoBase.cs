// Stand-in for the GIS host's SDK: a relate of a layer or table (held).
namespace ArcGIS.Core.CIM {
	public class CIMRelateInfoBase : CIMObject {
	}
}
