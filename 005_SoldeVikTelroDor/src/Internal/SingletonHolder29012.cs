using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The point at a distance (or ratio) along a polyline.
/// </summary>
internal static class SingletonHolder29012
{
    public static MapPoint dyeo(IGeometryEngine engine, Multipart multipart, SegmentExtensionType extensionType, double distanceAlongCurve, AsRatioOrLength asRatioOrLength) => engine.QueryPoint(multipart, extensionType, distanceAlongCurve, asRatioOrLength);
}
