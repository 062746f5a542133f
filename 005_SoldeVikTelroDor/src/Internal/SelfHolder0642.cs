using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The extent a map view shows.
/// </summary>
internal static class SelfHolder0642
{
    public static Envelope duny(MapView mapView) => mapView.Extent;
}
