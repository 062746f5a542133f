using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1184
    {
        public static MapPoint ToMapPoint(Vector2D point) => MapPointBuilderEx.CreateMapPoint(point.X, point.Y, null);
    }
}
