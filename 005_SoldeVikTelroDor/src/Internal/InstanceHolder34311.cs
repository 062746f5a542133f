using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A polygon's area (negative for a ring drawn counter-clockwise).
/// </summary>
internal static class InstanceHolder34311
{
    public static double GetValue(Polygon polygon) => polygon.Area;
}
