// Stand-in for the GIS host's SDK: the arguments of a map properties event: the maps and which of their properties changed.
using System;
using System.Collections.Generic;

namespace ArcGIS.Desktop.Mapping.Events {
	public class MapPropertyChangedEventArgs : EventArgs {
		public MapPropertyChangedEventArgs(IEnumerable<Map> maps, IEnumerable<MapEventHint> eventHints) {
			Maps = new List<Map>(maps);
			EventHints = new List<MapEventHint>(eventHints);
		}

		public IReadOnlyList<Map> Maps { get; }

		public IReadOnlyList<MapEventHint> EventHints { get; }
	}
}
