namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0294
    {
        public static double Invoke(ShapeMeasure origin, GeodesicSolver solver, PolygonMeasure target) => origin.DistanceTo(solver, target);
    }
}
