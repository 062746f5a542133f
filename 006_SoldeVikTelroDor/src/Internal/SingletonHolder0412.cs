using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0412
    {
        public static double GetArcLength(EllipticArcSegment arc) => arc.Length;
    }
}
