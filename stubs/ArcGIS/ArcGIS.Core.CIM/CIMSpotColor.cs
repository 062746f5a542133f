// Stand-in for the GIS host's SDK: a spot colour definition: its spot system's name and tint (held, not drawn).
using System.Text.Json.Serialization;

namespace ArcGIS.Core.CIM {
	public class CIMSpotColor : CIMColor {
		internal override int ComponentCount => 1;
		public string SpotSystemName { get; set; }
		[JsonIgnore] public float Tint { get => Get(0); set => Set(0, value); }
	}
}
