/*
 * Sorts points around their centroid by polar angle measured from the positive X direction, and
 * orders points with the same angle from nearest to farthest. The list is sorted in place and the
 * same list instance is returned.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Sorting points in a circle http://stackoverflow.com/q/883682/
    /// </summary>
    internal static class PointSorting
    {
        #region Methods

        public static IEnumerable<MapPoint> SortPointsByAngle(List<MapPoint> points)
        {
            // A null or empty list is returned unchanged.
            if (points == null || points.Count == 0)
                //Nothing to sort...
                return points;
            else
            {
                //Calculate centre
                double centerX = 0;
                double centerY = 0;
                foreach (var p in points)
                {
                    centerX += p.X;
                    centerY += p.Y;
                }
                // The centre is the mean of all coordinates, so (0,0), (2,0) and (2,2) give (4/3,
                // 2/3).
                centerX = centerX / points.Count;
                centerY = centerY / points.Count;

                var polarUseStart = points.First();
                // Only X and Y of the centre are read by the measures. The Z, M and ID flags are
                // copied from the first point.
                var polarUseCenter = new MapPointBuilderEx((SpatialReference)null)
                {
                    HasZ = polarUseStart.HasZ,
                    HasM = polarUseStart.HasM,
                    HasID = polarUseStart.HasID,
                    X = centerX,
                    Y = centerY
                }.ToGeometry(); //centre

                points.Sort((a, b) =>
                {
                    int result;
                    result = CompareBy(GetPolarAngle, polarUseCenter, a, b);
                    if (result != 0) return result;

                    //If two points have the same angle from the center,
                    //order them by closest to furthest distance from the center.
                    return CompareBy(GetSquaredDistance, polarUseCenter, a, b);
                });

                return points;
            }
        }

        private static int CompareBy(Func<MapPoint, MapPoint, double> measure, MapPoint origin, MapPoint a, MapPoint b)
        {
            double first = measure(origin, a);
            return first.CompareTo(measure(origin, b));
        }

        private static double GetPolarAngle(MapPoint center, MapPoint p)
        {
            double dx = p.X - center.X;
            double dy = p.Y - center.Y;
            // A vertical offset would divide by zero in Atan. A point lying exactly on the centre
            // gets angle 0.
            if (Math.Abs(dx) <= double.Epsilon)
            {
                //Directly up or down
                if (dy > 0)
                    return Math.PI / 2;
                if (dy < 0)
                    return 3 * Math.PI / 2;
                return 0;
            }

            // Atan only returns values between -π/2 and π/2, so the result is shifted by quadrant.
            // For dx=-1, dy=1 it gives -π/4+π = 3π/4, and for dx=1, dy=-1 it gives -π/4+2π = 7π/4.
            double angle = Math.Atan(dy / dx); //Using trig calc for Radians
            if (dx > 0)
                return dy > 0 ? angle : angle + (2 * Math.PI);
            return angle + Math.PI;
        }

        private static double GetSquaredDistance(MapPoint p1, MapPoint p2)
        {
            double px = p2.X - p1.X;
            double py = p2.Y - p1.Y;
            // Skipping the square root keeps the same order and saves work.
            return (px * px) + (py * py);
        }

        #endregion
    }
}
