using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A polygon's length (its perimeter).
/// </summary>
internal static class InstanceHolder34911
{
    public static double GetValue(Polygon polygon) => polygon.Length;

    public static double GetLength(Polyline polyline) => polyline.Length;
}
