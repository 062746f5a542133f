using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns the host's point into the engine's.
/// </summary>
internal static class SingletonHolder87
{
    public static MapPoint2 FromMapPoint(MapPoint point) => point.ToPoint2D();

    public static MapPoint2 ferk(MapPoint point) => point.ToPoint2D();
}
