using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MultipointPointsGetter
    {
        public static ReadOnlyPointCollection GetPoints(Multipoint multipoint) => multipoint.Points;
    }
}
