using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder2324
    {
        public static Coordinate2D ToCoordinate(Point point) => new Coordinate2D(point.X, point.Y);
    }
}
