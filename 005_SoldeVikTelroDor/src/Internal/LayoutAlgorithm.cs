/*
 * Base for the layout classes: subclasses overwrite each PointKey's Point in ApplyLayout and share
 * the centroid and squared-distance helpers defined here.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class LayoutAlgorithm
    {
        public abstract void ApplyLayout(IEnumerable<PointKey> points, double cenX, double cenY);

        protected static PointD ComputeCentroid(IEnumerable<PointKey> points)
        {
            // Averages the current X and Y values, enumerating the sequence three times, so it
            // must yield the same points on each pass.
            int count = points.Count();
            double sumX = points.Sum(p => p.Point.X);
            double sumY = points.Sum(p => p.Point.Y);
            PointD cen = default;
            cen.X = sumX / count;
            cen.Y = sumY / count;
            return cen;
        }

        protected static double SquaredDistance(double x1, double y1, double x2, double y2)
        {
            return (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2);
        }
    }
}
