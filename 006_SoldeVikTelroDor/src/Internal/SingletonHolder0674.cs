using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0674
    {
        public static Coordinate2D Invoke(Vector2D point) => new Coordinate2D(point.X, point.Y);
    }
}
