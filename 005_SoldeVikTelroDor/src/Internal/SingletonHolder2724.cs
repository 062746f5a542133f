using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Turns the engine's line into the host's polyline (no spatial reference yet).
/// </summary>
internal static class SingletonHolder2724
{
    public static Polyline GetParts(Polygon2 line) => line.ToPolyline();
}
