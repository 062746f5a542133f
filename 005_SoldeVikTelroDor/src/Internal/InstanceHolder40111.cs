using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A point's z value.
/// </summary>
internal static class InstanceHolder40111
{
    public static double dubc(MapPoint point) => point.Z;
}
