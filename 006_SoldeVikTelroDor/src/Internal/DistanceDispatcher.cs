namespace SoldeVik.TelroDor.Internal
{
    internal static class DistanceDispatcher
    {
        public static double Compute(ShapeMeasure origin, GeodesicSolver solver, PolylineMeasure target) => origin.DistanceTo(solver, target);
    }
}
