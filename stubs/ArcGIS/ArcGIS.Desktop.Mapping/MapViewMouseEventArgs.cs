// Stand-in for the GIS host's SDK: the arguments of a mouse event over a map view.
using System;
using System.Windows;

namespace ArcGIS.Desktop.Mapping {
	public class MapViewMouseEventArgs : EventArgs {
		public MapViewMouseEventArgs(MapView mapView, Point clientPoint) {
			MapView = mapView;
			ClientPoint = clientPoint;
		}

		public MapView MapView { get; }

		public Point ClientPoint { get; }
	}
}
