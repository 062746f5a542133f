using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0644
    {
        public static Vector2D FromMapPoint(MapPoint point) => new Vector2D { X = point.X, Y = point.Y };
    }
}
