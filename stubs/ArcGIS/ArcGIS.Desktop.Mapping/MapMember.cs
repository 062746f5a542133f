// Stand-in for the GIS host's SDK: a layer or table of a map.
namespace ArcGIS.Desktop.Mapping {
	public abstract class MapMember {
		public string Name { get; set; }

		public ConnectionStatus ConnectionStatus { get; set; }
	}
}
