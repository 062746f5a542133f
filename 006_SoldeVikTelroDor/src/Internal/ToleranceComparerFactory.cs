namespace SoldeVik.TelroDor.Internal
{
    internal static class ToleranceComparerFactory
    {
        public static DistanceMapPointComparer nze(double tolerance) => new DistanceMapPointComparer(tolerance);
    }
}
