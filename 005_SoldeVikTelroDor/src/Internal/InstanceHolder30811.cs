using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a point's x.
/// </summary>
internal static class InstanceHolder30811
{
    public static double GetX(MapPoint point) => point.X;
}
