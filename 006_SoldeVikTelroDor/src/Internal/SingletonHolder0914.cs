using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0914
    {
        public static void Invoke(EllipticArcSegment arc, Segment target, ref Vector2D pointOnSource, ref Vector2D pointOnTarget) => new ArcSegmentGeometry(arc).CalculateClosestPoints(target, ref pointOnSource, ref pointOnTarget);
    }
}
