using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns the host's polygon into the engine's area.
/// </summary>
internal static class SingletonHolder90
{
    public static Polyline2 FromPolygon(Polygon polygon) => polygon.ToPolygonData2D();

    public static Polyline2 ferq(Polygon polygon) => polygon.ToPolygonData2D();
}
