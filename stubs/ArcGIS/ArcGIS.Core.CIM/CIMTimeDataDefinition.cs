// Stand-in for the GIS host's SDK: whether a table's time is enabled (held).
namespace ArcGIS.Core.CIM {
	public class CIMTimeDataDefinition : CIMObject {
		public bool EnableTime { get; set; }
	}
}
