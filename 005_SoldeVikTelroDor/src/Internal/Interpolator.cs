/*
 * Linear interpolation: a t of 0 gives start, 1 gives end and 0.5 gives the midpoint, while a t
 * outside 0..1 extrapolates.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal static class Interpolator
    {
        internal static double Lerp(double t, double start, double end)
        {
            var offset = t * (end - start);
            var value = offset + start;
            return value;
        }
    }
}
