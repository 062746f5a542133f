// Stand-in for the GIS host's SDK: the time zone reference of a time range (held).
namespace ArcGIS.Core.CIM {
	public class TimeReference : CIMObject {
	}
}
