namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0364
    {
        public static double wls(GeodesicSolver solver, ShapeMeasure origin, double startX, double startY, double endX, double endY, ref double nearestX, ref double nearestY) => solver.ComputeGeodesicPoint(origin, startX, startY, endX, endY, out nearestX, out nearestY);
    }
}
