// Stand-in for the GIS host's SDK: a red-green-blue colour definition (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMRGBColor : CIMColor {
		public float R { get; set; }
		public float G { get; set; }
		public float B { get; set; }
	}
}
