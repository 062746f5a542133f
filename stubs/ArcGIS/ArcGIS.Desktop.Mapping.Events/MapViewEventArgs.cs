// Stand-in for the GIS host's SDK: the arguments of a map view event.
using System;

namespace ArcGIS.Desktop.Mapping.Events {
	public class MapViewEventArgs : EventArgs {
		public MapViewEventArgs(MapView mapView) {
			MapView = mapView;
		}

		public MapView MapView { get; }
	}
}
