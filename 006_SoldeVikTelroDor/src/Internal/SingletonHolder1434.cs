using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1434
    {
        public static double GetRadius(EllipticArcSegment arc) => arc.SemiMajorAxis;
    }
}
