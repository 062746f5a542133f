using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class are
    {
        public static Polygon odf(PolygonBuilder builder) => builder.BuildPolygon();
    }
}
