namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0394
    {
        public static double wly(GeodesicSolver solver, ShapeMeasure first, ShapeMeasure second) => solver.MeasureDistance(first, second);
    }
}
