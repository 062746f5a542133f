namespace SoldeVik.TelroDor.Internal
{
    internal static class cje
    {
        public static double rnk(ShapeMeasure origin, GeodesicSolver solver, PolylineMeasure target) => origin.DistanceTo(solver, target);
    }
}
