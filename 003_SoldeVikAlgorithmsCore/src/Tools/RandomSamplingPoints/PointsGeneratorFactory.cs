/*
 * Picks a generator from the randomization type fixed at construction and passes the seed through
 * to it.
 */
namespace SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints
{
    public class PointsGeneratorFactory
    {
        RandomizationType _randomizationMethod;

        public PointsGeneratorFactory(RandomizationType randomizationMethod)
        {
            _randomizationMethod = randomizationMethod;
        }

        public IPointsGenerator GetPointsGenerator(int? seed)
        {
            switch (_randomizationMethod)
            {
                case RandomizationType.PSEUDO_RANDOM:
                    return new PseudoRandomPointsGenerator(seed);

                // Every type other than PSEUDO_RANDOM gives the quasi-random generator.
                default:
                    return new QuasiRandomPointsGenerator(seed);
            }
        }
    }


}
