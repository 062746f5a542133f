using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PolygonPointsReader
    {
        public static ReadOnlyPointCollection ntg(Multipart multipart) => multipart.Points;
    }
}
