// Stand-in for the GIS host's SDK: the arguments of a map selection change.
using System;

namespace ArcGIS.Desktop.Mapping.Events {
	public class MapSelectionChangedEventArgs : EventArgs {
		public MapSelectionChangedEventArgs(Map map) {
			Map = map;
		}

		public Map Map { get; }
	}
}
