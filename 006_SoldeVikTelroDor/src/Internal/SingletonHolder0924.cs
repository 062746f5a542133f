using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0924
    {
        public static void Invoke(EllipticArcSegment arc, Segment target, ref Vector2D pointOnSource, ref Vector2D pointOnTarget) => new EllipticArcAnalyzer(arc).ComputeSegmentExtent(target, ref pointOnSource, ref pointOnTarget);
    }
}
