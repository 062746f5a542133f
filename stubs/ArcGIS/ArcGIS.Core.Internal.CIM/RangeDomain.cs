// Stand-in for the GIS host's SDK: a domain of values between a minimum and a maximum in the host's internal schema definitions (held).
namespace ArcGIS.Core.Internal.CIM {
	public class RangeDomain : Domain {
		public object MinValue { get; set; }
		public object MaxValue { get; set; }
	}
}
