using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class BuilderReset
    {
        public static void nro(PolygonBuilderEx builder) => builder.SetEmpty();
    }
}
