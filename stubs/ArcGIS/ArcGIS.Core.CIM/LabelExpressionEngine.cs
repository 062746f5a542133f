// Stand-in for the GIS host's SDK: the language of a label expression.
namespace ArcGIS.Core.CIM {
	public enum LabelExpressionEngine { VBScript, JScript, Python, Arcade }
}
