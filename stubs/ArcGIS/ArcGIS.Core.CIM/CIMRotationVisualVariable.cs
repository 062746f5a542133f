// Stand-in for the GIS host's SDK: a visual variable that turns symbols, about x, y and z, geographically or arithmetically (held).
namespace ArcGIS.Core.CIM {
	public class CIMRotationVisualVariable : CIMVisualVariable {
		public CIMVisualVariableInfo VisualVariableInfoX { get; set; }
		public CIMVisualVariableInfo VisualVariableInfoY { get; set; }
		public CIMVisualVariableInfo VisualVariableInfoZ { get; set; }
		public SymbolRotationType RotationType { get; set; }
	}
}
