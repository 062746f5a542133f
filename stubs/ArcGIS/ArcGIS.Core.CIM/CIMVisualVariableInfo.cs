// Stand-in for the GIS host's SDK: where a visual variable takes its value from, and the expression when it is one (held).
namespace ArcGIS.Core.CIM {
	public class CIMVisualVariableInfo : CIMObject {
		public VisualVariableInfoType VisualVariableInfoType { get; set; }
		public string Expression { get; set; }
	}
}
