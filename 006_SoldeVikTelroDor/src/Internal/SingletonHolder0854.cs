using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0854
    {
        public static double Invoke(EllipticArcSegment arc, Segment target) => new ArcSegmentGeometry(arc).GetDistanceToSegment(target);
    }
}
