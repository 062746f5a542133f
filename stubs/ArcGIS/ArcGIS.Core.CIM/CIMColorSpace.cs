// Stand-in for the GIS host's SDK: the colour space a colour is defined in (held).
namespace ArcGIS.Core.CIM {
	public class CIMColorSpace : CIMObject {
	}
}
