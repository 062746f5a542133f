using System;
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    // The nearest points of two segment lists in degrees, and the distance between them on the sphere of the given mean radius.
    internal static class SingletonHolder0334
    {
        public static double wlm(List<Segment> first, List<Segment> second, ref Coordinate2D firstNearest, ref Coordinate2D secondNearest,
            double semiMajorAxis, double semiMinorAxis, double flattening, double meanRadius)
        {
            int? firstIndex = null;
            int? secondIndex = null;
            SegmentDistances.ClosestPairDistance(first, second, ref firstNearest, ref secondNearest, ref firstIndex, ref secondIndex);
            double toRadians = Math.PI / 180.0;
            double halfLatitude = (secondNearest.Y - firstNearest.Y) * toRadians / 2.0;
            double halfLongitude = (secondNearest.X - firstNearest.X) * toRadians / 2.0;
            double a = Math.Sin(halfLatitude) * Math.Sin(halfLatitude)
                + Math.Cos(firstNearest.Y * toRadians) * Math.Cos(secondNearest.Y * toRadians) * Math.Sin(halfLongitude) * Math.Sin(halfLongitude);
            return 2.0 * meanRadius * Math.Asin(Math.Sqrt(a));
        }
    }
}
