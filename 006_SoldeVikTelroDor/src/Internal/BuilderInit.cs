using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class BuilderInit
    {
        public static void nyg(PolygonBuilderEx builder, SpatialReference spatialReference) => builder.SpatialReference = spatialReference;
    }
}
