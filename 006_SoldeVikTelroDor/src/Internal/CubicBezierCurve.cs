/*
 * Measures the shortest distance, and the closest pair of points, between a cubic Bezier segment
 * and a line, elliptic arc or another cubic Bezier, keeping the ArcGIS segment alongside a
 * four-entry array of its control points. GetDistanceTo and GetTangents dispatch on the other
 * segment's type. The Bezier-to-Bezier path seeds a best distance from four endpoint-to-curve
 * checks, then repeatedly halves both curves. It prunes pairs whose envelopes or chord-side slabs
 * already lie at least that far apart and hands pieces that pass a straightness test to a line
 * routine. The segment and controlPoints must describe the same curve, so Subdivide replaces both
 * together.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>Distance computations for a cubic Bezier segment.</summary>
    internal sealed class CubicBezierCurve
    {
        /// <summary>
        /// The ArcGIS segment this curve wraps; Subdivide assigns a newly built segment rather than
        /// changing this one.
        /// </summary>
        private CubicBezierSegment segment;

        /// <summary>
        /// Always four entries, in curve order: start point, two inner control points, end point.
        /// Index 3 is the end, matching GetDegree.
        /// </summary>
        private Vector2D[] controlPoints;

        /// <summary>
        /// The cast throws InvalidCastException unless source is a CubicBezierSegment. Each point
        /// read from the segment passes through SingletonHolder0614.wnq, filling indices 0 to 3 in
        /// start, first control, second control, end order.
        /// </summary>
        public CubicBezierCurve(Segment source)
        {
            controlPoints = new Vector2D[4];
            segment = (CubicBezierSegment)source;
            controlPoints[0] = SingletonHolder0614.FromCoordinate(SingletonHolder1014.GetStartCoordinate(segment));
            controlPoints[1] = SingletonHolder0614.FromCoordinate(ControlPoint1Getter.quw(segment));
            controlPoints[2] = SingletonHolder0614.FromCoordinate(ControlPoint2Getter.qvc(segment));
            controlPoints[3] = SingletonHolder0614.FromCoordinate(SingletonHolder1024.GetEndCoordinate(segment));
        }

        /// <summary>
        /// Dispatches on the other segment's type and returns only the distance. Elliptic arcs take
        /// one of two helpers depending on SingletonHolder0834.wpi for the arc. The Bezier case
        /// computes closest points into throwaway locals and discards them. Any other type yields
        /// 0.0.
        /// </summary>
        public double GetDistanceTo(Segment other)
        {
            switch (SingletonHolder0804.Invoke(other))
            {
                case SegmentType.Line:
                    return SingletonHolder0824.Invoke(SingletonHolder0814.Invoke(other), segment);

                case SegmentType.EllipticArc:
                    if (SingletonHolder0834.Invoke(other as EllipticArcSegment))
                    {
                        return SingletonHolder0854.Invoke(SingletonHolder0844.Invoke(other), segment);
                    }
                    return SingletonHolder0874.Invoke(SingletonHolder0864.Invoke(other), segment);

                case SegmentType.Bezier:
                    {
                        CubicBezierCurve cubic = SingletonHolder0884.wps(other);
                        Vector2D thisPoint = default;
                        Vector2D otherPoint = default;
                        return GetDistanceToCurve(cubic, ref thisPoint, ref otherPoint);
                    }

                default:
                    return 0.0;
            }
        }

        /// <summary>
        /// Same dispatch as GetDistanceTo, but it fills thisPoint and otherPoint and drops the
        /// distance. For an unhandled type nothing is written, so the refs keep whatever the caller
        /// passed in.
        /// </summary>
        public void GetTangents(Segment other, ref Vector2D thisPoint, ref Vector2D otherPoint)
        {
            switch (SingletonHolder0804.Invoke(other))
            {
                case SegmentType.Line:
                    SingletonHolder0904.Invoke(SingletonHolder0814.Invoke(other), segment, ref thisPoint, ref otherPoint);
                    break;

                case SegmentType.EllipticArc:
                    if (SingletonHolder0834.Invoke(other as EllipticArcSegment))
                    {
                        SingletonHolder0914.Invoke(SingletonHolder0844.Invoke(other), segment, ref thisPoint, ref otherPoint);
                    }
                    else
                    {
                        SingletonHolder0924.Invoke(SingletonHolder0864.Invoke(other), segment, ref thisPoint, ref otherPoint);
                    }
                    break;

                case SegmentType.Bezier:
                    CubicBezierCurve cubic = SingletonHolder0884.wps(other);
                    GetDistanceToCurve(cubic, ref thisPoint, ref otherPoint);
                    break;
            }
        }

        /// <summary>
        /// Constant 3; indexing with this value reaches the last of the four control points.
        /// </summary>
        public int GetDegree()
        {
            return 3;
        }

        /// <summary>
        /// Returns the controlPoints field itself, not a copy, so writes through the array change
        /// this curve's points without updating segment.
        /// </summary>
        public Vector2D[] GetControlPoints()
        {
            return controlPoints;
        }

        /// <summary>
        /// Fills points with positions at up to two parameters gathered by SingletonHolder1044.wqy
        /// and returns how many were written. points needs room for that many, and a count above
        /// two would read past the two-slot parameter array.
        /// </summary>
        public int SampleCurve(Vector2D direction, Vector2D[] points)
        {
            double[] array = new double[2];
            int v = FindExtremeParameters(direction, array);
            for (int x = 0; x < v; x++)
            {
                points[x] = Evaluate(array[x]);
            }
            return v;
        }

        /// <summary>
        /// PolylineMeasurer.roz also returns the offset along the segment and the side flag, but
        /// both are dropped. Only result, requested with AsLength, is returned, alongside nearest.
        /// </summary>
        public double FindNearestPoint(MapPoint point, out MapPoint nearest)
        {
            double distanceAlong = 0.0;
            double result = 0.0;
            LeftOrRightSide side = default;
            nearest = PolylineMeasurer.QueryPointAndDistance(SpatialReferenceProvider.GetConfiguredContext(), SegmentProjector.CreatePolyline(segment, null), SegmentExtensionType.NoExtension, point, AsRatioOrLength.AsLength, ref distanceAlong, ref result, ref side);
            return result;
        }

        /// <summary>
        /// Collects parameters strictly inside (0,1) where the quadratic built below from the
        /// control-leg values has roots. It returns 0, 1 or 2 of them, sorted ascending in
        /// parameters; unused slots stay NaN.
        /// </summary>
        private int FindExtremeParameters(Vector2D direction, double[] parameters)
        {
            double length = GetControlPolygonLength();
            // num2 works out to 1e-10 for any finite nonzero length: with length 50, num is 5e-11
            // and 100 * 5e-11 / 50 = 1e-10, so neither clamp below fires. A zero length gives NaN,
            // every later <= comparison with NaN is false, and no snapping or merging happens.
            double num = length * 1e-12;
            double num2 = 100.0 * num / length;

            if (num2 > 10.0)
                num2 = 0.1;
            else if (num2 > 0.01)
                num2 = 0.01;

            // Preset so that slots the loop never fills read as NaN.
            parameters[0] = parameters[1] = double.NaN;

            double[] array = new double[3];
            Vector2D unit = SingletonHolder1084.wrg(SingletonHolder1074.Perpendicular(direction, true));

            // array[i] is SingletonHolder1104.wrk of leg i (from control point i to i+1) with the
            // unit direction, giving one value per leg of the control polygon.
            for (int i = 0; i < 3; i++)
            {
                array[i] = SingletonHolder1104.wrk(SingletonHolder1094.Subtract(controlPoints[i + 1], controlPoints[i]), unit);
            }

            // Expanding (1-t)²a0 + 2t(1-t)a1 + t²a2 gives (a0 - 2a1 + a2)t² + 2(a1 - a0)t + a0. So
            // num3, num4 and num5 are the t², t and constant coefficients; num6 is 1e-8 of this
            // curve's wrc value.
            double num3 = array[0] - 2.0 * array[1] + array[2];
            double num4 = 2.0 * (array[1] - array[0]);
            double num5 = array[0];
            double num6 = GetControlPolygonLength() * 1e-08;
            double[] array2 = new double[2];
            // num7 is how many values SingletonHolder1114.wrm placed in array2; only those are
            // read.
            int num7 = SingletonHolder1114.wrm(num3, num4, num5, num6, array2);
            int num8 = 0;

            for (int j = 0; j < num7; j++)
            {
                // Roots within num2 of an end are snapped to exactly 0 or 1 and then rejected by
                // the strict interior test, so parameters at the end points are never reported.
                if (AbsoluteValueHelper.Abs(array2[j]) <= num2)
                {
                    array2[j] = 0.0;
                }
                else if (AbsoluteValueHelper.Abs(array2[j] - 1.0) <= num2)
                {
                    array2[j] = 1.0;
                }
                if (array2[j] > 0.0 && array2[j] < 1.0)
                {
                    parameters[num8] = array2[j];
                    num8++;
                }
            }

            // Two roots closer than num2 count as one: 0.4 and 0.4 + 5e-11 become their mean with
            // a count of 1.
            if (num8 == 2 && AbsoluteValueHelper.Abs(parameters[0] - parameters[1]) <= num2)
            {
                parameters[0] = (parameters[0] + parameters[1]) * 0.5;
                num8 = 1;
            }
            // The swap keeps the two parameters ascending.
            if (num8 == 2 && parameters[0] > parameters[1])
            {
                double num9 = parameters[0];
                parameters[0] = parameters[1];
                parameters[1] = num9;
            }

            return num8;
        }

        /// <summary>
        /// Returns the point at parameter t, with short cuts. A curve whose wrc value is below
        /// 1e-12, and any t within 1e-12 of 0, give the start point; t within 1e-12 of 1 gives the
        /// end. A curve passing SingletonHolder1124.wro is built from the start point plus the
        /// chord scaled by t.
        /// </summary>
        private Vector2D Evaluate(double t)
        {
            double num = 1e-12;
            int num2 = 3;

            if (GetControlPolygonLength() < num)
            {
                return controlPoints[0];
            }
            if (AbsoluteValueHelper.Abs(t) < num)
            {
                return controlPoints[0];
            }
            if (AbsoluteValueHelper.Abs(t - 1.0) <= num)
            {
                return controlPoints[num2];
            }

            if (AreControlPointsOnChord())
            {
                return SingletonHolder1144.Add(controlPoints[0], SingletonHolder1134.Multiply(SingletonHolder1094.Subtract(controlPoints[num2], controlPoints[0]), t));
            }

            // num3 carries the binomial weight times t to the power i: 1, then 3t, 3t², and
            // finally t³ for the end point. Each pass folds in the next control point and scales
            // the running sum by (1 - t). At t = 0.5 the four weights come out as 0.125, 0.375,
            // 0.375 and 0.125.
            double num3 = 1.0;
            double num5 = 1.0 - t;
            Vector2D result = default;
            result.X = 0.0;
            result.Y = 0.0;
            for (int i = 0; i < num2; i++)
            {
                result = SingletonHolder1134.Multiply(SingletonHolder1144.Add(result, SingletonHolder1134.Multiply(controlPoints[i], num3)), num5);
                num3 *= t * (num2 - i) / (i + 1);
            }
            return SingletonHolder1144.Add(result, SingletonHolder1134.Multiply(controlPoints[num2], num3));
        }

        /// <summary>
        /// Sums, over the three legs between consecutive control points, the value
        /// SingletonHolder1154.wru gives for each leg's difference vector.
        /// </summary>
        private double GetControlPolygonLength()
        {
            double result = 0.0;

            for (int i = 1; i <= 3; i++)
            {
                Vector2D side = SingletonHolder1094.Subtract(controlPoints[i], controlPoints[i - 1]);
                result += SingletonHolder1154.Length(ref side);
            }

            return result;
        }

        /// <summary>
        /// Tests only the two inner control points against the start-to-end chord. It returns false
        /// as soon as one lacks bit 1 in the SingletonHolder1164.wrw result; the end points define
        /// the chord and are not tested.
        /// </summary>
        private bool AreControlPointsOnChord()
        {
            for (int i = 1; i < 3; i++)
            {
                if ((SingletonHolder1164.Classify(controlPoints[i], controlPoints[0], controlPoints[3], (Layout)1) & 1) == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Seeds the best distance from four endpoint checks (each end of other against this curve,
        /// then each end of this curve against other) and records which pair produced it.
        /// SingletonHolder1234.wsk then receives the seed to lower. Comparisons are strict, so on
        /// ties the earlier candidate keeps its points.
        /// </summary>
        private double GetDistanceToCurve(CubicBezierCurve other, ref Vector2D thisPoint, ref Vector2D otherPoint)
        {
            Vector2D[] points = SingletonHolder1174.GetControlPoints(other);
            MapPoint point = SingletonHolder1184.ToMapPoint(points[0]);
            MapPoint nearest = null;
            double distance = SingletonHolder1224.wsi(this, point, ref nearest);
            // thisPoint is converted from the nearest MapPoint; otherPoint is the endpoint itself.
            thisPoint = SingletonHolder0644.FromMapPoint(nearest);
            otherPoint = points[0];

            // degree comes from this curve but also indexes other's array; both hold four entries,
            // so index 3 is the end point in each.
            int degree = GetDegree();
            point = MapPointFactory.ogb(points[degree].X, points[degree].Y, null);
            double candidate = SingletonHolder1224.wsi(this, point, ref nearest);
            if (distance > candidate)
            {
                distance = candidate;
                thisPoint = SingletonHolder0644.FromMapPoint(nearest);
                otherPoint = points[degree];
            }

            // From here the roles flip: points holds this curve's control points, and the nearest
            // point lands on other.
            points = GetControlPoints();

            point = MapPointFactory.ogb(points[0].X, points[0].Y, null);
            candidate = SingletonHolder1224.wsi(other, point, ref nearest);
            if (distance > candidate)
            {
                distance = candidate;
                otherPoint = SingletonHolder0644.FromMapPoint(nearest);
                thisPoint = points[0];
            }

            point = MapPointFactory.ogb(points[degree].X, points[degree].Y, null);
            candidate = SingletonHolder1224.wsi(other, point, ref nearest);
            if (distance > candidate)
            {
                distance = candidate;
                otherPoint = SingletonHolder0644.FromMapPoint(nearest);
                thisPoint = points[degree];
            }

            RefineDistance(this, other, ref distance, ref thisPoint, ref otherPoint);
            return distance;
        }

        private static CubicBezierSegment CloneSegment(CubicBezierSegment source)
        {
            return SingletonHolder1244.wsm(source, null);
        }

        /// <summary>
        /// Lowers distance, and moves firstPoint and secondPoint, when part of first lies closer to
        /// second than the current best; it never raises distance. A pair is dropped early when the
        /// envelope gap already reaches distance or SingletonHolder1264.wsq reports it. A piece
        /// passing SingletonHolder1284.wsu is compared as its chord from point 0 to point degree.
        /// Otherwise both curves are cut in two and all four half pairs go to
        /// SingletonHolder1234.wsk.
        /// </summary>
        private static void RefineDistance(CubicBezierCurve first, CubicBezierCurve second, ref double distance, ref Vector2D firstPoint, ref Vector2D secondPoint)
        {
            Envelope firstExtent = GeometryExtentProvider.qtm(SegmentProjector.CreatePolyline(first.segment, null));
            Envelope secondExtent = GeometryExtentProvider.qtm(SegmentProjector.CreatePolyline(second.segment, null));
            // A NaN from SingletonHolder1254.wso fails the >= test, so such a pair is not pruned
            // here.
            if (GetEnvelopeDistance(firstExtent, secondExtent) >= distance)
            {
                return;
            }

            if (IsFartherThan(first, second, distance))
            {
                return;
            }

            int degree = SingletonHolder1274.wss(first);
            Vector2D[] points = SingletonHolder1174.GetControlPoints(first);

            if (first.IsStraight())
            {
                // Line case
                double lineDistance = SingletonHolder1294.wsw(second, points[0], points[degree], ref firstPoint, ref secondPoint);
                // The line result is adopted only if it beats the current best.
                if (distance > lineDistance)
                {
                    distance = lineDistance;
                }
                return;
            }

            // degree was taken from first but also indexes second's points; both arrays have four
            // entries.
            points = SingletonHolder1174.GetControlPoints(second);

            if (second.IsStraight())
            {
                // Line case
                double lineDistance = SingletonHolder1294.wsw(first, points[0], points[degree], ref firstPoint, ref secondPoint);
                // The line result is adopted only if it beats the current best.
                if (distance > lineDistance)
                {
                    distance = lineDistance;
                }
                return;
            }

            // Each half starts as its own curve built from the parent's segment.
            // SingletonHolder1314.wta then receives the left and right pieces of the same parent
            // together.
            CubicBezierCurve firstRight = SingletonHolder0884.wps(CloneSegment(first.segment));
            CubicBezierCurve firstLeft = SingletonHolder0884.wps(CloneSegment(first.segment));
            CubicBezierCurve secondRight = SingletonHolder0884.wps(CloneSegment(second.segment));
            CubicBezierCurve secondLeft = SingletonHolder0884.wps(CloneSegment(second.segment));
            Subdivide(firstLeft, firstRight);
            Subdivide(secondLeft, secondRight);
            // All four half pairings are tried, since the closest points may lie in any
            // combination of halves. Each call sees the distance lowered by the calls before it,
            // so later calls can prune more.
            RefineDistance(firstLeft, secondLeft, ref distance, ref firstPoint, ref secondPoint);
            RefineDistance(firstLeft, secondRight, ref distance, ref firstPoint, ref secondPoint);
            RefineDistance(firstRight, secondLeft, ref distance, ref firstPoint, ref secondPoint);
            RefineDistance(firstRight, secondRight, ref distance, ref firstPoint, ref secondPoint);
        }

        /// <summary>
        /// Splits at parameter 0.5 in de Casteljau's pattern: each pass combines neighbouring
        /// points with weight 0.5 and writes the last new point into array2 from the back. Tracing
        /// P0..P3: after pass one, array is P0, m01, m12, m23; after pass two, P0, m01, q0, q1;
        /// after pass three, P0, m01, q0, r. array2 is then r, q1, m23, P3, so both halves share r.
        /// </summary>
        private static void Subdivide(CubicBezierCurve left, CubicBezierCurve right)
        {
            int num = SingletonHolder1274.wss(left);
            // array is rewritten in place, so the array SingletonHolder1174.wry returns for left
            // ends up holding left's half.
            Vector2D[] array = SingletonHolder1174.GetControlPoints(left);
            Vector2D[] array2 = new Vector2D[4];

            array2[num] = array[num];

            for (int i = 1; i <= num; i++)
            {
                Vector2D current = array[i - 1];
                for (int j = i; j <= num; j++)
                {
                    Vector2D previous = current;
                    current = SingletonHolder1134.Multiply(SingletonHolder1144.Add(array[j - 1], array[j]), 0.5);
                    array[j - 1] = previous;
                }
                array[num] = current;
                array2[num - i] = current;
            }

            // Both segments are rebuilt from the new points, so segment and controlPoints stay in
            // step for later envelope and nearest-point queries.
            left.segment = SingletonHolder1324.wtc(SingletonHolder0674.Invoke(array[0]), SingletonHolder0674.Invoke(array[1]), SingletonHolder0674.Invoke(array[2]), SingletonHolder0674.Invoke(array[3]), null);
            left.controlPoints = array;
            right.segment = SingletonHolder1324.wtc(SingletonHolder0674.Invoke(array2[0]), SingletonHolder0674.Invoke(array2[1]), SingletonHolder0674.Invoke(array2[2]), SingletonHolder0674.Invoke(array2[3]), null);
            right.controlPoints = array2;
        }

        /// <summary>
        /// Per axis the gap is zero when the ranges overlap; otherwise it is the signed difference
        /// between facing bounds, which squaring makes positive. For x ranges 5..6 and 0..2 with
        /// overlapping y, num is 5 - 2 = 3 and result is 0, so 9 goes to SingletonHolder0392.rsj.
        /// Only first is checked for emptiness, which returns NaN.
        /// </summary>
        private static double GetEnvelopeDistance(Envelope first, Envelope second)
        {
            if (IsEnvelopeEmpty(first))
            {
                return double.NaN;
            }

            double num = 0.0;
            double result = 0.0;
            if (EnvelopeBoundsConverter.qvo(first) > EnvelopeUpperXReader.rdu(second))
            {
                num = EnvelopeBoundsConverter.qvo(first) - EnvelopeUpperXReader.rdu(second);
            }
            else if (EnvelopeUpperXReader.rdu(first) < EnvelopeBoundsConverter.qvo(second))
            {
                num = EnvelopeUpperXReader.rdu(first) - EnvelopeBoundsConverter.qvo(second);
            }

            if (EnvelopeLowerYReader.qvq(first) > EnvelopeUpperYReader.rdq(second))
            {
                result = EnvelopeLowerYReader.qvq(first) - EnvelopeUpperYReader.rdq(second);
            }
            else if (EnvelopeUpperYReader.rdq(first) < EnvelopeLowerYReader.qvq(second))
            {
                result = EnvelopeUpperYReader.rdq(first) - EnvelopeLowerYReader.qvq(second);
            }

            return SingletonHolder0392.rsj(num * num + result * result);
        }

        /// <summary>
        /// Decides emptiness solely from the bound read by EnvelopeBoundsConverter.qvo, through
        /// SingletonHolder1344.wtg.
        /// </summary>
        private static bool IsEnvelopeEmpty(Envelope envelope)
        {
            return SingletonHolder1344.IsNaN(EnvelopeBoundsConverter.qvo(envelope));
        }

        /// <summary>
        /// Returns true only when it can show that second stays at least distance away from first,
        /// letting the caller skip the pair; false means undecided, not close. A chord value at or
        /// below 1e-12 on either curve gives false at once. The main test uses each chord in turn
        /// as an axis and compares how far one curve reaches to a side with how near the other
        /// stays on that side.
        /// </summary>
        private static bool IsFartherThan(CubicBezierCurve first, CubicBezierCurve second, double distance)
        {
            int num2 = SingletonHolder1274.wss(first);
            Vector2D[] array = SingletonHolder1174.GetControlPoints(first);
            double num = 1e-12;

            Vector2D chord = SingletonHolder1094.Subtract(array[num2], array[0]);
            if (SingletonHolder1154.Length(ref chord) <= num)
            {
                return false;
            }

            Vector2D[] array3 = SingletonHolder1174.GetControlPoints(second);
            chord = SingletonHolder1094.Subtract(array3[num2], array3[0]);
            if (SingletonHolder1154.Length(ref chord) <= num)
            {
                return false;
            }

            // When wti for a curve is at most 1e-12, that curve's start point stands in for it,
            // and one point-to-curve distance decides.
            MapPoint nearest = null;
            if (first.GetControlPolygonLength() <= num)
            {
                // Line case
                MapPoint val = SingletonHolder1184.ToMapPoint(array[0]);
                return SingletonHolder1224.wsi(second, val, ref nearest) >= distance;
            }
            if (second.GetControlPolygonLength() <= num)
            {
                // Line case
                MapPoint val2 = SingletonHolder1184.ToMapPoint(array3[0]);
                return SingletonHolder1224.wsi(first, val2, ref nearest) >= distance;
            }

            Vector2D[] array2 = new Vector2D[4];
            double maxLeft = 0.0;
            double maxRight = 0.0;
            double otherMaxLeft = 0.0;
            double otherMaxRight = 0.0;
            double minLeft = 0.0;
            double minRight = 0.0;

            // This first call keeps only maxLeft and maxRight, first's reach off its own chord;
            // its minima are overwritten by the next call. That call measures second's end points
            // plus its sampled points along the same direction and supplies minLeft and minRight.
            int count = first.SampleCurve(SingletonHolder1094.Subtract(array[num2], array[0]), array2);
            MeasureSideDistances(array[0], array[num2], count, array2, ref maxLeft, ref maxRight, ref minLeft, ref minRight);
            array2[0] = array3[0];
            array2[1] = array3[num2];
            Vector2D[] sampled = new Vector2D[2];
            count = 2 + second.SampleCurve(SingletonHolder1094.Subtract(array[num2], array[0]), sampled);
            System.Array.Copy(sampled, 0, array2, 2, 2);
            MeasureSideDistances(array[0], array[num2], count, array2, ref otherMaxLeft, ref otherMaxRight, ref minLeft, ref minRight);

            // A negative minimum marks a side holding none of the probed points; a point on the
            // chord sets both minima to 0, which blocks both tests. Example: minLeft -1, minRight
            // 5, maxRight 2 and distance 2.5 give 5 - 2 = 3 >= 2.5, so true is returned.
            if (minLeft < 0.0 && minRight - maxRight >= distance)
            {
                return true;
            }
            if (minRight < 0.0 && minLeft - maxLeft >= distance)
            {
                return true;
            }

            // Same test with second's chord as the axis and first as the probed curve.
            count = second.SampleCurve(SingletonHolder1094.Subtract(array3[num2], array3[0]), array2);
            MeasureSideDistances(array3[0], array3[num2], count, array2, ref maxLeft, ref maxRight, ref minLeft, ref minRight);
            array2[0] = array[0];
            array2[1] = array[num2];
            count = 2 + first.SampleCurve(SingletonHolder1094.Subtract(array3[num2], array3[0]), sampled);
            System.Array.Copy(sampled, 0, array2, 2, 2);
            MeasureSideDistances(array3[0], array3[num2], count, array2, ref otherMaxLeft, ref otherMaxRight, ref minLeft, ref minRight);

            if (minLeft < 0.0 && minRight - maxRight >= distance)
            {
                return true;
            }
            if (minRight < 0.0 && minLeft - maxLeft >= distance)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For each of the first count points, finds the offset from its projection onto the
        /// start-end line via SingletonHolder1384.wto, takes wtq of that offset, and files it by
        /// the side bits from SingletonHolder1164.wrw. Bit 2 updates the left maximum and minimum,
        /// bit 4 the right ones, and bit 1 alone zeroes both minima. Results pass through
        /// SingletonHolder0392.rsj before being returned.
        /// </summary>
        private static void MeasureSideDistances(Vector2D start, Vector2D end, int count, Vector2D[] points, ref double maxLeft, ref double maxRight, ref double minLeft, ref double minRight)
        {
            double num = 0.0;
            // Minima start at PositiveInfinity, so the first point on a side sets them. Maxima
            // start at 0, so a side with no points reports rsj(0) as its maximum.
            double num2 = double.PositiveInfinity;
            double num3 = double.PositiveInfinity;
            double num4 = 0.0;
            Vector2D projected = default;

            for (int i = 0; i < count; i++)
            {
                SingletonHolder1384.GetClosestPointOnLine(points[i], start, end, ref projected, 3);
                Vector2D offset = SingletonHolder1094.Subtract(points[i], projected);
                double num5 = SingletonHolder1394.LengthSquared(ref offset);
                int side = SingletonHolder1164.Classify(points[i], start, end, (Layout)1);
                if ((side & 2) != 0)
                {
                    if (num < num5)
                    {
                        num = num5;
                    }
                    if (num2 > num5)
                    {
                        num2 = num5;
                    }
                }
                else if ((side & 4) != 0)
                {
                    if (num4 < num5)
                    {
                        num4 = num5;
                    }
                    if (num3 > num5)
                    {
                        num3 = num5;
                    }
                }
                else if ((side & 1) != 0)
                {
                    num2 = 0.0;
                    num3 = 0.0;
                }
            }

            maxLeft = SingletonHolder0392.rsj(num);
            maxRight = SingletonHolder0392.rsj(num4);
            // A minimum flagged by SingletonHolder1404.wts is reported as -1, which the minLeft <
            // 0 and minRight < 0 checks in IsFartherThan pick up.
            minLeft = (SingletonHolder1404.wts(num2) ? -1.0 : SingletonHolder0392.rsj(num2));
            minRight = (SingletonHolder1404.wts(num3) ? -1.0 : SingletonHolder0392.rsj(num3));
        }

        /// <summary>
        /// A curve whose wrc value is at most 1e-12 counts as straight. Any curve where
        /// SingletonHolder0724.wom holds on its first and last control points counts as not
        /// straight. Otherwise the curve is straight when its left and right reaches off the chord
        /// sum to at most 1e-12.
        /// </summary>
        private bool IsStraight()
        {
            double num = 1e-12;

            if (GetControlPolygonLength() <= num)
            {
                return true;
            }

            int num4 = GetDegree();

            if (SingletonHolder0724.AreEqual(controlPoints[0], controlPoints[num4]))
            {
                return false;
            }

            double maxLeft = 0.0;
            double maxRight = 0.0;
            // Both minima are written into this single throwaway variable; only the maxima matter
            // here.
            double unused = 0.0;

            if (num4 == 3)
            {
                // On the degree 3 path, SingletonHolder1414.wtu fills up to two points into this
                // array and those are measured; the other path measures the control points
                // directly.
                Vector2D[] array = new Vector2D[2];
                int num5 = SampleCurve(SingletonHolder1094.Subtract(controlPoints[num4], controlPoints[0]), array);
                MeasureSideDistances(controlPoints[0], controlPoints[num4], num5, array, ref maxLeft, ref maxRight, ref unused, ref unused);
            }
            else
            {
                MeasureSideDistances(controlPoints[0], controlPoints[num4], num4 - 1, controlPoints, ref maxLeft, ref maxRight, ref unused, ref unused);
            }

            return maxLeft + maxRight <= num;
        }
    }
}
