using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1464
    {
        public static bool IsCounterClockwise(EllipticArcSegment arc) => arc.IsCounterClockwise;
    }
}
