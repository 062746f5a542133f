namespace SoldeVik.TelroDor.Internal
{
    internal static class PointCountReader
    {
        public static long GetCount(CurveSettings settings) => settings.StepCount;
    }
}
