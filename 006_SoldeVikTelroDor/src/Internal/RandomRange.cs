namespace SoldeVik.TelroDor.Internal
{
    internal static class RandomRange
    {
        // The value at a fraction of the way from min to max.
        public static double Between(double fraction, double min, double max) => Interpolator.Lerp(fraction, min, max);
    }
}
