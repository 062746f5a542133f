// Stand-in for the GIS host's SDK: a hue-saturation-lightness colour definition (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMHSLColor : CIMColor {
		internal override int ComponentCount => 3;
	}
}
