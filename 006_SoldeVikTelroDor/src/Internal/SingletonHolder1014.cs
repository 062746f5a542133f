using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1014
    {
        public static Coordinate2D GetStartCoordinate(Segment segment) => segment.StartCoordinate;
    }
}
