using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MapPointFactory
    {
        public static MapPoint ogb(double x, double y, SpatialReference spatialReference) => MapPointBuilderEx.CreateMapPoint(x, y, spatialReference);
    }
}
