using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PartCounter
    {
        public static int Count(Multipoint multipoint) => multipoint.PointCount;
    }
}
