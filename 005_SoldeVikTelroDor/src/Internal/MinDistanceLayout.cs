/*
 * Scatters the points at random inside a disk of radius cenX around their original centroid,
 * aiming to keep each new point at least cenY from every point already placed. Each point tries up
 * to MaxSpread candidates and keeps the first one far enough from all earlier points, otherwise
 * the last candidate.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class MinDistanceLayout : LayoutAlgorithm
    {
        private const int MaxSpread = 10;

        private static readonly Random rand = new Random();

        public override void ApplyLayout(IEnumerable<PointKey> points, double cenX, double cenY)
        {
            var cen = ComputeCentroid(points);
            PointD[] point1 = new PointD[points.Count()];
            int index = 0;
            foreach (var point in points)
            {
                double x = 0.0;
                double y = 0.0;
                double minDistanceSquared = cenY * cenY;
                double radiusSquared = cenX * cenX;
                int attempt = 0;
                while (attempt++ < MaxSpread)
                {
                    // Taking the square root of a uniform fraction of the squared radius spreads
                    // candidates evenly over the disk's area instead of bunching them near the
                    // centre.
                    double distortionDistance = Math.Sqrt(rand.NextDouble() * radiusSquared);
                    double distortionRadian = rand.NextDouble() * 2.0 * Math.PI;
                    x = cen.X + distortionDistance * Math.Cos(distortionRadian);
                    y = cen.Y + distortionDistance * Math.Sin(distortionRadian);
                    int k;
                    for (k = 0; k < index; k++)
                    {
                        double distanceSquared = SquaredDistance(x, y, point1[k].X, point1[k].Y);
                        if (distanceSquared < minDistanceSquared)
                        {
                            break;
                        }
                    }
                    // The inner loop reached index without breaking, so no placed point is closer
                    // than cenY.
                    if (k == index)
                    {
                        break;
                    }
                }
                point1[index].X = x;
                point.Point.X = x;
                point1[index].Y = y;
                point.Point.Y = y;
                index++;
            }
        }
    }
}
