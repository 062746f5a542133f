// Stand-in for the GIS host's SDK: a CIE L*a*b* colour definition (held, not drawn).
using System.Text.Json.Serialization;

namespace ArcGIS.Core.CIM {
	public class CIMLABColor : CIMColor {
		internal override int ComponentCount => 3;
		[JsonIgnore] public float L { get => Get(0); set => Set(0, value); }
		[JsonIgnore] public float A { get => Get(1); set => Set(1, value); }
		[JsonIgnore] public float B { get => Get(2); set => Set(2, value); }
	}
}
