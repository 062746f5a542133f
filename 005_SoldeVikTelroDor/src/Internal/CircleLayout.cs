/*
 * Moves the points onto an evenly spaced circle of radius cenX centred on their current centroid,
 * in enumeration order.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class CircleLayout : LayoutAlgorithm
    {
        public override void ApplyLayout(IEnumerable<PointKey> points, double cenX, double cenY)
        {
            double degInc;
            int i;

            var cen = ComputeCentroid(points);
            degInc = 2 * Math.PI / points.Count();
            i = 0;
            foreach (var point in points)
            {
                // Point i gets angle i times the step, so four points land at 0, 90, 180 and 270
                // degrees.
                point.Point = new PointD
                {
                    X = cen.X + cenX * Math.Cos(degInc * i),
                    Y = cen.Y + cenX * Math.Sin(degInc * i)
                };
                i++;
            }
        }
    }
}
