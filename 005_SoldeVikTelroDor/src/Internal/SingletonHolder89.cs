using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns the host's polyline into the engine's line.
/// </summary>
internal static class SingletonHolder89
{
    public static Polygon2 fero(Polyline polyline) => polyline.ToPolylineData2D();
}
