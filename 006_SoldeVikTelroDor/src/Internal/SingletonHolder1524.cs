using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1524
    {
        public static MapPoint ToMapPoint(ref Coordinate2D coordinate, SpatialReference spatialReference) => MapPointBuilderEx.CreateMapPoint(coordinate.X, coordinate.Y, spatialReference);
    }
}
