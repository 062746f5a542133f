/*
 * Base for point generators: it holds one Random and the parameters that Initialize stores.
 * Subclasses read those parameters in Generate, so Initialize must be called first.
 */
using System;
using System.Collections.Generic;
using SoldeVik.Algorithms.Core.Tools.Utilities;

namespace SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints
{
    public abstract class BasePointsGenerator : IPointsGenerator
    {
        protected readonly Random _random;
        protected RandomPointsGeneratorParameters _parameters;

        public BasePointsGenerator(int? seed)
        {
            // With no seed, the tick count seeds the generator, so runs differ; a fixed seed
            // repeats the same sequence.
            _random = new Random(seed ?? Environment.TickCount);
        }

        public void Initialize(RandomPointsGeneratorParameters parameters)
        {
            _parameters = parameters;
        }

        public abstract IEnumerable<Geometry.Point> Generate(CancellationDelegate cancellationDelegate = null);
    }
}
