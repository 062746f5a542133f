// Stand-in for the GIS host's SDK: the arguments of a mouse button event over a map view.
using System.Windows;
using System.Windows.Input;

namespace ArcGIS.Desktop.Mapping {
	public class MapViewMouseButtonEventArgs : MapViewMouseEventArgs {
		public MapViewMouseButtonEventArgs(MapView mapView, Point clientPoint, MouseButton changedButton) : base(mapView, clientPoint) {
			ChangedButton = changedButton;
		}

		public MouseButton ChangedButton { get; }
	}
}
