// Stand-in for the GIS host's SDK: the arguments of a camera event: the map view whose camera changed.
namespace ArcGIS.Desktop.Mapping.Events {
	public class MapViewCameraChangedEventArgs : MapViewEventArgs {
		public MapViewCameraChangedEventArgs(MapView mapView) : base(mapView) {
		}
	}
}
