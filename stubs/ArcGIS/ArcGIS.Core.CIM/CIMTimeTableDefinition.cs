// Stand-in for the GIS host's SDK: the time field, or start and end time fields, of a table (held).
namespace ArcGIS.Core.CIM {
	public class CIMTimeTableDefinition : CIMObject {
		public string TimeField { get; set; }
		public bool TimeFieldIsUTC { get; set; }
		public string StartTimeField { get; set; }
		public string EndTimeField { get; set; }
	}
}
