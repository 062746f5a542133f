using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class BuilderHasMSetter
    {
        public static void nri(PolygonBuilderEx builder, bool hasM) => builder.HasM = hasM;
    }
}
