using System;
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The nearest distance between two sets of (straight) segments and the points where it is reached (GeodesicMeasurer).
    /// </summary>
    internal static class SegmentDistance
    {
        public static double MeasurePlanar(List<Segment> first, List<Segment> second, ref Coordinate2D firstPoint, ref Coordinate2D secondPoint, ref int? firstIndex, ref int? secondIndex)
        {
            double best = double.MaxValue;
            for (int i = 0; i < first.Count; i++)
                for (int j = 0; j < second.Count; j++)
                {
                    double d = Nearest(first[i], second[j], out Coordinate2D p, out Coordinate2D q);
                    if (d < best)
                    {
                        best = d; firstPoint = p; secondPoint = q; firstIndex = i; secondIndex = j;
                    }
                }
            return best;
        }

        public static double MeasurePlanarIndices(List<Segment> first, List<Segment> second, ref int? firstIndex, ref int? secondIndex)
        {
            Coordinate2D p = default, q = default;
            return MeasurePlanar(first, second, ref p, ref q, ref firstIndex, ref secondIndex);
        }

        /// <summary>Nearest points found in the plane of the coordinates (degrees), measured on the sphere of the mean radius.</summary>
        public static double MeasureEllipsoidal(List<Segment> first, List<Segment> second, ref Coordinate2D firstPoint, ref Coordinate2D secondPoint,
            double semiMajorAxis, double semiMinorAxis, double flattening, double meanRadius)
        {
            int? i = null, j = null;
            MeasurePlanar(first, second, ref firstPoint, ref secondPoint, ref i, ref j);
            double toRad = Math.PI / 180.0;
            double lat1 = firstPoint.Y * toRad, lat2 = secondPoint.Y * toRad;
            double dLat = lat2 - lat1, dLon = (secondPoint.X - firstPoint.X) * toRad;
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 2.0 * meanRadius * Math.Asin(Math.Min(1.0, Math.Sqrt(h)));
        }

        private static double Nearest(Segment a, Segment b, out Coordinate2D p, out Coordinate2D q)
        {
            Coordinate2D a0 = a.StartCoordinate, a1 = a.EndCoordinate, b0 = b.StartCoordinate, b1 = b.EndCoordinate;
            if (Intersection(a0, a1, b0, b1, out Coordinate2D x))
            {
                p = q = x;
                return 0.0;
            }
            double best = double.MaxValue;
            p = q = default;
            Consider(a0, b0, b1, false, ref best, ref p, ref q);
            Consider(a1, b0, b1, false, ref best, ref p, ref q);
            Consider(b0, a0, a1, true, ref best, ref p, ref q);
            Consider(b1, a0, a1, true, ref best, ref p, ref q);
            return best;
        }

        private static void Consider(Coordinate2D point, Coordinate2D s0, Coordinate2D s1, bool pointOnSecond, ref double best, ref Coordinate2D p, ref Coordinate2D q)
        {
            double dx = s1.X - s0.X, dy = s1.Y - s0.Y, len2 = dx * dx + dy * dy;
            double t = len2 == 0 ? 0 : Math.Clamp(((point.X - s0.X) * dx + (point.Y - s0.Y) * dy) / len2, 0, 1);
            var foot = new Coordinate2D(s0.X + t * dx, s0.Y + t * dy);
            double d = Math.Sqrt((point.X - foot.X) * (point.X - foot.X) + (point.Y - foot.Y) * (point.Y - foot.Y));
            if (d < best)
            {
                best = d;
                if (pointOnSecond) { p = foot; q = point; } else { p = point; q = foot; }
            }
        }

        private static bool Intersection(Coordinate2D a0, Coordinate2D a1, Coordinate2D b0, Coordinate2D b1, out Coordinate2D x)
        {
            x = default;
            double rX = a1.X - a0.X, rY = a1.Y - a0.Y, sX = b1.X - b0.X, sY = b1.Y - b0.Y;
            double den = rX * sY - rY * sX;
            if (den == 0) return false;
            double t = ((b0.X - a0.X) * sY - (b0.Y - a0.Y) * sX) / den;
            double u = ((b0.X - a0.X) * rY - (b0.Y - a0.Y) * rX) / den;
            if (t < 0 || t > 1 || u < 0 || u > 1) return false;
            x = new Coordinate2D(a0.X + t * rX, a0.Y + t * rY);
            return true;
        }
    }
}
