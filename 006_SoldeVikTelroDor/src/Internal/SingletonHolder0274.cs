namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0274
    {
        public static double Invoke(ShapeMeasure origin, GeodesicSolver solver, ShapeMeasure target) => origin.DistanceTo(solver, target);
    }
}
