/*
 * Produces random map points from the configured options, either spread over the extent or kept
 * only where they fall inside the geometry. Generate reads the geometry, extent and point count
 * eagerly, so Configure must be called first. It then returns a lazy sequence: no point is drawn
 * until the caller enumerates it. The Random shared from the base class means a fixed seed repeats
 * the same points.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class CurveGenerator : FeatureGeneratorBase
    {
        public CurveGenerator(int? a)
            : base(a)
        { }

        public override IEnumerable<MapPoint2> Generate(ProgressCallbackOptional a = null)
        {
            global::SoldeVik.Algorithms.Core.Geometry.Geometry geometry = source.GetGeometry();
            Envelope3 extent = source.GetExtent();
            long length = source.GetPointCount();

            // A Polyline2 geometry takes precedence over the extent; the attempt cap is three
            // times the count, e.g. 10 points allow 30 draws.
            if (geometry is Polyline2 polygon)
            {
                return GeneratePointsInPolygon(polygon, length * 3, length, a);
            }

            if (extent != null)
            {
                return GeneratePointsInExtent(extent, length, a);
            }

            // Neither a polyline nor an extent yields no points at all.
            return Enumerable.Empty<MapPoint2>();
        }

        private IEnumerable<MapPoint2> GeneratePointsInExtent(Envelope3 extent, long count, ProgressCallbackOptional progress = null)
        {
            double xMin = extent.XMin;
            double xMax = extent.XMax;
            double yMin = extent.YMin;
            double yMax = extent.YMax;

            int generated = 0;
            // Every draw is kept, so exactly count points come out; a count of zero or less yields
            // nothing.
            while (generated < count)
            {
                double x = xMin + random.NextDouble() * (xMax - xMin);
                double y = yMin + random.NextDouble() * (yMax - yMin);
                MapPoint2 point = new MapPoint2(x, y);
                generated++;
                yield return point;

                // The report runs only when the caller asks for the next point, so the final 100%
                // arrives only if enumeration continues past the last point.
                progress?.Report(PercentConverter.Convert(generated * 100.0 / count));
            }
        }

        /// <summary>
        /// Rejection sampling: points are drawn uniformly over the bounding box and kept only if
        /// inside, so a thin shape may run out of attempts and return fewer than count points.
        /// </summary>
        private IEnumerable<MapPoint2> GeneratePointsInPolygon(Polyline2 polygon, long maxAttempts, long count, ProgressCallbackOptional progress = null)
        {
            Envelope3 extent = source.GetExtent();
            double xMin = extent.XMin;
            double xMax = extent.XMax;
            double yMin = extent.YMin;
            double yMax = extent.YMax;

            int generated = 0;
            for (int attempt = 0; attempt < maxAttempts; attempt++)
            {
                // Checked before drawing, so no extra draw is spent once enough points have been
                // kept.
                if (generated >= count)
                {
                    yield break;
                }

                double x = xMin + random.NextDouble() * (xMax - xMin);
                double y = yMin + random.NextDouble() * (yMax - yMin);
                MapPoint2 point = new MapPoint2(x, y);
                if (point.IsInside(polygon, false))
                {
                    generated++;
                    yield return point;

                    progress?.Report(PercentConverter.Convert(generated * 100.0 / count));
                }
            }
        }
    }
}
