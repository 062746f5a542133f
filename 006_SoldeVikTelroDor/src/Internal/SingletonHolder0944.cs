namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0944
    {
        public static double Invoke(GeodesicSolver solver, ShapeMeasure first, ShapeMeasure second) => solver.MeasureDistance(first, second);
    }
}
