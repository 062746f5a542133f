// Stand-in for the GIS host's SDK: a view of a map and the layers and tables selected in its contents; nothing is drawn.
using System.Collections.Generic;

namespace ArcGIS.Desktop.Mapping {
	public class MapView {
		private readonly List<Layer> _selectedLayers = new List<Layer>();
		private readonly List<StandaloneTable> _selectedTables = new List<StandaloneTable>();

		public MapView(Map map) {
			Map = map;
		}

		public static MapView Active { get; set; }

		public Map Map { get; }

		public IReadOnlyList<Layer> GetSelectedLayers() => _selectedLayers;

		public IReadOnlyList<StandaloneTable> GetSelectedStandaloneTables() => _selectedTables;
	}
}
