/*
 * Finds the closest pair of points between two lists of ArcGIS segments, measuring separation with
 * an ellipsoidal distance that reads X and Y as longitude and latitude in degrees.
 * FindNearestSegmentPoints pairs every segment of the first list with every segment of the second.
 * When the first segment's spatial reference is geographic, it projects the endpoints into it, and
 * it keeps the smallest result from SegmentDistance. SegmentDistance reduces very short segments
 * to their midpoints. Otherwise it either takes the TryFindNearestToEndpoint shortcut or compares
 * four endpoint-to-segment searches, each done by the halving search in FindNearestPointOnSegment.
 * All of these measure through Distance, which uses the Andoyer-Lambert formula and the ellipsoid
 * values held in the instance fields.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Holds the spatial reference and ellipsoid constants read by the private distance methods;
    /// FindNearestSegmentPoints creates one instance per call.
    /// </summary>
    internal sealed class GeodesicCalculator
    {
        /// <summary>
        /// Geographic reference into which TryFindNearestToEndpoint projects its sampled points;
        /// null leaves them in the segment's own coordinates.
        /// </summary>
        private readonly SpatialReference sr;
        /// <summary>
        /// a and b are the semi-major and semi-minor axes, read only by VincentyDistance.
        /// </summary>
        private readonly double a;
        private readonly double b;
        /// <summary>
        /// Flattening, used by the Andoyer-Lambert correction and by Vincenty.
        /// </summary>
        private readonly double f;
        /// <summary>
        /// Scales the central angle in the Andoyer-Lambert and haversine methods, so distances come
        /// out in the units of radius.
        /// </summary>
        private readonly double radius;

        public GeodesicCalculator(SpatialReference sr, double semiMajorAxis, double semiMinorAxis, double flattening, double radius)
        {
            this.sr = sr;
            this.a = semiMajorAxis;
            this.b = semiMinorAxis;
            this.f = flattening;
            this.radius = radius;
        }

        /// <summary>
        /// Returns the smallest distance over all segment pairs and writes its two nearest points
        /// into coord1 and coord2. segments1 must not be empty, because its first element supplies
        /// the spatial reference. If segments2 is empty, no pair is measured: the result is
        /// double.MaxValue and the coordinates return as given.
        /// </summary>
        public static double FindNearestSegmentPoints(
            List<Segment> segments1, List<Segment> segments2,
            ref Coordinate2D coord1, ref Coordinate2D coord2,
            double semiMajorAxis, double semiMinorAxis, double flattening, double radius)
        {
            var dist = double.MaxValue;
            var srWGS84 = segments1[0].SpatialReference;
            // Only a geographic reference is kept; anything else, or null, turns projection off,
            // yet Distance still treats X and Y as degrees.
            var geographicSr = srWGS84 == null || !srWGS84.IsGeographic ? null : srWGS84;

            var calculator = new GeodesicCalculator(geographicSr, semiMajorAxis, semiMinorAxis, flattening, radius);

            var position1 = default(Vector2D);
            var position2 = default(Vector2D);
            // The nearest points start as the caller's coordinates so that they survive when no
            // pair is measured.
            var nearest1 = ToVector(coord1);
            var nearest2 = ToVector(coord2);
            foreach (var segment1 in segments1)
            {
                var start1 = segment1.StartPoint;
                var end1 = segment1.EndPoint;
                // The outer segment's endpoints are projected once here rather than once per inner
                // segment.
                if (geographicSr != null)
                {
                    start1 = GeometryEngine.Instance.Project(start1, geographicSr) as MapPoint;
                    end1 = GeometryEngine.Instance.Project(end1, geographicSr) as MapPoint;
                }

                foreach (var segment2 in segments2)
                {
                    var start2 = segment2.StartPoint;
                    var end2 = segment2.EndPoint;
                    if (geographicSr != null)
                    {
                        start2 = GeometryEngine.Instance.Project(start2, geographicSr) as MapPoint;
                        end2 = GeometryEngine.Instance.Project(end2, geographicSr) as MapPoint;
                    }

                    // The original segments go along with the projected endpoints because
                    // TryFindNearestToEndpoint samples interior points from the segment geometry
                    // itself.
                    var arg = calculator.SegmentDistance(segment1, segment2,
                            ToVector(start1), ToVector(end1), ToVector(start2), ToVector(end2),
                            ref position1, ref position2);
                    // Only a strict improvement replaces the best; on a tie the earlier pair is
                    // kept.
                    if (arg >= dist)
                        continue;

                    dist = arg;
                    nearest1 = position1;
                    nearest2 = position2;
                }
            }

            coord1 = ToCoordinate(nearest1);
            coord2 = ToCoordinate(nearest2);
            return dist;
        }

        /// <summary>
        /// Andoyer-Lambert distance, with arguments in degrees and latitude first. It finds the
        /// spherical half central angle omega from the half differences, then applies the
        /// flattening correction; the result is 2·omega·radius times that factor.
        /// </summary>
        private double AndoyerLambertDistance(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            longitude1 = longitude1.ToRadians();
            latitude1 = latitude1.ToRadians();
            longitude2 = longitude2.ToRadians();
            latitude2 = latitude2.ToRadians();
            var meanLatitude = (latitude1 + latitude2) / 2.0;
            var halfLatitudeDiff = (latitude1 - latitude2) / 2.0;
            var halfLongitudeDiff = (longitude1 - longitude2) / 2.0;
            var sinG = Math.Sin(halfLatitudeDiff);
            var sinSqG = sinG * sinG;
            var cosSqG = 1.0 - sinSqG;
            var sinL = Math.Sin(halfLongitudeDiff);
            var sinSqL = sinL * sinL;
            var cosSqL = 1.0 - sinSqL;
            var sinF = Math.Sin(meanLatitude);
            var sinSqF = sinF * sinF;
            var cosSqF = 1.0 - sinSqF;
            // s and c are the squared sine and cosine of half the central angle, so atan2 of their
            // roots gives that half angle.
            var s = sinSqG * cosSqL + cosSqF * sinSqL;
            var c = cosSqG * cosSqL + sinSqF * sinSqL;
            var sqrtS = Math.Sqrt(s);
            var sqrtC = Math.Sqrt(c);
            var omega = Math.Atan2(sqrtS, sqrtC);
            // Coincident points give omega 0; returning here keeps r3 from dividing by zero.
            if (omega == 0.0)
                return 0.0;
            var r3 = 3.0 * sqrtS * sqrtC / omega;
            var h1 = (r3 - 1.0) / (2.0 * c);
            var h2 = (r3 + 1.0) / (2.0 * s);
            return 2.0 * omega * radius * (1.0 + f * h1 * sinSqF * cosSqG - f * h2 * cosSqF * sinSqG);
        }

        /// <summary>
        /// Every distance in the search methods comes through here, with X as longitude and Y as
        /// latitude.
        /// </summary>
        private double Distance(Vector2D from, Vector2D to)
        {
            return AndoyerLambertDistance(from.Y, from.X, to.Y, to.X);
        }

        /// <summary>
        /// Searches the straight coordinate line from start to end for the point nearest to point,
        /// judging by geodesic distance. Each pass keeps the part that the sampled distances point
        /// to. Returns that distance and writes the spot into position.
        /// </summary>
        private double FindNearestPointOnSegment(
          Vector2D point,
          Vector2D start,
          Vector2D end,
          ref Vector2D position)
        {
            var middle = Midpoint(start, end);
            var startDistance = Distance(point, start);
            var endDistance = Distance(point, end);
            var middleDistance = Distance(point, middle);

            // The loop stops when the start and middle distances differ by at most 1e-5 relative
            // to middleDistance; for example, 100.0 against 100.0005 gives about 5e-6 and ends it.
            while (Math.Abs(middleDistance - startDistance) / middleDistance > 1e-05)
            {
                // Distances rise from start to end, so the nearest point lies in the first half.
                if (startDistance <= middleDistance && middleDistance <= endDistance)
                {
                    end = middle;
                    endDistance = middleDistance;
                }
                else if (endDistance <= middleDistance && middleDistance <= startDistance)
                {
                    start = middle;
                    startDistance = middleDistance;
                }
                else if (startDistance <= endDistance && endDistance <= middleDistance)
                {
                    position = start;
                    return startDistance;
                }
                else if (endDistance <= startDistance && startDistance <= middleDistance)
                {
                    position = end;
                    return endDistance;
                }
                else
                {
                    var quarter1 = Midpoint(start, middle);
                    var quarter3 = Midpoint(end, middle);
                    var quarter1Distance = Distance(point, quarter1);
                    var quarter3Distance = Distance(point, quarter3);
                    if (quarter1Distance <= middleDistance)
                    {
                        end = middle;
                        endDistance = middleDistance;
                    }
                    else if (quarter3Distance <= middleDistance)
                    {
                        start = middle;
                        startDistance = middleDistance;
                    }
                    else if (start.Equals(quarter1) && end.Equals(quarter3))
                    {
                        break;
                    }
                    else
                    {
                        start = quarter1;
                        end = quarter3;
                    }
                }

                middle = Midpoint(start, end);
                middleDistance = Distance(point, middle);
            }

            // Reached on convergence or through the break; middle and middleDistance always belong
            // to the same point.
            position = middle;
            return middleDistance;
        }

        /// <summary>
        /// Shortcut for SegmentDistance. If the short segment's start, its points at 25% and 75%
        /// along, and its end are all nearer the same endpoint of the long segment, that endpoint
        /// becomes the long side's answer and only the short segment is searched. On false, the ref
        /// arguments are left unchanged.
        /// </summary>
        private bool TryFindNearestToEndpoint(Vector2D longStart, Vector2D longEnd,
            Vector2D shortStart, Vector2D shortEnd,
            ref Vector2D nearestOnShort, ref Vector2D endpoint,
            Segment shortSegment, ref double minDist)
        {
            var position = shortStart;
            // Strict less-than means a tie counts as nearer the long end.
            var closerToStart = Distance(position, longStart) < Distance(position, longEnd);

            // ratio is 0.25 on the first pass and 0.75 on the second.
            var ratio = 0.25;
            for (int index = 0; index < 2; ++index)
            {
                // The point is taken from the Segment geometry, so for a curve it lies on the
                // curve; it is projected into sr to match the already projected endpoints.
                var point = GeometryEngine.Instance.QueryPoint(shortSegment, SegmentExtensionType.NoExtension, ratio, AsRatioOrLength.AsRatio);
                if (sr != null)
                    point = GeometryEngine.Instance.Project(point, sr) as MapPoint;

                position = ToVector(point);
                if (closerToStart != Distance(position, longStart) < Distance(position, longEnd))
                    return false;
                ratio += 0.5;
            }

            if (closerToStart != Distance(shortEnd, longStart) < Distance(shortEnd, longEnd))
                return false;

            endpoint = closerToStart ? longStart : longEnd;
            minDist = FindNearestPointOnSegment(endpoint, shortStart, shortEnd, ref nearestOnShort);
            return true;
        }

        /// <summary>
        /// Distance between two segments, with the nearest points written to position1 for segment1
        /// and position2 for segment2.
        /// </summary>
        private double SegmentDistance(
          Segment segment1,
          Segment segment2,
          Vector2D start1,
          Vector2D end1,
          Vector2D start2,
          Vector2D end2,
          ref Vector2D position1,
          ref Vector2D position2)
        {
            var length1 = Distance(start1, end1);
            var length2 = Distance(start2, end2);

            // A segment no longer than 1.0 in radius units counts as its midpoint; for example,
            // lengths 0.4 and 0.8 reduce to the distance between the two midpoints.
            if (length1 <= 1.0 && length2 <= 1.0)
            {
                position1 = Midpoint(start1, end1);
                position2 = Midpoint(start2, end2);
                return Distance(position1, position2);
            }
            if (length1 <= 1.0)
            {
                position1 = Midpoint(start1, end1);
                return FindNearestPointOnSegment(position1, start2, end2, ref position2);
            }
            if (length2 <= 1.0)
            {
                position2 = Midpoint(start2, end2);
                return FindNearestPointOnSegment(position2, start1, end1, ref position1);
            }

            Vector2D longStart;
            Vector2D longEnd;
            Vector2D shortStart;
            Vector2D shortEnd;
            Segment shortSegment;
            // The longer segment becomes the long one; with equal lengths segment2 is long.
            if (length1 > length2)
            {
                longStart = start1;
                longEnd = end1;
                shortStart = start2;
                shortEnd = end2;
                shortSegment = segment2;
            }
            else
            {
                longStart = start2;
                longEnd = end2;
                shortStart = start1;
                shortEnd = end1;
                shortSegment = segment1;
            }

            var nearestOnShort = default(Vector2D);
            var nearestOnLong = default(Vector2D);
            var min = 0.0;
            // When the shortcut fails, four searches are compared: each long endpoint against the
            // short segment, then each short endpoint against the long one.
            if (!TryFindNearestToEndpoint(longStart, longEnd, shortStart, shortEnd, ref nearestOnShort, ref nearestOnLong, shortSegment, ref min))
            {
                var position = default(Vector2D);
                nearestOnLong = longStart;
                min = FindNearestPointOnSegment(longStart, shortStart, shortEnd, ref nearestOnShort);
                var num = FindNearestPointOnSegment(longEnd, shortStart, shortEnd, ref position);
                // Strict greater-than keeps the earlier candidate on ties.
                if (min > num)
                {
                    min = num;
                    nearestOnLong = longEnd;
                    nearestOnShort = position;
                }
                num = FindNearestPointOnSegment(shortStart, longStart, longEnd, ref position);
                if (min > num)
                {
                    min = num;
                    nearestOnLong = position;
                    nearestOnShort = shortStart;
                }
                num = FindNearestPointOnSegment(shortEnd, longStart, longEnd, ref position);
                if (min > num)
                {
                    min = num;
                    nearestOnLong = position;
                    nearestOnShort = shortEnd;
                }
            }

            // Maps long and short back to the caller's order, using the same test that assigned
            // them.
            if (length1 > length2)
            {
                position1 = nearestOnLong;
                position2 = nearestOnShort;
            }
            else
            {
                position1 = nearestOnShort;
                position2 = nearestOnLong;
            }
            return min;
        }

        /// <summary>
        /// Great-circle distance on a sphere of the given radius by the haversine formula;
        /// arguments are longitude first, unlike AndoyerLambertDistance.
        /// </summary>
        private double HaversineDistance(double longitude1, double latitude1, double longitude2, double latitude2)
        {
            longitude1 = longitude1.ToRadians();
            latitude1 = latitude1.ToRadians();
            latitude2 = latitude2.ToRadians();
            longitude2 = longitude2.ToRadians();
            var longitudeDiff = Math.Abs(longitude2 - longitude1);
            var sinHalfLatitude = Math.Sin(Math.Abs(latitude2 - latitude1) / 2.0);
            var sinHalfLongitude = Math.Sin(longitudeDiff / 2.0);
            var num = sinHalfLatitude * sinHalfLatitude + Math.Cos(latitude1) * Math.Cos(latitude2) * sinHalfLongitude * sinHalfLongitude;
            // num is the haversine of the central angle, and 2·asin(√num) recovers the angle.
            var angle = 2.0 * Math.Asin(Math.Sqrt(num));
            return radius * angle;
        }

        /// <summary>
        /// Vincenty's inverse formula on the ellipsoid given by a, b and f, longitude first. lambda
        /// is refined for up to 100 passes, and the method falls back to Andoyer-Lambert when no
        /// answer comes.
        /// </summary>
        private double VincentyDistance(double longitude1, double latitude1, double longitude2, double latitude2)
        {
            latitude1 = latitude1.ToRadians();
            longitude1 = longitude1.ToRadians();
            latitude2 = latitude2.ToRadians();
            longitude2 = longitude2.ToRadians();
            // Reduced latitudes on the auxiliary sphere.
            var reducedLatitude1 = Math.Atan((1 - f) * Math.Tan(latitude1));
            var reducedLatitude2 = Math.Atan((1 - f) * Math.Tan(latitude2));
            var sinU1 = Math.Sin(reducedLatitude1);
            var cosU1 = Math.Cos(reducedLatitude1);
            var sinU2 = Math.Sin(reducedLatitude2);
            var cosU2 = Math.Cos(reducedLatitude2);
            var longitudeDiff = longitude2 - longitude1;
            var lambda = longitudeDiff;
            var previousLambda = 0.0;
            var iterations = 100;
            double sigma = 0, sinSigma = 0, cosSigma = 0, cos2SigmaM = 0, cosSqAlpha = 0;
            do
            {
                var sinLambda = Math.Sin(lambda);
                var cosLambda = Math.Cos(lambda);
                var x = cosU2 * sinLambda;
                var y = cosU1 * sinU2 - sinU1 * cosU2 * cosLambda;
                sinSigma = Math.Sqrt(x * x + y * y);
                // Zero sinSigma means coincident points, whose distance is 0.
                if (sinSigma == 0)
                    return 0;
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                var sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                cosSqAlpha = 1 - sinAlpha * sinAlpha;
                cos2SigmaM = cosSigma - 2 * sinU1 * sinU2 / cosSqAlpha;
                var c = f / 16 * cosSqAlpha * (4 + f * (4 - 3 * cosSqAlpha));
                previousLambda = lambda;
                lambda = longitudeDiff + (1 - c) * f * sinAlpha * (sigma + c * sinSigma * (cos2SigmaM + c * cosSigma * (-1.0 + 2.0 * cos2SigmaM * cos2SigmaM)));
                // A lambda beyond π gives no valid answer; the radians are turned back into
                // degrees because AndoyerLambertDistance converts them again, and it takes
                // latitude first.
                if (Math.Abs(lambda) > Math.PI)
                    return AndoyerLambertDistance(latitude1.ToDegrees(), longitude1.ToDegrees(), latitude2.ToDegrees(), longitude2.ToDegrees());
                // Converged once the relative change is at most 1e-9; the negated test also ends
                // the loop when the ratio is NaN.
                if (!(Math.Abs((lambda - previousLambda) / lambda) > 1e-09))
                    break;
            }
            while (--iterations > 0);

            // iterations reaches 0 only when all 100 passes run without converging; a break leaves
            // it at 1 or more.
            if (iterations == 0)
                return AndoyerLambertDistance(latitude1.ToDegrees(), longitude1.ToDegrees(), latitude2.ToDegrees(), longitude2.ToDegrees());

            // Ellipsoid correction: uSquared comes from the axes, and the A and B series with
            // deltaSigma give the length b·A·(σ − Δσ).
            var bSquared = b * b;
            var uSquared = cosSqAlpha * (a * a - bSquared) / bSquared;
            var coefficientA = 1 + uSquared / 16384 * (4096 + uSquared * (-768 + uSquared * (320 - 175 * uSquared)));
            var coefficientB = uSquared / 1024 * (256 + uSquared * (-128 + uSquared * (74 - 47 * uSquared)));
            var deltaSigma = coefficientB * sinSigma * (cos2SigmaM + 0.25 * coefficientB * (cosSigma * (-1.0 + 2.0 * cos2SigmaM * cos2SigmaM)
                    - coefficientB / 6 * cos2SigmaM * (-3.0 + 4.0 * sinSigma * sinSigma) * (-3.0 + 4.0 * cos2SigmaM * cos2SigmaM)));
            return b * coefficientA * (sigma - deltaSigma);
        }

        /// <summary>
        /// Plain average of the coordinates, not the geodesic midpoint; both the halving search and
        /// the short-segment cases rely on it.
        /// </summary>
        private static Vector2D Midpoint(Vector2D first, Vector2D second)
        {
            return new Vector2D((first.X + second.X) / 2.0, (first.Y + second.Y) / 2.0);
        }

        /// <summary>
        /// Keeps only X and Y.
        /// </summary>
        private static Vector2D ToVector(MapPoint point)
        {
            return new Vector2D(point.X, point.Y);
        }

        private static Vector2D ToVector(Coordinate2D coordinate)
        {
            return new Vector2D(coordinate.X, coordinate.Y);
        }

        private static Coordinate2D ToCoordinate(Vector2D vector)
        {
            return new Coordinate2D(vector.X, vector.Y);
        }
    }
}
