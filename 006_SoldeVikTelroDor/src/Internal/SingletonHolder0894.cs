using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0894
    {
        public static double Invoke(CubicBezierSegment bezier, Segment target) => new CubicBezierCurve(bezier).GetDistanceTo(target);
    }
}
