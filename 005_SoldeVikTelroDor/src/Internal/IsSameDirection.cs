using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether two points are the same point for a comparer.
/// </summary>
internal static class IsSameDirection
{
    public static bool faao(MapPointComparer comparer, MapPoint first, MapPoint second) => comparer.Equals(first, second);
}
