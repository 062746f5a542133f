// Stand-in for the GIS host's SDK: a domain of coded values in the host's internal schema definitions (held).
namespace ArcGIS.Core.Internal.CIM {
	public class CodedValueDomain : Domain {
		public CodedValue[] CodedValues { get; set; }
	}
}
