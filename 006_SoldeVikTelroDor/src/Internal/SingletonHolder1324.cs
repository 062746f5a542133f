using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1324
    {
        public static CubicBezierSegment wtc(Coordinate2D start, Coordinate2D controlPoint1, Coordinate2D controlPoint2, Coordinate2D end, SpatialReference spatialReference) =>
            CubicBezierBuilderEx.CreateCubicBezierSegment(MapPointBuilderEx.CreateMapPoint(start.X, start.Y, spatialReference), controlPoint1, controlPoint2, MapPointBuilderEx.CreateMapPoint(end.X, end.Y, spatialReference), spatialReference);
    }
}
