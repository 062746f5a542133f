/*
 * Maps a unit value linearly onto a range: 0.25 over [2, 10] gives 4.
 */
namespace SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints
{
    internal static class RandomUtils
    {
        internal static double Rescale(this double value, double min, double max)
        {
            return value * (max - min) + min;
        }
    }
}
