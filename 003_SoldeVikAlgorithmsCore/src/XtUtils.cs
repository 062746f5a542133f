/*
 * Provides plane-geometry helpers on XtWKSPoint, a sequential-layout point struct that also works
 * as a 2D vector through its + - * % operators. Cross and dot products feed the projections in
 * QueryPointAndDistance and ProjectedPoint, which in turn feed distance, side tests, and
 * segment-segment and circle-segment intersection. Several routines take an extension bit mask:
 * bit 1 lets a result lie before the first endpoint, bit 2 lets it lie beyond the second, and
 * otherwise the result is clamped to the segment. Intersection tolerances scale with segment
 * lengths and radius, and the root finders return a root count, where -1 means infinitely many
 * roots.
 */
using System;
using System.Runtime.InteropServices;

namespace SoldeVik.Algorithms.Core
{
    public static class XtUtils
    {
        /// <summary>
        /// Bounds are taken over points[start..end] inclusive. If start &gt; end the loop is
        /// skipped and the rectangle keeps xmin = MaxValue and xmax = MinValue. NaN coordinates
        /// fail every comparison and are ignored.
        /// </summary>
        public static XtRectangle GetExtent (Point2D[] points, int start, int end)
        {
            var xmin = double.MaxValue;
            var ymin = double.MaxValue;
            var xmax = double.MinValue;
            var ymax = double.MinValue;
            for (var i = start; i <= end; i++)
            {
                if (xmin > points[i].X)
                    xmin = points[i].X;
                if (ymin > points[i].Y)
                    ymin = points[i].Y;
                if (xmax < points[i].X)
                    xmax = points[i].X;
                if (ymax < points[i].Y)
                    ymax = points[i].Y;
            }
            return new XtRectangle(xmin, ymin, xmax, ymax);
        }

        /// <summary>
        /// Rescales p to the given length in the same direction, e.g. (3,4) with length 10 gives
        /// (6,8). A zero vector stays as it is only when length is 0; otherwise the result is (NaN,
        /// NaN) because a zero vector has no direction.
        /// </summary>
        public static XtWKSPoint Scale (XtWKSPoint p, double length)
        {
            var n = p.Norm();
            if (n > 0)
                return p*(length/n);
            if (length == 0)
                return p;
            return new XtWKSPoint {X = double.NaN, Y = double.NaN};
        }

        public static XtWKSPoint GetMiddlePoint(XtWKSPoint lhs, XtWKSPoint rhs)
        {
            return new XtWKSPoint() { X = (lhs.X + rhs.X) / 2, Y = (lhs.Y + rhs.Y) / 2 };
        }

        /// <summary>
        /// Returns twice the signed area of the triangle origin, p1, p2. It is positive when p2 is
        /// counterclockwise from p1 around origin in a y-up frame, e.g. origin (0,0), p1 (1,0), p2
        /// (0,1) gives 1.
        /// </summary>
        public static double CrossProduct (XtWKSPoint origin, XtWKSPoint p1, XtWKSPoint p2)
        {
            var cross_prod_1 = ((p1.X - origin.X)*(p2.Y - origin.Y));
            var cross_prod_2 = (p1.Y - origin.Y)*(p2.X - origin.X);
            return cross_prod_1 - cross_prod_2;
        }
        /// <summary>
        /// Returns the same value and also sets isSmall when its magnitude is within the fudge. By
        /// default the fudge is 1e-12 of the summed magnitudes of the two products, so
        /// near-collinearity is judged against the size of the terms that cancelled.
        /// </summary>
        public static double CrossProduct (XtWKSPoint origin, XtWKSPoint p1, XtWKSPoint p2, ref bool isSmall, double? areaFudge = null)
        {
            var cross_prod_1 = ((p1.X - origin.X)*(p2.Y - origin.Y));
            var cross_prod_2 = (p1.Y - origin.Y)*(p2.X - origin.X);
            var result = cross_prod_1 - cross_prod_2;
            var fudge = areaFudge.HasValue
                ? areaFudge.Value
                : (Math.Abs(cross_prod_1) + Math.Abs(cross_prod_2))*1e-12;
            isSmall = Math.Abs(result) <= fudge;
            return result;
        }

        /// <summary>
        /// Cross product of two vectors from the origin; it is zero when they are parallel.
        /// </summary>
        public static double CrossProduct (XtWKSPoint p1, XtWKSPoint p2)
        {
            var cross_prod_1 = (p1.X*p2.Y);
            var cross_prod_2 = (p1.Y*p2.X);
            return cross_prod_1 - cross_prod_2;
        }
        /// <summary>
        /// Sets isSmall by the same fudge rule; Intersection uses this on the two segment
        /// directions to detect parallel segments.
        /// </summary>
        public static double CrossProduct (XtWKSPoint p1, XtWKSPoint p2, ref bool isSmall, double? areaFudge = null)
        {
            var cross_prod_1 = (p1.X*p2.Y);
            var cross_prod_2 = (p1.Y*p2.X);
            var result = cross_prod_1 - cross_prod_2;
            var fudge = areaFudge.HasValue
                ? areaFudge.Value
                : (Math.Abs(cross_prod_1) + Math.Abs(cross_prod_2))*1e-12;
            isSmall = Math.Abs(result) <= fudge;
            return result;
        }

        /// <summary>
        /// Dot product of p1 - origin and p2 - origin; it is positive for an acute angle at origin
        /// and negative for an obtuse one.
        /// </summary>
        public static double DotProduct (XtWKSPoint origin, XtWKSPoint p1, XtWKSPoint p2)
        {
            return (p1.X - origin.X)*(p2.X - origin.X) + (p1.Y - origin.Y)*(p2.Y - origin.Y);
        }

        //! Computes the projection of (p) on (from, to).
        /*! The returned (projectedPoint) is the point that (p) is projected onto. Its parameter along
		(from, to) is 0 at (from) and 1 at (to). Using the (extension) bits you can control how the
		projection is normalized:
		\li 0: if the point falls outside the segment, the result is pinned at the nearest endpoint.
		\li 1: projections before (from) are kept, projections after (to) are pinned at (to).
		\li 2: projections after (to) are kept, projections before (from) are pinned at (from).
		\li 3: the result is always the projection of (p) onto the line, which can lie beyond (from) and (to).
	*/
        public static void QueryPointAndDistance (XtWKSPoint p, XtWKSPoint from, XtWKSPoint to, out XtWKSPoint projectedPoint, int extension = 0)
        {
            // from_p is the projection parameter scaled by the squared segment length, so the
            // clamping tests compare it with 0 and to_from and avoid a division.
            var from_p = DotProduct(from, p, to);
            //Length (squared) of segment
            var to_from = (from - to).NormSquared();
            double ptQuality;
            // A zero-length segment always yields from, whatever the extension bits.
            if (to_from == 0 || (from_p <= 0 && (extension & 1) == 0))
            {
                ptQuality = 0;
                projectedPoint = from;
            }
            else if (from_p >= to_from && (extension & 2) == 0)
            {
                ptQuality = 1;
                projectedPoint = to;
            }
            else
            {
                // E.g. from (0,0), to (4,0) and p (1,3) give from_p 4, to_from 16, parameter 0.25
                // and point (1,0).
                ptQuality = from_p/to_from;
                projectedPoint = from*(1 - ptQuality) + to*ptQuality;
            }
        }

        /// <summary>
        /// Uses extension 0, so the distance is to the nearest point of the closed segment, e.g.
        /// (5,1) against (0,0)-(4,0) measures to (4,0) and gives sqrt(2).
        /// </summary>
        public static double Distance(XtWKSPoint p, XtWKSPoint from, XtWKSPoint to, out XtWKSPoint pointOnLine)
        {
            XtUtils.QueryPointAndDistance(p, from, to, out pointOnLine);
            return (pointOnLine - p).Norm();
        }

        /// <summary>
        /// A zero vector gives NaN components, because 1/0 is infinity and 0 times infinity is NaN.
        /// </summary>
        public static XtWKSPoint Unit (XtWKSPoint p)
        {
            return p*(1/p.Norm());
        }

        /// <summary>
        /// Rotates by 90 degrees: in a y-up frame (x,y) becomes (y,-x) for a right turn and (-y,x)
        /// for a left turn, e.g. (1,0) turned right is (0,-1).
        /// </summary>
        public static XtWKSPoint Perp (XtWKSPoint p, bool turnRight = true)
        {
            return turnRight ? new XtWKSPoint {X = p.Y, Y = -p.X} : new XtWKSPoint {X = -p.Y, Y = p.X};
        }

        private static double M_RADIAN = 180.0/System.Math.PI;
        /// <summary>
        /// Multiplies by pi/180, e.g. 180 gives pi.
        /// </summary>
        public static double ConvertToRadians(double angle)
        {
            return M_DEGREE * angle;
        }
        /// <summary>
        /// Static initializers run before either conversion method is first called, so the order in
        /// which these two constants are declared does not matter.
        /// </summary>
        private static double M_DEGREE = System.Math.PI/180.0;
        /// <summary>
        /// Multiplies by 180/pi, e.g. pi gives 180.
        /// </summary>
        public static double ConvertToDegrees(double angle)
        {
            return angle * M_RADIAN;
        }

        /// <summary>
        /// Compute real roots of the quadratic a*x^2 + b*x + c.
        /// </summary>
        /// <param name="a">A</param>
        /// <param name="b">B</param>
        /// <param name="c">C</param>
        /// <returns>Returns 0, 1 or 2. roots[0] and roots[1] are set to the
        /// real roots.
        /// The roots will be NaN (quiet NaN, on some platforms) if neither "a" nor "b" are well enough conditioned to produce valid roots.
        /// </returns>
        public static int QuadraticRealRoots(double a, double b, double c, double epsilon, double[] roots)
        {
            // big is the largest coefficient magnitude, and each coefficient is tested against
            // epsilon relative to it, so the zero tests do not depend on the overall scale.
            var big = Math.Abs(a);
            if (Math.Abs(b) > big) big = Math.Abs(b);
            if (Math.Abs(c) > big) big = Math.Abs(c);

            // Scale to avoid overflow in intermediate quantities,
            // and set a zero coefficient to exactly zero.
            if (big == 0.0) // All coefficients are zero - infinitely many real roots
                return -1;
            // A negligible a leaves the linear equation b*x + c = 0; MonicRealRoots writes its
            // root to roots[0], and roots[1] is set to NaN.
            if (Math.Abs(a/big) <= epsilon)
            {
                roots[1] = double.NaN;
                return MonicRealRoots(b, c, epsilon, ref roots[0]);
            }
            // A negligible c makes x = 0 a root, and a*x + b gives the other root in roots[1],
            // e.g. a=1, b=-3, c=0 gives roots 0 and 3 with count 2.
            if (Math.Abs(c/big) <= epsilon)
            {
                roots[0] = 0;
                return 1 + MonicRealRoots(a, b, epsilon, ref roots[1]);
            }
            // Use the numerically stable algorithm for the quadratic formula.
            var det = b*b - 4*a*c;
            // A discriminant at or below epsilon gives a double root at -b/(2a) in roots[0], but
            // the count is 0 once the discriminant falls below -epsilon.
            if (det <= epsilon)
            {
                roots[0] = -0.5*b/a;
                roots[1] = det;
                return (det < -epsilon) ? 0 : 1; // det is 0 or a small negative number
            }
            // r takes the sign that adds sqrt(det) to |b|, which avoids cancellation, and the
            // roots are r/a and c/r, e.g. a=1, b=-3, c=2 gives det 1, r 2, and roots 2 and 1.
            var r = -0.5*(b + Math.Sqrt(det)*(b < 0 ? -1 : 1));
            roots[0] = r/a;
            roots[1] = c/r;
            return 2; // det is a positive number
        }

        /// <returns>Returns 0 if there are no real roots, -1 if there are infinitely
        /// many roots, or 1 if there is one real root.
        /// The root will be NaN (quiet NaN, on some platforms) if "a" is not well enough conditioned to produce valid root.
        /// </returns>
        public static int MonicRealRoots(double a, double b, double epsilon, ref double root)
        {
            // Solves a*x + b = 0. If a is within epsilon of zero, root becomes NaN and the count
            // is -1 when b is also negligible, since every x works, or 0 otherwise.
            if (Math.Abs(a) <= epsilon)
            {
                root = double.NaN;
                return Math.Abs(b) <= epsilon ? -1 : 0;
            }
            root = -b/a;
            return 1;
        }

        /// <summary>
        /// Returns a bit set. A degenerate segment (from exactly equal to to) gives 256, plus 9
        /// when p is that point. Otherwise, for a side query, the result is 1 when p lies within
        /// 1e-12 of the infinite line, else 4 for the right side or 2 for the left. Any other query
        /// value on a non-degenerate segment returns 0.
        /// </summary>
        public static int FindRelation(XtWKSPoint p, XtWKSPoint from, XtWKSPoint to, RelationQueryEnum relQuery)
        {
            var relation = 0;
            var querySide = relQuery == 0 || relQuery == RelationQueryEnum.QuerySegmentSide;
            if (from == to)
            {
                relation |= 256;
                if (p == from)
                    relation |= 9;
            }
            else
            {
                bool rightSide;
                double pt, distance;
                ProjectedPoint(p, from, to, 3, out pt, out rightSide, out distance);
                if (querySide)
                {
                    if (distance <= 1e-12)
                        relation |= 1;
                    else
                        relation |= rightSide ? 4 : 2;
                }
            }
            return relation;
        }

        /// <summary>
        /// pt is the parameter of p's foot along p1 to p2, 0 at p1 and 1 at p2. distance is
        /// measured to the infinite line before any clamping, and only the returned point is
        /// clamped by the extension bits.
        /// </summary>
        public static XtWKSPoint ProjectedPoint(XtWKSPoint p, XtWKSPoint p1, XtWKSPoint p2, int extension, out double pt, out bool rightSide, out double distance)
        {
            rightSide = false;
            pt = 0;
            var segment = p2 - p1;
            var offset = p - p1;
            var length = segment.Norm();
            var lengthSquared = length*length;
            // For a zero-length segment, or when p equals p1, pt stays 0, rightSide stays false
            // and distance is |p - p1|.
            if (lengthSquared == 0 || p == p1)
            {
                distance = offset.Norm();
                return p1;
            }
            pt = segment*offset/lengthSquared;
            var projected = segment*pt;
            distance = (offset - projected).Norm();
            if (pt <= 0 && (extension & 1) == 0)
                projected = p1;
            else if (pt >= 1 && (extension & 2) == 0)
                projected = p2;
            else
                projected = p1 + projected;
            // rightSide is true when p is right of p1 to p2 in a y-up frame or on the line, e.g.
            // p1 (0,0), p2 (1,0) and p (0.5,-1) give a cross product of 1, so p is on the right.
            rightSide = offset%segment >= 0;
            return projected;
        }

        /// <summary>
        /// Intersects segment from1-to1 with segment from2-to2. Endpoint contacts within tolerance
        /// are handled first, then collinear cases, then a parametric crossing test. extLine1 and
        /// extLine2 let each line extend past its start (bit 1) or end (bit 2), and pxPoint
        /// receives the point found.
        /// </summary>
        public static IntersectResult Intersection(XtWKSPoint from1, XtWKSPoint to1, int extLine1, XtWKSPoint from2, XtWKSPoint to2, int extLine2, ref XtWKSPoint pxPoint)
        {
            var result = new IntersectResult();
            var dir1 = to1 - from1;
            var dir2 = to2 - from2;
            var lengthSquared1 = dir1.NormSquared();
            var lengthSquared2 = dir2.NormSquared();
            // tolerance is 1e-10 of the mean segment length, and areaFudge is tolerance times the
            // mean length, matching the scale of a cross product, e.g. lengths 2 and 4 give
            // tolerance 3e-10 and areaFudge 9e-10.
            var tolerance = (Math.Sqrt(lengthSquared1) + Math.Sqrt(lengthSquared2))*0.5*1e-10;
            double? areaFudge = tolerance*(Math.Sqrt(lengthSquared1) + Math.Sqrt(lengthSquared2))*0.5;
            double t1 = 0;
            double t2 = 0;
            XtWKSPoint pointOnLine;
            var touchCount = 0;
            var from1Touches = false;
            var to1Touches = false;
            // Each endpoint within tolerance of the other segment counts as a touch and sets t1
            // and t2 to its parameters on segments 1 and 2; a touch that lands exactly on an
            // endpoint gets exactly 0 or 1.
            if (Distance(from2, from1, to1, out pointOnLine) < tolerance)
            {
                touchCount++;
                t2 = 0;
                if (pointOnLine == from1)
                {
                    from1Touches = true;
                    t1 = 0;
                }
                else if (pointOnLine == to1)
                {
                    to1Touches = true;
                    t1 = 1;
                }
                else
                    t1 = ReturnT(from2, from1, to1);
            }
            if (Distance(to2, from1, to1, out pointOnLine) < tolerance)
            {
                touchCount++;
                t2 = 1;
                if (pointOnLine == from1)
                {
                    from1Touches = true;
                    t1 = 0;
                }
                else if (pointOnLine == to1)
                {
                    to1Touches = true;
                    t1 = 1;
                }
                else
                    t1 = ReturnT(to2, from1, to1);
            }
            // from1 and to1 are skipped once an endpoint of segment 2 has landed exactly on them,
            // so a shared endpoint is counted once.
            if (!from1Touches && Distance(from1, from2, to2, out pointOnLine) < tolerance)
            {
                touchCount++;
                from1Touches = true;
                t1 = 0;
                if (pointOnLine == from2)
                    t2 = 0;
                else if (pointOnLine == to2)
                    t2 = 1;
                else
                    t2 = ReturnT(from1, from2, to2);
            }
            if (!to1Touches && Distance(to1, from2, to2, out pointOnLine) < tolerance)
            {
                touchCount++;
                to1Touches = true;
                t1 = 1;
                if (pointOnLine == from2)
                    t2 = 0;
                else if (pointOnLine == to2)
                    t2 = 1;
                else
                    t2 = ReturnT(to1, from2, to2);
            }
            var isSmall1 = false;
            var isSmall2 = false;
            // cross1 and cross2 measure how far from2 and to2 lie off the line of segment 1, and
            // both being small means the segments are collinear.
            var cross1 = CrossProduct(from1, from2, to1, ref isSmall1, areaFudge);
            var cross2 = CrossProduct(from1, to1, to2, ref isSmall2, areaFudge);
            // Two or more touches on collinear segments mean an overlap; the result is flagged
            // overlap and embeddedIdentical and returned before pxPoint or cIntersects is set.
            if (touchCount >= 2 && isSmall1 && isSmall2)
            {
                result.overlap = 1;
                result.embeddedIdentical = 1;
                return result;
            }
            // t1 and t2 hold the last touch recorded. An endpoint touching the other segment's
            // interior is projected onto that segment under its extension bits, and two endpoints
            // that meet are averaged.
            if (touchCount > 0)
            {
                var atEndpoint = true;
                if (t1 == 0)
                    pxPoint = from1;
                else if (t1 == 1)
                    pxPoint = to1;
                else if (t2 == 0)
                    pxPoint = from2;
                else if (t2 == 1)
                    pxPoint = to2;
                else
                    atEndpoint = false;
                if (atEndpoint)
                {
                    XtWKSPoint projected;
                    if ((t1 == 0 || t1 == 1) && t2 != 0 && t2 != 1)
                    {
                        QueryPointAndDistance(pxPoint, from2, to2, out projected, extLine2);
                        pxPoint = projected;
                    }
                    else if ((t2 == 0 || t2 == 1) && t1 != 0 && t1 != 1)
                    {
                        QueryPointAndDistance(pxPoint, from1, to1, out projected, extLine1);
                        pxPoint = projected;
                    }
                    else
                    {
                        pxPoint = ((t1 == 0 ? from1 : to1) + (t2 == 0 ? from2 : to2))*0.5;
                    }
                    result.cIntersects = 1;
                }
            }
            // Collinear segments that were not returned as overlaps return here flagged
            // embeddedIdentical; if one touch was found, it is reported as a single tangent
            // contact.
            if (result.embeddedIdentical > 0 || (isSmall1 && isSmall2))
            {
                result.embeddedIdentical = 1;
                if (touchCount > 0)
                {
                    result.tangentBits = 1;
                    result.cIntersects = 1;
                }
                return result;
            }
            // A single touch between non-collinear segments is final, and its point was set above.
            if (touchCount == 1)
                return result;
            // Parallel directions, judged with the same areaFudge, cannot cross, so no point is
            // reported.
            var parallel = false;
            CrossProduct(dir1, dir2, ref parallel, areaFudge);
            if (parallel)
                return result;
            // Each parameter is a ratio of signed areas, e.g. (0,0)-(2,0) against (1,-1)-(1,1)
            // gives cross1 2, cross2 2 and cross3 2, so both parameters are 0.5 and the point is
            // (1,0).
            var cross3 = CrossProduct(from2, to2, from1);
            var denominator = cross2 + cross1;
            var param1 = cross3/denominator;
            var param2 = cross1/denominator;
            var point1 = from1 + dir1*param1;
            var point2 = from2 + dir2*param2;
            // A parameter is accepted when it lies in [0,1] or lies beyond an end whose extension
            // bit is set; pxPoint averages the two computed points, which agree up to rounding.
            if ((0 <= param1 && param1 <= 1) || (param1 < 0 && (extLine1 & 1) != 0) || (param1 > 1 && (extLine1 & 2) != 0))
            {
                if ((0 <= param2 && param2 <= 1) || (param2 < 0 && (extLine2 & 1) != 0) || (param2 > 1 && (extLine2 & 2) != 0))
                {
                    pxPoint = (point1 + point2)*0.5;
                    result.cIntersects = 1;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the parameter of p along from to to, measured on the axis the segment spans
        /// more, which equals the projection only for points on the line. A zero-length segment
        /// gives 0, a point within 1e-12 of an endpoint snaps to 0 or 1, and other results are
        /// clamped unless extension allows, e.g. (3,0.75) on (0,0)-(4,1) gives 0.75.
        /// </summary>
        public static double ReturnT(XtWKSPoint p, XtWKSPoint from, XtWKSPoint to, int extension = 0)
        {
            const double epsilon = 1e-12;
            var segment = to - from;
            if (segment.Norm() <= epsilon)
                return 0;
            var distanceFrom = (p - from).Norm();
            var distanceTo = (p - to).Norm();
            var minDistance = Math.Min(distanceFrom, distanceTo);
            if (minDistance <= epsilon)
                return minDistance != distanceFrom ? 1 : 0;
            var t = Math.Abs(segment.X) > Math.Abs(segment.Y)
                ? (p.X - from.X)/segment.X
                : (p.Y - from.Y)/segment.Y;
            if (t < 0 && (extension & 1) == 0)
                t = 0;
            if (t > 1 && (extension & 2) == 0)
                t = 1;
            return t;
        }

        /// <summary>
        /// Intersects the circle at cp with the given radius and segment from to to, writing up to
        /// two points to xPoints and their parameters to tLine, so each array needs room for two.
        /// The tolerance is 1e-12 of radius plus segment length, and extLine bits work as
        /// elsewhere.
        /// </summary>
        public static IntersectResult Intersection(XtWKSPoint cp, double radius, XtWKSPoint from, XtWKSPoint to, int extLine, XtWKSPoint[] xPoints, double[] tLine)
        {
            var result = new IntersectResult();
            var segment = to - from;
            var length = segment.Norm();
            var tolerance = 1e-12*(radius + length);
            // A segment shorter than tolerance is treated as a point and reported once if it lies
            // on the circle.
            if (length <= tolerance)
            {
                if (Math.Abs((from - cp).Norm() - radius) <= tolerance)
                {
                    result.cIntersects = 1;
                    xPoints[0] = from;
                    tLine[0] = 0;
                }
                return result;
            }
            double t, distance;
            bool rightSide;
            // foot is the projection of the center onto the infinite line (extension 3), and
            // distance is the center's distance from that line.
            var foot = ProjectedPoint(cp, from, to, 3, out t, out rightSide, out distance);
            if (radius + tolerance < distance)
                return result;
            // The half chord comes from Pythagoras, e.g. radius 5 at distance 3 gives sqrt(8*2) =
            // 4.
            var halfChord = tolerance*3;
            if (radius > distance)
                halfChord = Math.Sqrt((radius + distance)*(radius - distance));
            // A line that touches within tolerance, or a chord no longer than tolerance, gives one
            // tangent point at the foot, snapped to a nearby endpoint and kept only if its
            // parameter is inside the segment or on an allowed extension.
            if ((radius <= distance && radius + tolerance >= distance) || 2*halfChord <= tolerance)
            {
                if ((foot - from).Norm() <= tolerance)
                {
                    t = 0;
                    foot = from;
                }
                else if ((foot - to).Norm() <= tolerance)
                {
                    t = 1;
                    foot = to;
                }
                if ((t < 0 && (extLine & 1) != 0) || (t > 1 && (extLine & 2) != 0) || (t >= 0 && t <= 1))
                {
                    tLine[0] = t;
                    xPoints[0] = foot;
                    result.cIntersects = 1;
                    result.tangentBits = 1;
                }
                return result;
            }
            // Otherwise the two points lie halfChord on either side of the foot, with xPoints[0]
            // toward from and xPoints[1] toward to.
            xPoints[0] = foot + Scale(from - to, halfChord);
            xPoints[1] = foot + Scale(to - from, halfChord);
            result.cIntersects = 2;
            // Two points closer than tolerance are merged into a single tangent point at the foot.
            if ((xPoints[0] - xPoints[1]).Norm() <= tolerance)
            {
                xPoints[0] = foot;
                XtWKSPoint pointOnLine;
                QueryPointAndDistance(xPoints[0], from, to, out pointOnLine);
                tLine[0] = (xPoints[0] - pointOnLine).NormSquared();
                result.cIntersects = 1;
                result.tangentBits = 1;
            }
            else
            {
                // Each point within tolerance of an endpoint snaps to it, with a parameter of
                // exactly 0 or 1; other parameters come from projecting onto the infinite line.
                if ((xPoints[0] - from).Norm() <= tolerance)
                {
                    xPoints[0] = from;
                    tLine[0] = 0;
                }
                else if ((xPoints[0] - to).Norm() <= tolerance)
                {
                    xPoints[0] = to;
                    tLine[0] = 1;
                }
                else
                {
                    double distance0;
                    ProjectedPoint(xPoints[0], from, to, 3, out tLine[0], out rightSide, out distance0);
                }
                if ((xPoints[1] - from).Norm() <= tolerance)
                {
                    xPoints[1] = from;
                    tLine[1] = 0;
                }
                else if ((xPoints[1] - to).Norm() <= tolerance)
                {
                    xPoints[1] = to;
                    tLine[1] = 1;
                }
                else
                {
                    double distance1;
                    ProjectedPoint(xPoints[1], from, to, 3, out tLine[1], out rightSide, out distance1);
                }
            }
            if (result.cIntersects == 1)
            {
                if ((xPoints[0] - from).Norm() <= tolerance)
                {
                    xPoints[0] = from;
                    tLine[0] = 0;
                }
                else if ((xPoints[0] - to).Norm() <= tolerance)
                {
                    xPoints[0] = to;
                    tLine[0] = 1;
                }
            }
            // Points outside the allowed range are dropped and the rest are shifted to the front,
            // so cIntersects counts only kept entries, e.g. tLine [-0.2, 0.6] with extLine 0 keeps
            // one point and moves it to index 0.
            uint kept = 0;
            for (uint i = 0; i < result.cIntersects; i++)
            {
                if (((extLine & 1) != 0 || !(tLine[i] < 0)) && ((extLine & 2) != 0 || !(tLine[i] > 1)))
                {
                    if (kept < i)
                    {
                        tLine[kept] = tLine[i];
                        xPoints[kept] = xPoints[i];
                    }
                    kept++;
                }
            }
            result.cIntersects = kept;
            return result;
        }
    }

    /// <summary>
    /// Sequential layout keeps X before Y in memory, so the struct marshals as two consecutive
    /// doubles.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct XtWKSPoint
    {
        public double X;
        public double Y;

        public double Norm ()
        {
            return Math.Sqrt(X*X + Y*Y);
        }
        public double NormSquared ()
        {
            return X*X + Y*Y;
        }

        /// <summary>
        /// Determine if a point is empty
        /// </summary>
        /// <returns>true if empty false if not</returns>
        public bool IsEmpty()
        {
            // A NaN X alone marks a point as empty; Y is ignored, and SetEmpty leaves Y unchanged.
            return double.IsNaN(X);
        }

        /// <summary>
        /// Set a point to empty
        /// </summary>
        public void SetEmpty()
        {
            this.X = double.NaN;
        }


        #region Helper functions
        /// <summary>
        /// Compares 2 points
        /// </summary>
        /// <returns>returns -1 if x &lt; y; 0 if x = y, 1 if x &gt; y</returns>
        public static int Compare(XtWKSPoint x, XtWKSPoint y)
        {
            // Orders by X and then Y using the operators below; a point with a NaN coordinate
            // compares as 0 against any point, because every comparison is false.
            if (x < y)
                return -1;
            if (x > y)
                return 1;
            return 0;
        }
        #endregion helper functions

        #region operators
        /// <summary>
        /// Check if the two points are equal
        /// </summary>
        /// <param name="lhs">Left point</param>
        /// <param name="rhs">Right point</param>
        /// <returns>true if they are equal, false otherwise</returns>
        public static bool operator ==(XtWKSPoint lhs, XtWKSPoint rhs)
        {
            // Equality is exact with no tolerance, and because NaN never equals itself, an empty
            // point is not == to itself.
            return lhs.X == rhs.X && lhs.Y == rhs.Y;
        }

        /// <summary>
        /// Check if the two points are equal
        /// </summary>
        /// <param name="lhs">Left point</param>
        /// <param name="rhs">Right point</param>
        /// <returns>false if they are equal, true otherwise</returns>
        public static bool operator !=(XtWKSPoint lhs, XtWKSPoint rhs)
        {
            return lhs.X != rhs.X || lhs.Y != rhs.Y;
        }

        /// <summary>
        /// Lexicographic order: X decides and Y breaks ties, e.g. (1,5) &lt; (2,0) and (1,0) &lt;
        /// (1,5).
        /// </summary>
        public static bool operator <(XtWKSPoint lhs, XtWKSPoint rhs)
        {
            return lhs.X < rhs.X || (lhs.X == rhs.X && lhs.Y < rhs.Y);
        }

        public static bool operator >(XtWKSPoint lhs, XtWKSPoint rhs)
        {
            return lhs.X > rhs.X || (lhs.X == rhs.X && lhs.Y > rhs.Y);
        }

        /// <summary>
        /// Add Two points as if they were vectors.
        /// </summary>
        /// <param name="lhs">Vector</param>
        /// <param name="rhs">Vector</param>
        public static XtWKSPoint operator +(XtWKSPoint lhs, XtWKSPoint rhs)
        {
            return new XtWKSPoint {X = lhs.X + rhs.X, Y = lhs.Y + rhs.Y};
        }
        /// <summary>
        /// Subtracts one point from the other as though they were vectors.
        /// </summary>
        public static XtWKSPoint operator -(XtWKSPoint lhs, XtWKSPoint rhs)
        {
            return new XtWKSPoint {X = lhs.X - rhs.X, Y = lhs.Y - rhs.Y};
        }
        public static XtWKSPoint operator *(XtWKSPoint p, double factor)
        {
            return new XtWKSPoint {X = p.X*factor, Y = p.Y*factor};
        }
        /// <summary>
        /// Dot Product
        /// </summary>
        public static double operator *(XtWKSPoint lhs, XtWKSPoint rhs)
        {
            return (lhs.X*rhs.X + lhs.Y*rhs.Y);
        }
        /// <summary>
        /// Cross Product
        /// </summary>
        public static double operator %(XtWKSPoint lhs, XtWKSPoint rhs)
        {
            // The result is positive when rhs is counterclockwise from lhs in a y-up frame;
            // ProjectedPoint uses it for the side test.
            return (lhs.X*rhs.Y - lhs.Y*rhs.X);
        }
        #endregion
    }
}
