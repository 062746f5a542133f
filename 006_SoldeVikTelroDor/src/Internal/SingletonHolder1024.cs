using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1024
    {
        public static Coordinate2D GetEndCoordinate(Segment segment) => segment.EndCoordinate;
    }
}
