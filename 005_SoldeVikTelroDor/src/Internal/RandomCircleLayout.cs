/*
 * Rescales the points about their centroid so that half their bounding-box diagonal becomes cenX,
 * keeping their relative arrangement. If all points share one position, the diagonal is zero and
 * they are spread evenly on a circle of radius cenX instead. A point whose original position
 * repeats an earlier one is not scaled but placed at a random angle on that circle.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RandomCircleLayout : LayoutAlgorithm
    {
        private static readonly Random rand = new Random();

        public override void ApplyLayout(IEnumerable<PointKey> points, double cenX, double cenY)
        {
            double p, r;

            var cen = ComputeCentroid(points);
            PointD[] coordinates = points.Select(point => point.Point).ToArray();
            double width = coordinates.Max(c => c.X) - coordinates.Min(c => c.X);
            double height = coordinates.Max(c => c.Y) - coordinates.Min(c => c.Y);
            double diagonal = Math.Sqrt(width * width + height * height) / 2;
            if (diagonal == 0)
            {
                double radian = 2 * Math.PI / points.Count();
                int index2 = 0;
                foreach (var point in points)
                {
                    point.Point = new PointD
                    {
                        X = cen.X + cenX * Math.Cos(radian * index2),
                        Y = cen.Y + cenX * Math.Sin(radian * index2)
                    };
                    index2++;
                }
                return;
            }
            // Example: a box 6 wide and 8 high gives a diagonal of 10, halved to 5; with cenX 10
            // the factor is 2, so a point 3 right of the centroid moves to 6 right.
            double numerator = cenX / diagonal;
            HashSet<PointD> hastable = new HashSet<PointD>();
            foreach (var point in points)
            {
                p = point.Point.X;
                r = point.Point.Y;
                // The set holds original positions, added before reassignment, so only the first
                // point at each position is scaled.
                if (!hastable.Contains(point.Point))
                {
                    hastable.Add(point.Point);
                    point.Point = new PointD
                    {
                        X = cen.X + (p - cen.X) * numerator,
                        Y = cen.Y + (r - cen.Y) * numerator
                    };
                }
                else
                {
                    double distortionRadian = 2 * Math.PI * rand.NextDouble();
                    point.Point = new PointD
                    {
                        X = cen.X + cenX * Math.Cos(distortionRadian),
                        Y = cen.Y + cenX * Math.Sin(distortionRadian)
                    };
                }
            }
        }
    }
}
