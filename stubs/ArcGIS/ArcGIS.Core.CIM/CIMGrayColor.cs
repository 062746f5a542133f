// Stand-in for the GIS host's SDK: a gray level colour definition (held, not drawn).
using System.Text.Json.Serialization;

namespace ArcGIS.Core.CIM {
	public class CIMGrayColor : CIMColor {
		internal override int ComponentCount => 1;
		[JsonIgnore] public float Level { get => Get(0); set => Set(0, value); }
	}
}
