using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class PointCountProvider
    {
        // How many parts (rings) the polygon has.
        public static int GetCount(Polygon polygon) => polygon.PartCount;
    }
}
