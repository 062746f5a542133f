// Stand-in for the GIS host's SDK: where a layer's data comes from (held, not opened).
namespace ArcGIS.Core.CIM {
	public abstract class CIMDataConnection : CIMObject {
	}
}
