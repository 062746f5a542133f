using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The point of a polyline nearest to a point (z and m of the polyline there), or null where it lies farther than the tolerance.
/// </summary>
internal static class SingletonHolder006
{
    public static MapPoint GetPointOnLine(Polyline polyline, MapPoint point, double tolerance)
    {
        MapPoint onLine = GeometryEngine.Instance.QueryPointAndDistance(polyline, SegmentExtensionType.NoExtension, point, AsRatioOrLength.AsLength,
            out _, out double distance, out _);
        return onLine != null && distance <= tolerance ? onLine : null;
    }
}
