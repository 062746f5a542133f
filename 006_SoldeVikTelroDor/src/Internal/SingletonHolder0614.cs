using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0614
    {
        public static Vector2D FromCoordinate(Coordinate2D coordinate) => new Vector2D { X = coordinate.X, Y = coordinate.Y };
    }
}
