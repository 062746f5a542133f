/*
 * Inputs for the generator: a polygon or extent to fill, the point count, a 0 to 1 cell-shrinking
 * randomization level, and grid tolerance.
 */
namespace SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints
{
    using Geometry;

    public class RandomPointsGeneratorParameters
    {
        public Envelope ConstrainingExtent { get; set; }

        public Geometry Geometry { get; set; }

        public double RandomizationLevel { get; set; }

        public long PointNumberValue { get; set; }

        public double Tolerance { get; set; }
    }
}
