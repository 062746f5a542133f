using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class BuilderAddPart
    {
        public static void nrq(PolygonBuilderEx builder, Segment[] segments) => builder.AddPart(segments);
    }
}
