// Stand-in for the GIS host's SDK: the arguments of a map closed event: the map pane that closed.
using System;

namespace ArcGIS.Desktop.Mapping.Events {
	public class MapClosedEventArgs : EventArgs {
		public MapClosedEventArgs(IMapPane mapPane) {
			MapPane = mapPane;
		}

		public IMapPane MapPane { get; }
	}
}
