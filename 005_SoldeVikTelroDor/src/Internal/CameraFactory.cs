using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The camera of a map view.
/// </summary>
internal static class CameraFactory
{
    public static Camera dzuw(MapView mapView) => mapView.Camera;
}
