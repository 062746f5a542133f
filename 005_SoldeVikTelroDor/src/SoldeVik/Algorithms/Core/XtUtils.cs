/*
 * Planar geometry on XtWKSPoint values: vector scaling and rotation, cross and dot products, angle
 * conversion, linear and quadratic root solving, and point-to-segment projection. ProjectedPoint
 * is the core routine. Distance, FindRelation and both Intersection overloads call it to get a
 * point's parameter along a segment, its side, and its distance from the segment's infinite line.
 * Segment intersection first detects endpoints lying within a length-scaled tolerance of the other
 * line. It then tests collinearity and parallelism with tolerance-checked cross products before
 * solving for the crossing. Extension flags mean the same everywhere: bit 1 allows results before
 * the start and bit 2 allows results beyond the end.
 */
using System;
using SoldeVik.TelroDor;

namespace SoldeVik.Algorithms.Core
{
    public static class XtUtils
    {
        /// <summary>
        /// Return point scaled to given length
        /// </summary>
        /// <param name="p"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static XtWKSPoint Scale(XtWKSPoint p, double length)
        {
            double l = p.Len;
            // A zero or NaN length cannot be rescaled. A requested length of zero returns p
            // unchanged, and any other request yields a NaN point.
            if (!(l > 0.0))
            {
                if (length == 0.0)
                {
                    return p;
                }
                XtWKSPoint nan = new XtWKSPoint();
                nan.X = double.NaN;
                nan.Y = double.NaN;
                return nan;
            }
            // Example: p = (3, 4) with length 10 gives l = 5 and factor 2, so the result is (6,
            // 8). A negative length reverses the direction.
            return p * (length / l);
        }
        public static XtWKSPoint GetMiddlePoint(XtWKSPoint lhs, XtWKSPoint rhs)
        {
            XtWKSPoint mid = new XtWKSPoint();
            mid.X = (lhs.X + rhs.X) / 2;
            mid.Y = (lhs.Y + rhs.Y) / 2;

            return mid;
        }

        /// <summary>
        /// This is the Z component of (p1 - origin) x (p2 - origin), which is twice the signed
        /// triangle area. With Y up it is positive when p2 lies counterclockwise of p1 about
        /// origin. For example, origin (0,0), p1 (1,0) and p2 (0,1) give 1.
        /// </summary>
        public static double CrossProduct(XtWKSPoint origin, XtWKSPoint p1, XtWKSPoint p2)
        {
            double dx1 = p1.X - origin.X;
            double dy1 = p1.Y - origin.Y;
            double dx2 = p2.X - origin.X;
            double dy2 = p2.Y - origin.Y;

            return dx1 * dy2 - dy1 * dx2;
        }

        /// <summary>
        /// Computes the same product and sets isSmall for near-collinearity. The default tolerance
        /// is 1e-12 times the sum of the two term magnitudes, so it scales with the coordinates.
        /// Passing areaFudge replaces it with an absolute area bound.
        /// </summary>
        public static double CrossProduct(XtWKSPoint origin, XtWKSPoint p1, XtWKSPoint p2, ref bool isSmall, double? areaFudge = null)
        {
            double dx1 = p1.X - origin.X;
            double dy1 = p1.Y - origin.Y;
            double dx2 = p2.X - origin.X;
            double dy2 = p2.Y - origin.Y;

            double dlinelength = dx1 * dy2 - dy1 * dx2;

            double eps = areaFudge == null ? (Math.Abs(dx1 * dy2) + Math.Abs(dy1 * dx2)) * 1.0E-12 : (double)areaFudge;
            isSmall = Math.Abs(dlinelength) <= eps;

            return dlinelength;
        }

        public static double CrossProduct(XtWKSPoint p1, XtWKSPoint p2)
        {
            return p1.X * p2.Y - p1.Y * p2.X;
        }

        public static double CrossProduct(XtWKSPoint p1, XtWKSPoint p2, ref bool isSmall, double? areaFudge = null)
        {
            double x = p1.X * p2.Y;
            double y = p1.Y * p2.X;

            double z = x - y;

            double eps = areaFudge == null ? (Math.Abs(x) + Math.Abs(y)) * 1.0E-12 : (double)areaFudge;
            isSmall = Math.Abs(z) <= eps;

            return z;
        }


        /// <summary>
        /// Dot product of the two offsets from origin. It is zero when the angle at origin is a
        /// right angle.
        /// </summary>
        public static double DotProduct(XtWKSPoint origin, XtWKSPoint p1, XtWKSPoint p2)
        {
            return (p1.X - origin.X) * (p2.X - origin.X) +
                (p1.Y - origin.Y) * (p2.Y - origin.Y);
        }

        /// <summary>
        /// Returns the distance from p to the infinite line through from and to, because extension
        /// 3 disables clamping. pointOnLine receives the foot of the perpendicular. A zero-length
        /// segment gives the distance to from.
        /// </summary>
        public static double Distance(XtWKSPoint p, XtWKSPoint from, XtWKSPoint to, out XtWKSPoint pointOnLine)
        {
            pointOnLine = XtUtils.ProjectedPoint(p, from, to, 3, out _, out _, out _);
            XtWKSPoint v = pointOnLine - p;
            return v.Len;
        }

        /// <summary>
        /// Divides by the length, so p must have a non-zero length; Scale handles the zero case.
        /// </summary>
        public static XtWKSPoint Unit(XtWKSPoint p)
        {
            return p * (1.0 / p.Len);
        }

        /// <summary>
        /// Rotates by 90 degrees. With Y up, turnRight turns clockwise, so (1, 0) becomes (0, -1);
        /// otherwise it becomes (0, 1).
        /// </summary>
        public static XtWKSPoint Perp(XtWKSPoint p, bool turnRight = true)
        {
            double x, y;
            if (turnRight)
            {
                x = p.Y;
                y = - p.X;
            }
            else
            {
                x = -p.Y;
                y = p.X;
            }
            return new XtWKSPoint(x, y);
        }

        public static double ConvertToRadians(double angle)
        {
            return RadiansPerDegree * angle;
        }
        public static double ConvertToDegrees(double angle)
        {
            return angle * DegreesPerRadian;
        }

        /// <summary>
        /// Solves a x^2 + b x + c = 0 into roots, which needs at least two slots. Returns the
        /// number of real roots, or -1 when every value solves it. Coefficient tests are relative
        /// to d, the largest magnitude, so the equation's overall scale does not matter.
        /// </summary>
        public static int QuadraticRealRoots(double a, double b, double c, double epsilon, double[] roots)
        {
            double d = Math.Abs(a);
            if (Math.Abs(b) > d)
            {
                d = Math.Abs(b);
            }
            if (Math.Abs(c) > d)
            {
                d = Math.Abs(c);
            }
            if (d == 0)
            {
                return -1; // all zeros
            }

            if (Math.Abs(a / d) <= epsilon)
            {
                roots[1] = Double.NaN;
                // When a is negligible, the equation is linear: b x + c = 0, with root -c / b in
                // roots[0].
                return MonicRealRoots(b, c, epsilon, ref roots[0]);
            }
            if (Math.Abs(c / d) <= epsilon)
            {
                roots[0] = 0;
                // When c is negligible, x = 0 is a root and the other comes from a x + b = 0, so
                // the count is 1 plus the linear result.
                return 1 + MonicRealRoots(a, b, epsilon, ref roots[1]);
            }

            double dDiscriminant = b * b - 4 * a * c;
            // The discriminant is compared with epsilon directly, not scaled by d. Near zero it is
            // treated as a double root -b / 2a. roots[1] carries the discriminant itself, and a
            // clearly negative value reports no real roots while roots[0] is still filled.
            if (dDiscriminant <= epsilon)
            {
                roots[0] = -.5 * b / a;
                roots[1] = dDiscriminant;
                if (dDiscriminant < -epsilon)
                {
                    return 0; // complex roots
                }
                return 1;
            }

            // Stable form: q = -(b + sign(b) sqrt(D)) / 2 adds terms of equal sign, and the roots
            // are q / a and c / q. Example: a = 1, b = -3, c = 2 gives D = 1 and q = 2, so the
            // roots are 2 and 1.
            double dSqrtDiscriminant = Math.Sqrt(dDiscriminant) * (b < 0 ? -1 : 1);
            double dCommon = -.5 * (b + dSqrtDiscriminant);
            roots[0] = dCommon / a;
            roots[1] = c / dCommon;

            return 2;
        }

        /// <summary>
        /// Solves the linear equation a x + b = 0. Returns 1 with root -b / a, 0 with a NaN root
        /// when only a is negligible, and -1 when both a and b are.
        /// </summary>
        public static int MonicRealRoots(double a, double b, double epsilon, ref double root)
        {
            if (Math.Abs(a) <= epsilon)
            {
                root = double.NaN;
                if (Math.Abs(b) <= epsilon)
                {
                    return -1; // any value is a root
                }
                return 0; // no roots
            }
            root = -b / a;
            return 1;
        }

        /// <summary>
        /// Returns bit flags: 256 for a zero-length segment, plus 9 when p coincides with it.
        /// Otherwise it sets 1 when p is within 1e-12 of the line, or else 4 for the right side or
        /// 2 for the left. Queries other than PointOut and PointAndLineRel return 0 for a proper
        /// segment. Distance is measured to the infinite line, so points past the ends still count
        /// as on it.
        /// </summary>
        public static int FindRelation(XtWKSPoint p, XtWKSPoint from, XtWKSPoint to, XtRelationQuery relQuery)
        {
            int relate = 0;
            bool isPointQuery = relQuery == XtRelationQuery.PointOut || relQuery == XtRelationQuery.PointAndLineRel;

            if (from == to)
            {
                relate |= 256; // degenerate segment
                if (p == from)
                {
                    relate |= 9;
                }
                return relate;
            }

            double tLine;
            bool rightSide;
            double distance;
            ProjectedPoint(p, from, to, 3, out tLine, out rightSide, out distance);
            if (!isPointQuery)
            {
                return relate;
            }

            const double epsilon = 1e-12;
            if (distance <= epsilon)
            {
                relate |= 1; // on the line
            }
            else
            {
                relate |= rightSide ? 4 : 2;
            }

            return relate;
        }

        /// <summary>
        /// Projects p onto the line p1-p2. pt is the foot's parameter (0 at p1, 1 at p2), and
        /// distance is the perpendicular distance to the infinite line. Both stay unclamped even
        /// when the returned point is clamped to an endpoint because its extension bit is clear.
        /// </summary>
        public static XtWKSPoint ProjectedPoint(XtWKSPoint p, XtWKSPoint p1, XtWKSPoint p2, int extension, out double pt, out bool rightSide, out double distance)
        {
            rightSide = false;
            pt = 0.0;

            XtWKSPoint projection;
            XtWKSPoint lineVector;
            XtWKSPoint newVector;

            lineVector = p2 - p1;
            newVector = p - p1;

            double dLen = lineVector.Len;
            double dLenSqr = dLen * dLen;
            // A zero-length segment, or p on p1, returns p1 with pt 0, rightSide false and the
            // distance to p1.
            if (dLenSqr == 0.0 || p == p1)
            {
                distance = newVector.Len;
                return p1;
            }

            // Example: p1 (0,0), p2 (10,0) and p (15,3) give pt = 150 / 100 = 1.5 and distance 3.
            // Extension 0 returns (10,0), while extension 3 returns (15,0).
            pt = XtWKSPoint.DotProduct(lineVector, newVector) / dLenSqr;

            projection = lineVector * pt;
            distance = (newVector - projection).Len;

            if (pt <= 0.0 && (extension & 1) == 0)
            {
                projection = p1;
            }
            else if (1.0 <= pt && (extension & 2) == 0)
            {
                projection = p2;
            }
            else
            {
                projection = p1 + projection;
            }

            // (p - p1) x (p2 - p1) is non-negative for points on the right of the direction with Y
            // up, e.g. (0,-1) against (0,0)-(1,0).
            rightSide = CrossProduct(newVector, lineVector) >= 0.0;

            return projection;
        }

        public static XtLineIntersection Intersection(XtWKSPoint from1, XtWKSPoint to1, int extLine1, XtWKSPoint from2, XtWKSPoint to2, int extLine2, ref XtWKSPoint pxPoint)
        {
            // Intersects two segments, each optionally extended by its flags, and writes a single
            // crossing to pxPoint. pxPoint is only written on paths that set NumPoints to 1.
            XtLineIntersection eResult = new XtLineIntersection();
            XtWKSPoint proj;

            XtWKSPoint vuLine1 = to1 - from1;
            XtWKSPoint vuLine2 = to2 - from2;
            double dULen2 = vuLine1.LenSqr;
            double dVLen2 = vuLine2.LenSqr;

            // Tolerances scale with the mean segment length. Lengths 10 and 20 give eps = 1.5e-9
            // and an area bound of 15 * eps = 2.25e-8.
            double eps = (Math.Sqrt(dULen2) + Math.Sqrt(dVLen2)) * 0.5 * 1.0E-10;
            double? areaFudge = eps * (Math.Sqrt(dULen2) + Math.Sqrt(dVLen2)) * 0.5;

            double tLine1 = 0.0;
            double tLine2 = 0.0;
            int touchCount = 0;
            bool line1Pnt1 = false;
            bool line1Pnt2 = false;

            // Each endpoint is tested against the other segment's infinite line, and touchCount
            // counts the hits. Parameters of exactly 0 or 1 mark which endpoint is involved, and
            // the line1Pnt flags stop from1 or to1 being counted twice.
            if (XtUtils.Distance(from2, from1, to1, out proj) < eps)
            {
                touchCount++;
                tLine2 = 0.0;
                if (proj == from1)
                {
                    line1Pnt1 = true;
                    tLine1 = 0.0;
                }
                else if (proj == to1)
                {
                    line1Pnt2 = true;
                    tLine1 = 1.0;
                }
                else
                {
                    tLine1 = ReturnT(from2, from1, to1, 0);
                }
            }

            if (XtUtils.Distance(to2, from1, to1, out proj) < eps)
            {
                touchCount++;
                tLine2 = 1.0;
                if (proj == from1)
                {
                    line1Pnt1 = true;
                    tLine1 = 0.0;
                }
                else if (proj == to1)
                {
                    line1Pnt2 = true;
                    tLine1 = 1.0;
                }
                else
                {
                    tLine1 = ReturnT(to2, from1, to1, 0);
                }
            }

            if (!line1Pnt1 && XtUtils.Distance(from1, from2, to2, out proj) < eps)
            {
                touchCount++;
                line1Pnt1 = true;
                tLine1 = 0.0;
                if (proj == from2)
                {
                    tLine2 = 0.0;
                }
                else if (proj == to2)
                {
                    tLine2 = 1.0;
                }
                else
                {
                    tLine2 = ReturnT(from1, from2, to2, 0);
                }
            }

            if (!line1Pnt2 && XtUtils.Distance(to1, from2, to2, out proj) < eps)
            {
                touchCount++;
                line1Pnt2 = true;
                tLine1 = 1.0;
                if (proj == from2)
                {
                    tLine2 = 0.0;
                }
                else if (proj == to2)
                {
                    tLine2 = 1.0;
                }
                else
                {
                    tLine2 = ReturnT(to1, from2, to2, 0);
                }
            }

            bool line2Pnt1OnLine1 = false;
            bool line2Pnt2OnLine1 = false;
            double area1 = CrossProduct(from1, from2, to1, ref line2Pnt1OnLine1, areaFudge);
            double area2 = CrossProduct(from1, to1, to2, ref line2Pnt2OnLine1, areaFudge);

            if (touchCount >= 2 && line2Pnt1OnLine1 && line2Pnt2OnLine1)
            {
                eResult.Overlapping = 1;
                eResult.Collinear = 1;
                return eResult;
            }

            if (touchCount > 0)
            {
                bool isEndPoint = true;
                if (tLine1 == 0)
                {
                    pxPoint = from1;
                }
                else if (tLine1 == 1)
                {
                    pxPoint = to1;
                }
                else if (tLine2 == 0)
                {
                    pxPoint = from2;
                }
                else if (tLine2 == 1)
                {
                    pxPoint = to2;
                }
                else
                {
                    isEndPoint = false;
                }

                if (isEndPoint)
                {
                    // If only one segment meets at an endpoint, that endpoint is projected onto
                    // the other line under that line's flags, which may clamp it. If both segments
                    // do, the two endpoints are averaged.
                    if ((tLine1 == 0 || tLine1 == 1) && tLine2 != 0 && tLine2 != 1)
                    {
                        pxPoint = XtUtils.ProjectedPoint(pxPoint, from2, to2, extLine2, out _, out _, out _);
                    }
                    else if ((tLine2 == 0 || tLine2 == 1) && tLine1 != 0 && tLine1 != 1)
                    {
                        pxPoint = XtUtils.ProjectedPoint(pxPoint, from1, to1, extLine1, out _, out _, out _);
                    }
                    else
                    {
                        pxPoint = (((tLine1 == 0) ? from1 : to1) + ((tLine2 == 0) ? from2 : to2)) * 0.5;
                    }

                    eResult.NumPoints = 1;
                }
            }

            if (eResult.Collinear > 0 || (line2Pnt1OnLine1 && line2Pnt2OnLine1))
            {
                eResult.Collinear = 1;
                if (touchCount > 0)
                {
                    eResult.Touching = 1;
                    eResult.NumPoints = 1;
                }
                return eResult;
            }

            // A single touch is final. With two or more touches that are not collinear, the
            // general solution below runs and may replace pxPoint.
            if (touchCount == 1)
            {
                return eResult;
            }

            bool isParallel = false;
            // Parallel directions have no unique crossing, so any touch result stands.
            CrossProduct(vuLine1, vuLine2, ref isParallel, areaFudge);
            if (isParallel)
            {
                return eResult;
            }

            // Parameters come from ratios of cross products. Example: (0,0)-(2,0) against
            // (1,-1)-(1,1) gives area1 = area2 = 2 and cross = 2, so t1 = t2 = 0.5 and the
            // crossing is (1,0).
            double cross = CrossProduct(from2, to2, from1);
            double denom = area2 + area1;
            double t1 = cross / denom;
            double t2 = area1 / denom;

            XtWKSPoint pOnLine1 = from1 + vuLine1 * t1;
            XtWKSPoint pOnLine2 = from2 + vuLine2 * t2;

            // A parameter outside [0, 1] is accepted only on a side its extension bit allows.
            bool onLine1 = (0.0 <= t1 && t1 <= 1.0) || (t1 < 0.0 && (extLine1 & 1) != 0) || (t1 > 1.0 && (extLine1 & 2) != 0);
            bool onLine2 = (0.0 <= t2 && t2 <= 1.0) || (t2 < 0.0 && (extLine2 & 1) != 0) || (t2 > 1.0 && (extLine2 & 2) != 0);
            if (!onLine1 || !onLine2)
            {
                return eResult;
            }

            // The two evaluated points are averaged to spread rounding between the lines.
            pxPoint = (pOnLine1 + pOnLine2) * 0.5;
            eResult.NumPoints = 1;

            return eResult;
        }

        /// <summary>
        /// Assumes p lies on the line and divides along the axis where the segment spans more,
        /// avoiding a tiny divisor. A zero-length segment gives 0, and p within 1e-12 of an
        /// endpoint snaps to 0 or 1, with ties going to 0. Values outside [0, 1] are clamped unless
        /// the extension bits allow them. Example: (0,0) to (10,2) with p (5,1) gives 5 / 10 = 0.5.
        /// </summary>
        public static double ReturnT(XtWKSPoint p, XtWKSPoint from, XtWKSPoint to, int extension = 0)
        {
            const double epsilon = 1e-12;

            XtWKSPoint vuLine = to - from;
            double vuLen = vuLine.Len;
            if (vuLen <= epsilon)
            {
                return 0.0;
            }

            XtWKSPoint newVector = p - from;
            double distFrom = newVector.Len;
            newVector = p - to;
            double distTo = newVector.Len;

            double minDist = Math.Min(distFrom, distTo);
            if (minDist <= epsilon)
            {
                return minDist == distFrom ? 0.0 : 1.0;
            }

            double t = Math.Abs(vuLine.X) > Math.Abs(vuLine.Y) ? (p.X - from.X) / vuLine.X : (p.Y - from.Y) / vuLine.Y;

            if (t < 0 && (extension & 1) == 0)
            {
                t = 0;
            }

            if (t > 1 && (extension & 2) == 0)
            {
                t = 1.0;
            }

            return t;
        }


        //double * tLine = NULL is not allowed: 2 doubles must be allocated!!
        public static XtLineIntersection Intersection(XtWKSPoint cp, double radius, XtWKSPoint from, XtWKSPoint to, int extLine, XtWKSPoint[] xPoints, double[] tLine)
        {
            // Intersects the circle centred at cp with the segment. Up to two points go to xPoints
            // and their parameters to tLine, so both arrays need two slots. eps scales with radius
            // plus segment length.
            XtWKSPoint p;
            XtWKSPoint lineVector;
            XtLineIntersection eResult;
            double lineVectorLen;
            double distance, tLine0;
            bool rightSide;
            double eps;

            XtWKSPoint vv;

            eResult = new XtLineIntersection();
            lineVector = to - from;
            lineVectorLen = lineVector.Len;
            eps = 1e-12 * (radius + lineVectorLen);

            // A zero-length segment yields a point only when from lies on the circle.
            if (lineVectorLen <= eps)
            {
                vv = from - cp;
                if (Math.Abs(vv.Len - radius) <= eps)
                {
                    eResult.NumPoints = 1;
                    xPoints[0] = from;
                    tLine[0] = 0;
                }
                return eResult;
            }

            p = XtUtils.ProjectedPoint(cp, from, to, 3, out tLine0, out rightSide, out distance);
            // The foot of the perpendicular from the centre lies at this distance from the line.
            // Beyond radius + eps the line misses the circle.
            if (radius + eps < distance)
            {
                return eResult;
            }

            // offset is half the chord, sqrt(r^2 - d^2), computed as (r + d)(r - d) to keep
            // precision when d is near r. Example: cp (5,3), r = 5 and segment (0,0)-(10,0) give
            // foot (5,0), d = 3 and offset 4.
            double offset = eps * 3;
            if (radius > distance)
            {
                offset = Math.Sqrt((radius + distance) * (radius - distance));
            }

            // Tangent case: one touching point at the foot, snapped to an endpoint when close, and
            // kept only inside the segment or on an allowed extension.
            if (radius <= distance && radius + eps >= distance || (offset * 2 <= eps))
            {
                vv = p - from;
                if (vv.Len <= eps)
                {
                    tLine0 = 0.0;
                    p = from;
                }
                else
                {
                    vv = p - to;
                    if (vv.Len <= eps)
                    {
                        tLine0 = 1.0;
                        p = to;
                    }
                }

                if (tLine0 < 0.0 && (extLine & 1) != 0 || ((tLine0 > 1.0 && (extLine & 2) != 0) || (tLine0 >= 0.0 && tLine0 <= 1.0)))
                {
                    tLine[0] = tLine0;
                    xPoints[0] = p;
                    eResult.NumPoints = 1;
                    eResult.Touching = 1;
                }
                return eResult;
            }

            // xPoints[0] lies toward from and xPoints[1] toward to. The example gives (1,0) and
            // (9,0), with parameters 0.1 and 0.9.
            xPoints[0] = p + XtUtils.Scale(from - to, offset);
            xPoints[1] = p + XtUtils.Scale(to - from, offset);
            eResult.NumPoints = 2;

            vv = xPoints[0] - xPoints[1];
            if (vv.Len <= eps)
            {
                xPoints[0] = p;
                XtWKSPoint pointOnLine = XtUtils.ProjectedPoint(xPoints[0], from, to, 0, out _, out _, out _);
                vv = xPoints[0] - pointOnLine;
                tLine[0] = vv.LenSqr;
                eResult.NumPoints = 1;
                eResult.Touching = 1;
            }
            else
            {
                // Points within eps of an endpoint snap to it with an exact 0 or 1; other points
                // take their parameter from ProjectedPoint.
                vv = xPoints[0] - from;
                if (vv.Len <= eps)
                {
                    xPoints[0] = from;
                    tLine[0] = 0.0;
                }
                else
                {
                    vv = xPoints[0] - to;
                    if (vv.Len <= eps)
                    {
                        xPoints[0] = to;
                        tLine[0] = 1.0;
                    }
                    else
                    {
                        XtUtils.ProjectedPoint(xPoints[0], from, to, 3, out tLine[0], out rightSide, out distance);
                    }
                }
                vv = xPoints[1] - from;
                if (vv.Len <= eps)
                {
                    xPoints[1] = from;
                    tLine[1] = 0.0;
                }
                else
                {
                    vv = xPoints[1] - to;
                    if (vv.Len <= eps)
                    {
                        xPoints[1] = to;
                        tLine[1] = 1.0;
                    }
                    else
                    {
                        XtUtils.ProjectedPoint(xPoints[1], from, to, 3, out tLine[1], out rightSide, out distance);
                    }
                }
            }

            if (eResult.NumPoints == 1)
            {
                vv = xPoints[0] - from;
                if (vv.Len <= eps)
                {
                    xPoints[0] = from;
                    tLine[0] = 0.0;
                }
                else
                {
                    vv = xPoints[0] - to;
                    if (vv.Len <= eps)
                    {
                        xPoints[0] = to;
                        tLine[0] = 1.0;
                    }
                }
            }
            // Drops points whose parameter lies outside the segment on a side that is not
            // extended, shifting kept points forward in order. With segment (0,0)-(6,0), the
            // example's second point has parameter 1.5, so extLine 0 leaves one point.
            int i = 0;
            int j = 0;
            while (i < eResult.NumPoints)
            {
                if (((extLine & 1) != 0 || !(tLine[i] < 0.0)) && ((extLine & 2) != 0 || !(tLine[i] > 1.0)))
                {
                    if (j < i)
                    {
                        tLine[j] = tLine[i];
                        xPoints[j] = xPoints[i];
                    }
                    j++;
                }
                i++;
            }
            eResult.NumPoints = (uint)j;
            return eResult;
        }

        /// <summary>
        /// Conversion factors 180 / pi and pi / 180, read by ConvertToDegrees and ConvertToRadians.
        /// </summary>
        private static double DegreesPerRadian = 57.29577951308232;
        private static double RadiansPerDegree = 0.017453292519943295;
    }
}
