namespace SoldeVik.TelroDor.Internal
{
    internal static class aqf
    {
        public static void obg(ToleranceOptions options, double tolerance) => options.Tolerance = tolerance;
    }
}
