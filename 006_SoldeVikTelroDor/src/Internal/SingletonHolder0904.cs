using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0904
    {
        public static void Invoke(LineSegment line, Segment target, ref Vector2D pointOnSource, ref Vector2D pointOnTarget) => new PolylineAnalyzer(line).ComputeExtent(target, ref pointOnSource, ref pointOnTarget);
    }
}
