// Stand-in for the GIS host's SDK: a spot colour definition: its spot system's name (held, not drawn) and one component.
namespace ArcGIS.Core.CIM {
	public class CIMSpotColor : CIMColor {
		internal override int ComponentCount => 1;
		public string SpotSystemName { get; set; }
	}
}
