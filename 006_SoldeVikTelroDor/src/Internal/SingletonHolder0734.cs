using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0734
    {
        public static MapPoint CreateMapPoint(Coordinate2D coordinate, SpatialReference spatialReference) => MapPointBuilderEx.CreateMapPoint(coordinate, spatialReference);
    }
}
