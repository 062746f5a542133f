// Stand-in for the GIS host's SDK: a CIE XYZ colour definition (held, not drawn).
using System.Text.Json.Serialization;

namespace ArcGIS.Core.CIM {
	public class CIMXYZColor : CIMColor {
		internal override int ComponentCount => 3;
		[JsonIgnore] public float X { get => Get(0); set => Set(0, value); }
		[JsonIgnore] public float Y { get => Get(1); set => Set(1, value); }
		[JsonIgnore] public float Z { get => Get(2); set => Set(2, value); }
	}
}
