namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0284
    {
        public static double wlc(ShapeMeasure origin, GeodesicSolver solver, MultipointMeasure target) => origin.DistanceTo(solver, target);
    }
}
