using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The map of a map view.
/// </summary>
internal static class SingletonHolder1085
{
    public static Map cnod(MapView mapView) => mapView.Map;
}
