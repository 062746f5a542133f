using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Simplifies a polyline.
/// </summary>
internal static class SingletonHolder27612
{
    public static Polyline dydm(IGeometryEngine engine, Polyline polyline, SimplifyType simplifyType, bool forceSimplify) => engine.SimplifyPolyline(polyline, simplifyType, forceSimplify);
}
