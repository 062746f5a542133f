using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0974
    {
        public static double Invoke(GeodesicSolver solver, MapPoint point, Geometry geometry, ref double nearestX, ref double nearestY) => solver.FindNearestDistance(point, geometry, ref nearestX, ref nearestY);
    }
}
