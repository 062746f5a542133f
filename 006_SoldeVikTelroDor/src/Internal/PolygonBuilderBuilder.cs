using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PolygonBuilderBuilder
    {
        public static Polygon nxs(PolygonBuilderEx builder) => builder.ToGeometry();
    }
}
