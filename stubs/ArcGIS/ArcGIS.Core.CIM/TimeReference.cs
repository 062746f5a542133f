// Stand-in for the GIS host's SDK: the time zone reference of a time range: the zone and whether daylight saving time applies (held).
namespace ArcGIS.Core.CIM {
	public class TimeReference : CIMObject {
		public string TimeZone { get; set; }
		public bool RespectsDaylightSavingTime { get; set; }
	}
}
