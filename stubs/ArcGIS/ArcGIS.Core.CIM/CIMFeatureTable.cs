// Stand-in for the GIS host's SDK: a feature layer's table definition: its time definitions (held).
namespace ArcGIS.Core.CIM {
	public class CIMFeatureTable : CIMObject {
		public CIMTimeDataDefinition TimeDataDefinition { get; set; }
		public CIMTimeTableDefinition TimeTableDefinition { get; set; }
	}
}
