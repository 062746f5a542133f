namespace SoldeVik.TelroDor.Internal
{
    internal static class RandomnessReader
    {
        public static double GetRandomness(CurveSettings settings) => settings.MinValue;
    }
}
