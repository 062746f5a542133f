// Stand-in for the GIS host's SDK: a code and its name in a coded value domain of the host's internal schema definitions (held).
namespace ArcGIS.Core.Internal.CIM {
	public class CodedValue {
		public object Code { get; set; }
		public string Name { get; set; }
	}
}
