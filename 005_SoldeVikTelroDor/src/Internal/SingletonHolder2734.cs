using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Gives the host's polyline the spatial reference.
/// </summary>
internal static class SingletonHolder2734
{
    public static Polyline CreatePolyline(Polyline polyline, SpatialReference spatialReference) => PolylineBuilderEx.CreatePolyline(polyline, spatialReference);
}
