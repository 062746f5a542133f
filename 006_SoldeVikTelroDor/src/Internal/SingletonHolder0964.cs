namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0964
    {
        public static bool Invoke(GeodesicSolver solver) => solver.IsInverse;
    }
}
