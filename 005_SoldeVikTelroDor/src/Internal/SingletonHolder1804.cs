using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns the engine's area into the host's polygon (no spatial reference yet).
/// </summary>
internal static class SingletonHolder1804
{
    public static Polygon GetParts(Polyline2 area) => area.ToPolygon();
    public static Polygon feyo(Polyline2 area) => area.ToPolygon();
}
