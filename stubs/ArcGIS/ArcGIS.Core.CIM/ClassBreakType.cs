// Stand-in for the GIS host's SDK: the kind of a class breaks renderer.
namespace ArcGIS.Core.CIM {
	public enum ClassBreakType {
		GraduatedColor,
		GraduatedSymbol,
		UnclassedColor
	}
}
