// Stand-in for the GIS host's SDK: what a visual variable's value comes from (the members the parts name).
namespace ArcGIS.Core.CIM {
	public enum VisualVariableInfoType { None, Expression }
}
