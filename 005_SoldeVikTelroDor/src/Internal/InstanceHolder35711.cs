using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether two points are the same.
/// </summary>
internal static class InstanceHolder35711
{
    public static bool dtxs(MapPoint first, MapPoint second) => first.IsEqual(second);
}
