// Stand-in for the GIS host's SDK: a view of a map; nothing is drawn.
namespace ArcGIS.Desktop.Mapping {
	public class MapView {
		public MapView(Map map) {
			Map = map;
		}

		public static MapView Active { get; set; }

		public Map Map { get; }
	}
}
