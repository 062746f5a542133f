using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The map a map view shows.
/// </summary>
internal static class MapViewSpatialReference
{
    public static Map dqyk(MapView mapView) => mapView.Map;

    public static Map GetMap(MapView mapView) => mapView.Map;
}
