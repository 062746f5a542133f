namespace SoldeVik.TelroDor.Internal
{
    internal static class ToleranceReader
    {
        public static double GetTolerance(CurveSettings settings) => settings.MaxValue;
    }
}
