using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1424
    {
        public static Coordinate2D GetCenterCoordinate(EllipticArcSegment arc) => arc.CenterPoint;
    }
}
