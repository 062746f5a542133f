using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class BuilderHasZSetter
    {
        public static void nre(PolygonBuilderEx builder, bool hasZ) => builder.HasZ = hasZ;
    }
}
