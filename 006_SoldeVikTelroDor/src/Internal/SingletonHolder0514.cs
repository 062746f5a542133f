namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0514
    {
        public static double wmw(GeodesicSolver solver, double latitude1, double longitude1, double latitude2, double longitude2) => solver.ComputeSphericalDistance(latitude1, longitude1, latitude2, longitude2);
    }
}
