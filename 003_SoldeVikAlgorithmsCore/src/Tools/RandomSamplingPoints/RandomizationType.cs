/*
 * Two randomization modes with explicit values 0 and 1.
 */
namespace SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints
{
    public enum RandomizationType
    {
        PSEUDO_RANDOM = 0,
        QUASI_RANDOM = 1
    }
}
