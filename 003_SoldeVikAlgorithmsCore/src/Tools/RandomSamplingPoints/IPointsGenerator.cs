/*
 * Contract for point generators: parameters come in through Initialize and points come out of
 * Generate, whose optional cancellation callback defaults to null.
 */
using System.Collections.Generic;
using SoldeVik.Algorithms.Core.Geometry;
using SoldeVik.Algorithms.Core.Tools.Utilities;

namespace SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints
{
    public interface IPointsGenerator
    {
        void Initialize(RandomPointsGeneratorParameters parameters);

        IEnumerable<Point> Generate(CancellationDelegate cancellationDelegate = null);
    }
}
