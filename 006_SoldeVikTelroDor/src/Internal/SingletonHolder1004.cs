namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1004
    {
        public static double Invoke(GeodesicSolver solver, PolylineMeasure first, PolylineMeasure second) => solver.ComputeSegmentIntersection(first, second);
    }
}
