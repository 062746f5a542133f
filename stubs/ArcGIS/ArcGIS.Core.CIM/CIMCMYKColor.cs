// Stand-in for the GIS host's SDK: a cyan-magenta-yellow-black colour definition (held, not drawn).
using System.Text.Json.Serialization;

namespace ArcGIS.Core.CIM {
	public class CIMCMYKColor : CIMColor {
		internal override int ComponentCount => 4;
		[JsonIgnore] public float C { get => Get(0); set => Set(0, value); }
		[JsonIgnore] public float M { get => Get(1); set => Set(1, value); }
		[JsonIgnore] public float Y { get => Get(2); set => Set(2, value); }
		[JsonIgnore] public float K { get => Get(3); set => Set(3, value); }
	}
}
