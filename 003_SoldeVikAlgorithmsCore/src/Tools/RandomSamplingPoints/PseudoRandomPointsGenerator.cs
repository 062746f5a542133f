/*
 * Produces uniformly random points lazily. For a polygon it uses rejection sampling over the
 * constraining extent; for any other geometry it samples the extent alone. Initialize must have
 * set the parameters before Generate runs. Both iterators draw from the base class's single
 * Random, so each call continues the same random sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.Algorithms.Core.Geometry;
using SoldeVik.Algorithms.Core.Tools.Utilities;

namespace SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints
{
    public class PseudoRandomPointsGenerator : BasePointsGenerator
    {
        public PseudoRandomPointsGenerator(int? seed) : base(seed) { }

        public override IEnumerable<Point> Generate(CancellationDelegate cancellationDelegate = null)
        {
            var geometry = _parameters.Geometry;
            var envelope = _parameters.ConstrainingExtent;
            var pointNumbers = _parameters.PointNumberValue;

            if (geometry is Polygon polygon)
            {
                // At most three candidate draws are allowed per requested point, so a polygon that
                // covers little of the extent can yield fewer points than requested.
                return GenerateByPolygon(polygon, pointNumbers * 3, pointNumbers, cancellationDelegate);
            }

            if (envelope != null)
            {
                return GenerateByEnvelope(envelope, pointNumbers, cancellationDelegate);
            }

            // With neither a polygon nor an extent there is nothing to generate.
            return Enumerable.Empty<Point>();
        }

        private IEnumerable<Point> GenerateByEnvelope(
            Envelope envelope, 
            long pointNumber, 
            CancellationDelegate cancellationDelegate = null)
        {
            var xMin = envelope.XMin;
            var xMax = envelope.XMax;
            var yMin = envelope.YMin;
            var yMax = envelope.YMax;

            var pointCount = 0;
            while (pointCount < pointNumber)
            {
                // Each coordinate is one NextDouble draw, rescaled into the extent's range on that
                // axis.
                var x = _random.NextDouble().Rescale(xMin, xMax);
                var y = _random.NextDouble().Rescale(yMin, yMax);

                yield return new Point(x, y);

                pointCount = pointCount + 1;
                // Progress is reported after each point as a rounded percent: 1 of 3 points gives
                // 33.33, reported as 33. Here the delegate is used only to report progress.
                double percentsWork = (double)pointCount * 100 / pointNumber;
                cancellationDelegate?.Invoke(Convert.ToInt32(percentsWork));
            }
        }

        private IEnumerable<Point> GenerateByPolygon(
            Polygon polygon, 
            long maxPointNumber, 
            long pointNumber, 
            CancellationDelegate cancellationDelegate = null)
        {
            var envelope = _parameters.ConstrainingExtent;
            var xMin = envelope.XMin;
            var xMax = envelope.XMax;
            var yMin = envelope.YMin;
            var yMax = envelope.YMax;

            int pointCount = 0;
            int currentIndex = 0;
            while (currentIndex < maxPointNumber && pointCount < pointNumber)
            {
                var x = _random.NextDouble().Rescale(xMin, xMax);
                var y = _random.NextDouble().Rescale(yMin, yMax);
                var point = new Point(x, y);

                // Only accepted points count toward the requested total and toward progress; a
                // rejected draw only advances currentIndex.
                if (point.IsInside(polygon, false))
                {
                    pointCount = pointCount + 1;
                    yield return point;

                    double percentsWork = (double)pointCount * 100 / pointNumber;
                    cancellationDelegate?.Invoke(Convert.ToInt32(percentsWork));
                }

                currentIndex = currentIndex + 1;
            }
        }
    }
}
