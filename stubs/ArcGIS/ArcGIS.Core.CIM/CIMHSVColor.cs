// Stand-in for the GIS host's SDK: a hue-saturation-value colour definition (held, not drawn).
using System.Text.Json.Serialization;

namespace ArcGIS.Core.CIM {
	public class CIMHSVColor : CIMColor {
		internal override int ComponentCount => 3;
		[JsonIgnore] public float H { get => Get(0); set => Set(0, value); }
		[JsonIgnore] public float S { get => Get(1); set => Set(1, value); }
		[JsonIgnore] public float V { get => Get(2); set => Set(2, value); }
	}
}
