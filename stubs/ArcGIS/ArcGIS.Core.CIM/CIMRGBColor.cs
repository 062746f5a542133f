// Stand-in for the GIS host's SDK: a red-green-blue colour definition (held, not drawn).
using System.Text.Json.Serialization;

namespace ArcGIS.Core.CIM {
	public class CIMRGBColor : CIMColor {
		internal override int ComponentCount => 3;
		[JsonIgnore] public float R { get => Get(0); set => Set(0, value); }
		[JsonIgnore] public float G { get => Get(1); set => Set(1, value); }
		[JsonIgnore] public float B { get => Get(2); set => Set(2, value); }
	}
}
