using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class aqp
    {
        public static void ocb(PolygonBuilderEx builder, Segment segment, bool startNewPart) => builder.AddSegment(segment, startNewPart);
    }
}
