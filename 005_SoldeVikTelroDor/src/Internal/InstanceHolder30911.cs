using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a point's y.
/// </summary>
internal static class InstanceHolder30911
{
    public static double GetY(MapPoint point) => point.Y;
}
