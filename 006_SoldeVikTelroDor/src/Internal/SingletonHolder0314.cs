namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0314
    {
        public static bool wli(GeodesicSolver solver) => solver.IsInverse;
    }
}
