using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1504
    {
        public static void CalculateClosestPoints(LineSegment line, Segment target, ref Vector2D pointOnLine, ref Vector2D pointOnTarget) => new PolylineAnalyzer(line).ComputeExtent(target, ref pointOnLine, ref pointOnTarget);
    }
}
