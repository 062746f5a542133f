namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0304
    {
        public static bool wlg(GeodesicSolver solver) => solver.IsInitialized;
    }
}
