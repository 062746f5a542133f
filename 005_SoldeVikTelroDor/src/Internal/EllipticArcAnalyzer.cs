using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Calculates and stores arc definition from elliptic arc segment.
    /// </summary>
    internal sealed class EllipticArcAnalyzer
    {
        #region Nested Types

        // Internal arc flags.
        private enum ArcRegion
        {
            InAngle = 0x1,
            OnEndpoint = 0x2
        }

        /// <summary>
        /// Compares points by their position within tolerance.
        /// </summary>
        internal sealed class ArcPointComparer
        {
            // Tolerance for comparing x coordinates.
            public double Tolerance;

            /// <summary>
            /// Compares two points by x and, if x is within tolerance, by y.
            /// </summary>
            /// <param name="a">First point.</param>
            /// <param name="b">Second point.</param>
            /// <returns>Negative, zero or positive value.</returns>
            internal int CompareByPosition(
                Vector2D a,
                Vector2D b)
            {
                // Compare by x when outside tolerance.
                if (System.Math.Abs(a.X - b.X) > this.Tolerance)
                    return SingletonHolder64.Compare(a, b);

                // Compare by y.
                if (a.Y < b.Y)
                    return -1;
                if (a.Y > b.Y)
                    return 1;
                return 0;
            }
        }

        #endregion

        #region Private Fields

        // Source segment.
        private readonly ArcGIS.Core.Geometry.EllipticArcSegment segment;

        // Arc center.
        private Vector2D center;

        // Arc start point.
        private Vector2D startPoint;

        // Arc end point.
        private Vector2D endPoint;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates new instance of arc data class initialized to <paramref name="S"/> data.
        /// </summary>
        /// <param name="S">Input elliptic arc segment.</param>
        public EllipticArcAnalyzer(ArcGIS.Core.Geometry.Segment S)
        {
            // Get base class.
            this.segment =
                (ArcGIS.Core.Geometry.EllipticArcSegment)S;

            // Get center.
            ArcGIS.Core.Geometry.Coordinate2D P = SingletonHolder34.GetCenter(this.segment);
            this.center =
                Coordinate2DVectorConverter.ToVector(P);

            // Get endpoints.
            this.startPoint =
                Coordinate2DVectorConverter.ToVector(SelfHolder2262.GetStartCoordinate(this.segment));
            this.endPoint =
                Coordinate2DVectorConverter.ToVector(SelfHolder2282.GetEndCoordinate(this.segment));
        }

        #endregion

        #region Public Methods

        public Vector2D GetCenter()
        {
            // Return the center of arc.
            return this.center;
        }

        /// <summary>
        /// Gets radius of the arc.
        /// </summary>
        /// <returns>The radius of the arc.</returns>
        public double GetRadius()
        {
            // Return value.
            return SingletonHolder35.GetRadius(
                this.segment);
        }

        /// <summary>
        /// Gets start point of the arc.
        /// </summary>
        /// <returns>Arc start point.</returns>
        public Vector2D GetStartPoint()
        {
            // Return value.
            return this.startPoint;
        }

        /// <summary>
        /// Gets end point of the arc.
        /// </summary>
        /// <returns>Arc end point.</returns>
        public Vector2D GetEndPoint()
        {
            // Return value.
            return this.endPoint;
        }

        /// <summary>
        /// Determines whether the central angle of the arc is practically zero.
        /// </summary>
        /// <returns>
        /// <c>true</c> if central angle is below tolerance; otherwise <c>false</c>.
        /// </returns>
        public bool IsEmptySweep()
        {
            // Determine whether arc angle is 0.
            return System.Math.Abs(SingletonHolder36.GetCentralAngle(this.segment)) < 1e-12;
        }

        /// <summary>
        /// Determines whether the arc spans no more than half a circle.
        /// </summary>
        /// <returns>
        /// <c>true</c> if absolute central angle is at most pi; otherwise <c>false</c>.
        /// </returns>
        public bool IsMinorArc()
        {
            // Determine whether arc angle is at most pi.
            return System.Math.Abs(
                SingletonHolder36.GetCentralAngle(this.segment)) <= Math.PI;
        }

        /// <summary>
        /// Determines whether point lies within the angular range of the arc.
        /// </summary>
        /// <param name="pt">Point to test.</param>
        /// <param name="bOutsideIsAngle">Option passed to the angle classification.</param>
        /// <returns>True if point is within the arc; otherwise false.</returns>
        public bool ContainsPoint(
            Vector2D pt,
            bool bOutsideIsAngle)
        {
            // Center is always contained.
            if (VectorComparison.AreEqual(pt, this.center))
                return true;

            // Classify direction from center.
            return (SingletonHolder37.Classify(
                this,
                SelfHolder2062.Create(pt.Y - this.center.Y, pt.X - this.center.X),
                bOutsideIsAngle) & 1) != 0;
        }

        /// <summary>
        /// Calculates distance and nearest point on the arc.
        /// </summary>
        /// <param name="pt">Point in plane.</param>
        /// <param name="ptNear">Closest point on arc.</param>
        /// <returns>Distance from point to arc.</returns>
        public double DistanceToPoint(
            ArcGIS.Core.Geometry.MapPoint pt,
            out ArcGIS.Core.Geometry.MapPoint ptNear)
        {
            ArcGIS.Core.Geometry.LeftOrRightSide loSide = default;
            ArcGIS.Core.Geometry.Polyline inside = SegmentPolylineFactory.Create(this.segment, null);
            double dblDistanceAlong = 0.0;
            double dblDistance = 0.0;
            ptNear = InstanceHolder31211.QueryPointAndDistance(
                        InstanceHolder26211.GetEngine(),
                        inside,
                        ArcGIS.Core.Geometry.SegmentExtensionType.NoExtension,
                        pt,
                        ArcGIS.Core.Geometry.AsRatioOrLength.AsLength,
                        ref dblDistanceAlong,
                        ref dblDistance,
                        ref loSide);

            return dblDistance;
        }

        /// <summary>
        /// Determines the minimum distance form this arc to another segment.
        /// </summary>
        /// <param name="S">Segment to determine distance to.</param>
        /// <returns>Distance to segment.</returns>
        public double DistanceToSegment(
            ArcGIS.Core.Geometry.Segment S)
        {
            // Get type of second geometry.
            switch (InstanceHolder30611.GetSegmentType(S))
            {
                // Line.
                case ArcGIS.Core.Geometry.SegmentType.Line:

                    // Return line distance.
                    return LineArcDistance.Compute(
                        LineSegmentConverter.ToLine(S),
                        this.segment);

                // Elliptic arc.
                case ArcGIS.Core.Geometry.SegmentType.EllipticArc:

                    // Return circular arc distance.
                    if (ArcShape.IsCircular(S as ArcGIS.Core.Geometry.EllipticArcSegment))
                    {
                        EllipticArcAnalyzer temp = ArcAnalyzerFactory.Create(S);
                        Vector2D pt1 = default;
                        Vector2D pt2 = default;
                        return SingletonHolder39.DistanceToArc(
                            this,
                            temp,
                            ref pt1,
                            ref pt2);
                    }
                    else
                    {
                        EllipticArcInfo cA = EllipticArcInfoFactory.Create(S);
                        Vector2D pt1 = default;
                        Vector2D pt2 = default;
                        return SingletonHolder40.DistanceToEllipticArc(
                            this,
                            cA,
                            ref pt1,
                            ref pt2);
                    }

                // Bezier curve.
                case ArcGIS.Core.Geometry.SegmentType.Bezier:

                    // Return curve distance.
                    {
                        BezierCurve lS = BezierCurveFactory.Create(S);
                        Vector2D pt1 = default;
                        Vector2D pt2 = default;
                        return SingletonHolder41.DistanceToCurve(
                            this,
                            lS,
                            ref pt1,
                            ref pt2);
                    }

                // Unknown.
                default:

                    // Default implementation.
                    return 0.0;
            }
        }

        /// <summary>
        /// Gets points at which two geometries are nearest.
        /// </summary>
        /// <param name="S">Second geometry to evaluate.</param>
        /// <param name="pt1">Point on first geometry (this).</param>
        /// <param name="pt2">Point on second geometry.</param>
        public void GetNearestPoints(
            ArcGIS.Core.Geometry.Segment S,
            ref Vector2D pt1,
            ref Vector2D pt2)
        {
            // Get type of second geometry.
            switch (InstanceHolder30611.GetSegmentType(S))
            {
                // Line.
                case ArcGIS.Core.Geometry.SegmentType.Line:

                    SingletonHolder42.GetNearestPoints(
                        LineSegmentConverter.ToLine(S),
                        this.segment,
                        ref pt2,
                        ref pt1);
                    break;

                // Elliptic arc.
                case ArcGIS.Core.Geometry.SegmentType.EllipticArc:

                    if (ArcShape.IsCircular((ArcGIS.Core.Geometry.EllipticArcSegment)S))
                        SingletonHolder39.DistanceToArc(
                            this,
                            ArcAnalyzerFactory.Create(S),
                            ref pt1,
                            ref pt2);
                    else
                        SingletonHolder40.DistanceToEllipticArc(
                            this,
                            EllipticArcInfoFactory.Create(S),
                            ref pt1,
                            ref pt2);
                    break;

                // Bezier curve.
                case ArcGIS.Core.Geometry.SegmentType.Bezier:

                    SingletonHolder41.DistanceToCurve(
                        this,
                        BezierCurveFactory.Create(S),
                        ref pt1,
                        ref pt2);
                    break;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Converts polar angle to sweep angle measured from arc start in arc direction.
        /// </summary>
        /// <param name="dblAngle">Angle to be converted.</param>
        /// <returns>Angle measured from start of the arc.</returns>
        private double ToSweepAngle(
            double dblAngle)
        {
            double dblTolerance = 1e-08;

            // Measure angle from start.
            dblAngle -= InstanceHolder2342.GetStartAngle(this.segment);

            // Check whether angle is within a threshold.
            if (System.Math.Abs(dblAngle) < dblTolerance)
                dblAngle = 0.0;

            // Normalize in direction of arc.
            if (SingletonHolder38.IsCounterClockwise(this.segment))
            {
                if (dblAngle < 0d) dblAngle += 2d * System.Math.PI;
            }
            else
            {
                if (dblAngle > 0d) dblAngle -= 2d * System.Math.PI;
            }
            double dblEnd = SingletonHolder36.GetCentralAngle(this.segment);

            // Check whether angle is within a threshold.
            if (System.Math.Abs(dblAngle - dblEnd) < dblTolerance)
                dblAngle = dblEnd;

            return dblAngle;
        }

        /// <summary>
        /// Determines distance and nearest points between this arc and a non-circular elliptic arc.
        /// </summary>
        /// <param name="A">Definition of another arc to be evaluated.</param>
        /// <param name="pt1">The nearest point on this arc.</param>
        /// <param name="pt2">The nearest point on other.</param>
        /// <returns>Always NaN; the distance is undefined.</returns>
        private double DistanceToEllipticArc(
            EllipticArcInfo A,
            ref Vector2D pt1,
            ref Vector2D pt2)
        {
            // Declare return value.
            pt1.X = double.NaN;
            pt2.X = double.NaN;

            return double.NaN;
        }

        /// <summary>
        /// Determines distance and nearest points between this arc and a curve.
        /// </summary>
        /// <param name="A">Definition of curve to be evaluated.</param>
        /// <param name="pt1">The nearest point on this arc.</param>
        /// <param name="pt2">The nearest point on curve.</param>
        /// <returns>Minimum distance to curve.</returns>
        private double DistanceToCurve(
            BezierCurve A,
            ref Vector2D pt1,
            ref Vector2D pt2)
        {
            // Check whether center is defined.
            if (SingletonHolder43.IsUndefined(ref this.center))
                return double.NaN;

            ArcGIS.Core.Geometry.MapPoint p;
            ArcGIS.Core.Geometry.MapPoint near = null;
            double dist;
            double dl;

            // Handle arc with coincident endpoints.
            if (VectorComparison.AreEqual(this.startPoint, this.endPoint))
            {
                ArcGIS.Core.Geometry.Coordinate2D origin = SingletonHolder34.GetCenter(this.segment);
                double dblDistancePoints = SingletonHolder15.DistanceToPoint(
                    A,
                    SingletonHolder44.ToMapPoint(ref origin, null),
                    ref near);

                pt1 = this.startPoint;
                pt2 = MapPointVectorConverter.ToVector(near);
                return dblDistancePoints;
            }

            // Handle arc degenerated to line.
            if (SingletonHolder45.IsLinear(this))
                return SingletonHolder22.DistanceToLine(
                    A,
                    this.startPoint,
                    this.endPoint,
                    ref pt1,
                    ref pt2);

            // Get distance from curve endpoints to arc.
            Vector2D[] points = SingletonHolder10.GetControlPoints(A);
            int last = SingletonHolder20.GetLastControlPointIndex(A);

            p = SingletonHolder11.ToMapPoint(points[0]);
            dist = SingletonHolder46.DistanceToPoint(this, p, ref near);
            pt2 = points[0];
            pt1 = MapPointVectorConverter.ToVector(near);

            p = SingletonHolder11.ToMapPoint(points[last]);
            dl = SingletonHolder46.DistanceToPoint(this, p, ref near);
            if (dl < dist)
            {
                dist = dl;
                pt2 = points[last];
                pt1 = MapPointVectorConverter.ToVector(near);
            }

            // Get distance from arc endpoints to curve.
            p = SingletonHolder11.ToMapPoint(this.startPoint);
            dl = SingletonHolder15.DistanceToPoint(A, p, ref near);
            if (dl < dist)
            {
                dist = dl;
                pt1 = this.startPoint;
                pt2 = MapPointVectorConverter.ToVector(near);
            }

            p = SingletonHolder11.ToMapPoint(this.endPoint);
            dl = SingletonHolder15.DistanceToPoint(A, p, ref near);
            if (dl < dist)
            {
                dist = dl;
                pt1 = this.endPoint;
                pt2 = MapPointVectorConverter.ToVector(near);
            }

            // Get distance from curve to arc center.
            ArcGIS.Core.Geometry.Coordinate2D c = SingletonHolder34.GetCenter(this.segment);
            p = SingletonHolder44.ToMapPoint(ref c, null);
            dl = SingletonHolder15.DistanceToPoint(A, p, ref near);
            Vector2D onCurve = MapPointVectorConverter.ToVector(near);
            double radius = SingletonHolder35.GetRadius(this.segment);
            if (SingletonHolder47.ContainsPoint(this, onCurve, false))
            {
                dl = dl > radius ? dl - radius : radius - dl;
                if (dist > dl)
                {
                    dist = dl;
                    Vector2D dir = SingletonHolder2.Subtract(onCurve, this.center);
                    double len = SingletonHolder8.Length(ref dir);
                    pt1 = len > 0d ? SingletonHolder7.Add(this.center, SingletonHolder6.Multiply(dir, radius / len)) : this.startPoint;
                    pt2 = onCurve;
                }
            }

            return dist;
        }

        /// <summary>
        /// Determines whether angle indicated by <paramref name="dblAngle"/> is between start and end including.
        /// </summary>
        /// <param name="dblAngle">Polar angle to classify.</param>
        /// <param name="bNearest">True to also determine which end is nearer.</param>
        /// <returns>
        /// Bit 1 set if angle is within the arc;
        /// bit 2 set if angle is nearer to start than to end.
        /// </returns>
        private int ClassifyAngle(
            double dblAngle,
            bool bNearest)
        {
            // Initialize return value.
            int nRetVal = 0;

            bool bIsCounterClockwise = SingletonHolder38.IsCounterClockwise(this.segment);
            double dbStart = InstanceHolder2342.GetStartAngle(this.segment);
            double dblCentral = SingletonHolder36.GetCentralAngle(this.segment);
            double dblAngleToStart = dblAngle - dbStart;
            double dblAngleToEnd;

            // Adjust measurement for direction.
            if (bIsCounterClockwise)
            {
                if (dblAngleToStart < -1e-12)
                    dblAngleToStart += 2 * Math.PI;

                dblAngleToEnd = dblAngleToStart - dblCentral;
                if (dblAngleToEnd < 1e-12)
                    nRetVal = 1;
            }
            else
            {
                if (dblAngleToStart > 1e-12)
                    dblAngleToStart -= 2 * Math.PI;

                dblAngleToEnd = dblAngleToStart - dblCentral;
                if (dblAngleToEnd >= -1e-12)
                    nRetVal = 1;
            }

            if (!bNearest)
                return nRetVal;

            double dblCurrentAngleToStart = System.Math.Abs(dblAngleToStart);
            // Yield to 180 degrees if greater than that.
            if (dblCurrentAngleToStart > Math.PI)
                dblCurrentAngleToStart = 2 * Math.PI - dblCurrentAngleToStart;

            double dblCurrentAngleToEnd = System.Math.Abs(dblAngleToEnd);
            // Yield to 180 degrees if greater than that.
            if (dblCurrentAngleToEnd > Math.PI)
                dblCurrentAngleToEnd = 2 * Math.PI - dblCurrentAngleToEnd;

            if (dblCurrentAngleToStart < dblCurrentAngleToEnd)
                nRetVal |= 0x2;

            // Return the value.
            return nRetVal;
        }

        /// <summary>
        /// Determines distance between this arc and another arc and nearest points.
        /// </summary>
        /// <param name="A">Definition of another arc to be evaluated.</param>
        /// <param name="pt1">The nearest point on this arc.</param>
        /// <param name="pt2">The nearest point on other arc.</param>
        /// <returns>Distance between arcs.</returns>
        private double DistanceToArc(
            EllipticArcAnalyzer A,
            ref Vector2D pt1,
            ref Vector2D pt2)
        {
            // Input validation.
            if (SingletonHolder43.IsUndefined(ref this.center) ||
                SingletonHolder43.IsUndefined(ref A.center))
                return double.NaN;

            // Intersect both arcs with line through centers.
            Vector2D[] pts1 = new Vector2D[2];
            Vector2D[] pts2 = new Vector2D[2];
            int numResults2 = 0;
            int numResults1 = (int)SingletonHolder48.IntersectLine(
                this,
                0,
                this.center,
                A.center,
                3,
                pts1).XMin;
            if (numResults1 != 0)
                numResults2 = (int)SingletonHolder49.IntersectLine(
                    A,
                    0,
                    this.center,
                    A.center,
                    1,
                    pts2).XMin;

            // Get the smallest distance between intersection points.
            double dist = double.MaxValue,
                dblDistance;

            if (numResults1 != 0 && numResults2 != 0)
            {
                for (int i = 0; i < numResults1; i++)
                {
                    for (int j = 0; j < numResults2; j++)
                    {
                        Vector2D diff = SingletonHolder2.Subtract(pts1[i], pts2[j]);
                        dblDistance = SingletonHolder31.LengthSquared(ref diff);
                        if (dist > dblDistance)
                        {
                            dist = dblDistance;
                            pt1 = pts1[i];
                            pt2 = pts2[j];
                        }
                    }
                }

                dist = SelfHolder4192.Sqrt(dist);
            }

            // Get distance from endpoints of other arc to this arc.
            ArcGIS.Core.Geometry.MapPoint p;
            ArcGIS.Core.Geometry.MapPoint u = null;

            p = SingletonHolder11.ToMapPoint(A.startPoint);
            dblDistance = SingletonHolder46.DistanceToPoint(this, p, ref u);
            if (dist > dblDistance)
            {
                dist = dblDistance;
                pt1 = MapPointVectorConverter.ToVector(u);
                pt2 = MapPointVectorConverter.ToVector(p);
            }

            p = SingletonHolder11.ToMapPoint(A.endPoint);
            dblDistance = SingletonHolder46.DistanceToPoint(this, p, ref u);
            if (dist > dblDistance)
            {
                dist = dblDistance;
                pt1 = MapPointVectorConverter.ToVector(u);
                pt2 = MapPointVectorConverter.ToVector(p);
            }

            // Get distance from endpoints of this arc to other arc.
            p = SingletonHolder11.ToMapPoint(this.startPoint);
            dblDistance = SingletonHolder50.DistanceToPoint(A, p, ref u);
            if (dist > dblDistance)
            {
                dist = dblDistance;
                pt1 = MapPointVectorConverter.ToVector(p);
                pt2 = MapPointVectorConverter.ToVector(u);
            }

            p = SingletonHolder11.ToMapPoint(this.endPoint);
            dblDistance = SingletonHolder50.DistanceToPoint(A, p, ref u);
            if (dist > dblDistance)
            {
                dist = dblDistance;
                pt1 = MapPointVectorConverter.ToVector(p);
                pt2 = MapPointVectorConverter.ToVector(u);
            }

            // Return distance.
            return dist;
        }

        /// <summary>
        /// Gets parameter of point along the arc.
        /// </summary>
        /// <param name="pt">Point to be evaluated.</param>
        /// <param name="u">Extension flags: 1 before start, 2 after end.</param>
        /// <returns>Parameter of point along the arc.</returns>
        private double GetParameter(
            Vector2D pt,
            int u)
        {
            Vector2D starting = MapPointVectorConverter.ToVector(
                InstanceHolder30711.GetStartPoint(this.segment));
            Vector2D ending = MapPointVectorConverter.ToVector(
                InstanceHolder31011.GetEndPoint(this.segment));

            // Handle arc degenerated to line.
            if (SingletonHolder45.IsLinear(this))
                return SingletonHolder51.GetLineParameter(pt, starting, ending, u);

            double maxvalue = 1e-12;

            // Get center.
            ArcGIS.Core.Geometry.Coordinate2D origin = SingletonHolder34.GetCenter(this.segment);
            Vector2D destiny = MapPointVectorConverter.ToVector(
                SingletonHolder44.ToMapPoint(ref origin, null));

            // Check for coincident endpoints or point at center.
            if (VectorComparison.AreEqual(starting, ending))
                return 0d;

            Vector2D result = SingletonHolder2.Subtract(pt, destiny);
            if (SingletonHolder8.Length(ref result) <= maxvalue)
                return 0d;

            // Handle arc with nearly coincident endpoints.
            if (SingletonHolder52.IsPointLike(this))
            {
                result = SingletonHolder2.Subtract(starting, ending);
                if (SingletonHolder8.Length(ref result) <= maxvalue)
                {
                    int inside = SingletonHolder9.Classify(pt, destiny, starting, default(OutputFormatKind));
                    if ((inside & 1) != 0 && (inside & 128) == 0)
                        return 0d;

                    // Check extension mode.
                    if ((u & 3) == 0)
                        return double.NaN;

                    if ((u & 3) == 3)
                        return (inside & 4) != 0 ? double.MaxValue : double.MinValue;

                    return (u & 2) != 0 ? double.MaxValue : double.MinValue;
                }
            }

            // Calculate parameter from direction.
            return SingletonHolder53.ParameterFromDirection(
                this,
                SelfHolder2062.Create(pt.Y - destiny.Y, pt.X - destiny.X),
                u);
        }

        /// <summary>
        /// Converts polar angle to ratio along the arc.
        /// </summary>
        /// <param name="dblAngle">Polar angle to be converted.</param>
        /// <param name="u">Extension flags: 1 before start, 2 after end.</param>
        /// <returns>Ratio along the arc.</returns>
        private double AngleToParameter(
            double dblAngle,
            int u)
        {
            // Normalize angle to (-pi, pi] interval.
            if (dblAngle <= -Math.PI)
                dblAngle += 2 * Math.PI;
            else if (dblAngle > Math.PI)
                dblAngle -= 2 * Math.PI;

            // Convert to sweep angle.
            dblAngle = SingletonHolder54.ToSweepAngle(this, dblAngle);

            double cr = SingletonHolder36.GetCentralAngle(
                        this.segment);

            // Handle arc without sweep.
            if (cr == 0d)
            {
                if (dblAngle == 0d)
                    return 0d;

                if ((u & 3) == 0)
                    return double.NaN;

                if ((u & 1) != 0 && (u & 2) != 0)
                    return System.Math.Abs(dblAngle) <= Math.PI ? double.MaxValue : double.MinValue;

                return (u & 2) != 0 ? double.MaxValue : double.MinValue;
            }

            // Calculate ratio.
            double ratio = dblAngle / cr;
            double tolerance = 1e-12;
            if (ratio < tolerance)
                ratio = 0d;
            if (System.Math.Abs(ratio - 1d) < tolerance)
                ratio = 1d;

            // Return ratio within range or when only extension after end is allowed.
            if (ratio <= 1d || ((u & 1) == 0 && (u & 2) != 0))
                return ratio;

            if ((u & 3) == 0)
                return double.NaN;

            // Ratio before start.
            double before = (System.Math.Abs(dblAngle) - 2 * Math.PI) / System.Math.Abs(cr);
            if ((u & 1) != 0 && (u & 2) == 0)
                return before;

            // Yield to the nearer extension.
            return -before < ratio - 1d ? before : ratio;
        }

        /// <summary>
        /// Merges coincident intersection points and removes those marked undefined.
        /// </summary>
        /// <param name="points">Count and flags of intersection points.</param>
        /// <param name="ax">Intersection points.</param>
        private void MergeIntersections(
            ref Extent2 points,
            Vector2D[] ax)
        {
            ArcPointComparer ha = SingletonHolder55.CreateComparer();

            // Check if points are valid.
            if (points.XMin < 2u)
            {
                return;
            }

            // Sort copy of collection.
            var temp = new Vector2D[(int)points.XMin];
            var idx = new int[temp.Length];

            for (int i = 0; i < temp.Length; i++)
            {
                temp[i] = ax[i];
                idx[i] = i;
            }

            ha.Tolerance = 1e-12;
            System.Array.Sort(temp, idx, Comparer<Vector2D>.Create(ha.CompareByPosition));

            // Mark coincident points as undefined.
            bool changed = false;
            int prev = 0;

            for (int next = 1; next < points.XMin; next++)
            {
                Vector2D key = SingletonHolder2.Subtract(temp[next], temp[prev]);
                if (SingletonHolder8.Length(ref key) <= ha.Tolerance)
                {
                    bool bIsSet = (points.YMin >> idx[next] & 1u) != 0u;
                    bool bPrevIsSet = (points.YMin >> idx[prev] & 1u) != 0u;

                    changed = true;

                    if (bIsSet != bPrevIsSet && bPrevIsSet)
                    {
                        SingletonHolder56.SetUndefined(
                            ref ax[idx[next]]);
                        continue;
                    }

                    SingletonHolder56.SetUndefined(
                        ref ax[idx[prev]]);
                }

                prev = next;
            }

            // If the array has not changed at all we might as well exit.
            if (!changed)
                return;

            // Remove undefined points.
            int count = 0;
            for (int i = 0; i < points.XMin; i++)
            {
                if (!SingletonHolder43.IsUndefined(ref ax[i]))
                {
                    if (count < i)
                    {
                        ax[count] = ax[i];
                        bool bIsSet = (points.YMin >> i & 1u) != 0u;
                        if (bIsSet)
                        {
                            points.YMin |= 1u << count;
                        }
                        else
                        {
                            points.YMin &= ~(1u << count);
                        }
                    }

                    ++count;
                }
            }
            points.YMin &= (1u << count) - 1u;

            points.XMin =
                (uint)(count);
        }

        /// <summary>
        /// Calculates point at distance along the arc and tangent end point from it.
        /// </summary>
        /// <param name="u">Extension flags: 1 before start, 2 after end.</param>
        /// <param name="dblDistance">Distance along the arc.</param>
        /// <param name="bAsRatio">True if distance is a ratio; false for length.</param>
        /// <param name="dblLength">Length of tangent.</param>
        /// <param name="pt1">Point on the arc.</param>
        /// <param name="pt2">End point of tangent.</param>
        private void GetPointAndTangent(
            int u,
            double dblDistance,
            bool bAsRatio,
            double dblLength,
            ref Vector2D pt1,
            ref Vector2D pt2)
        {
            // Handle arc degenerated to line.
            if (SingletonHolder45.IsLinear(this))
            {
                SingletonHolder57.GetPointAndTangentOnLine(this,
                    this.startPoint,
                    this.endPoint,
                    u,
                    dblDistance,
                    bAsRatio,
                    dblLength,
                    ref pt1,
                    ref pt2);

                // Distance and points are determined.
                return;
            }

            // Precompute constants.
            double dblCentral = SingletonHolder36.GetCentralAngle(this.segment);
            double dblStart = InstanceHolder2342.GetStartAngle(this.segment);
            bool bCounterClockwise = SingletonHolder38.IsCounterClockwise(this.segment);
            Vector2D direction;

            // Handle arc with coincident endpoints.
            if (VectorComparison.AreEqual(this.startPoint, this.endPoint))
            {
                if (bAsRatio)
                {
                    pt1 = this.startPoint;
                    if (dblDistance < 0d && (u & 1) == 0)
                        dblDistance = 0d;
                    if (dblDistance > 1d && (u & 2) == 0)
                        dblDistance = 1d;

                    double dblAt = dblStart + dblCentral * dblDistance;
                    direction = default(Vector2D);
                    direction.X = CosineHelper.Cos(dblAt);
                    direction.Y = SineHelper.Sin(dblAt);
                    pt2 = SingletonHolder2.Subtract(
                        this.startPoint,
                        SingletonHolder6.Multiply(VectorPerpendicular.Get(direction, bCounterClockwise), dblLength));
                    return;
                }

                if (dblDistance <= 0d)
                {
                    if ((u & 1) == 0)
                        dblDistance = 0d;

                    direction = default(Vector2D);
                    direction.X = CosineHelper.Cos(dblStart);
                    direction.Y = SineHelper.Sin(dblStart);
                    direction = VectorPerpendicular.Get(direction, bCounterClockwise);
                    pt1 = SingletonHolder2.Subtract(this.startPoint, SingletonHolder6.Multiply(direction, dblDistance));
                    pt2 = SingletonHolder7.Add(pt1, SingletonHolder6.Multiply(direction, dblLength));
                }

                if (dblDistance > 0d)
                {
                    if ((u & 2) == 0)
                        dblDistance = 0d;

                    direction = default(Vector2D);
                    direction.X = CosineHelper.Cos(dblStart + dblCentral);
                    direction.Y = SineHelper.Sin(dblStart + dblCentral);
                    direction = VectorPerpendicular.Get(direction, bCounterClockwise);
                    pt1 = SingletonHolder2.Subtract(this.endPoint, SingletonHolder6.Multiply(direction, dblDistance));
                    pt2 = SingletonHolder2.Subtract(pt1, SingletonHolder6.Multiply(direction, dblLength));
                }

                return;
            }

            // Get ratio and length along arc.
            double dblArcLength = SegmentLength.Of(this.segment);
            double dblRatio;
            if (bAsRatio)
            {
                dblRatio = dblDistance;
                dblDistance *= dblArcLength;
            }
            else
            {
                dblRatio = dblArcLength > 0d ? dblDistance / dblArcLength : 0d;
            }

            ArcGIS.Core.Geometry.Coordinate2D origin = SingletonHolder34.GetCenter(this.segment);
            Vector2D ptCenter = MapPointVectorConverter.ToVector(SingletonHolder44.ToMapPoint(ref origin, null));
            double dblRadius = SingletonHolder35.GetRadius(this.segment);
            double dblTolerance = 1e-12;
            Vector2D diff;

            // Extend before start along tangent.
            if (dblRatio < 0d && (u & 1) != 0)
            {
                Vector2D tangent = SingletonHolder6.Multiply(
                    VectorPerpendicular.Get(SingletonHolder2.Subtract(this.startPoint, ptCenter), bCounterClockwise),
                    1d / dblRadius);
                pt1 = SingletonHolder2.Subtract(this.startPoint, SingletonHolder6.Multiply(tangent, dblDistance));
                diff = SingletonHolder2.Subtract(pt1, this.startPoint);
                if (SingletonHolder8.Length(ref diff) <= dblTolerance)
                    pt1 = this.startPoint;
                pt2 = SingletonHolder7.Add(pt1, SingletonHolder6.Multiply(tangent, dblLength));
                return;
            }

            // Extend after end along tangent.
            if (dblRatio > 1d && (u & 2) != 0)
            {
                Vector2D tangent = SingletonHolder6.Multiply(
                    VectorPerpendicular.Get(SingletonHolder2.Subtract(ptCenter, this.endPoint), bCounterClockwise),
                    1d / dblRadius);
                pt1 = SingletonHolder7.Add(this.endPoint, SingletonHolder6.Multiply(tangent, dblDistance - dblArcLength));
                diff = SingletonHolder2.Subtract(pt1, this.endPoint);
                if (SingletonHolder8.Length(ref diff) <= dblTolerance)
                    pt1 = this.endPoint;
                pt2 = SingletonHolder7.Add(pt1, SingletonHolder6.Multiply(tangent, dblLength));
                return;
            }

            // Clamp ratio to arc.
            if (dblRatio < 0d && (u & 1) == 0)
                dblRatio = 0d;
            if (dblRatio > 1d && (u & 2) == 0)
                dblRatio = 1d;

            // Get point on arc.
            double dblAngle = dblStart + dblCentral * dblRatio;
            direction = default(Vector2D);
            direction.X = CosineHelper.Cos(dblAngle);
            direction.Y = SineHelper.Sin(dblAngle);
            pt1 = SingletonHolder7.Add(ptCenter, SingletonHolder6.Multiply(direction, dblRadius));

            // Snap to endpoints.
            diff = SingletonHolder2.Subtract(pt1, this.startPoint);
            if (SingletonHolder8.Length(ref diff) <= dblTolerance)
            {
                pt1 = this.startPoint;
            }
            else
            {
                diff = SingletonHolder2.Subtract(pt1, this.endPoint);
                if (SingletonHolder8.Length(ref diff) <= dblTolerance)
                    pt1 = this.endPoint;
            }

            pt2 = SingletonHolder2.Subtract(
                pt1,
                SingletonHolder6.Multiply(VectorPerpendicular.Get(direction, bCounterClockwise), dblLength));
        }

        /// <summary>
        /// Calculates point at distance along a line and tangent end point from it.
        /// </summary>
        /// <param name="ptFrom">Line start.</param>
        /// <param name="ptTo">Line end.</param>
        /// <param name="u">Extension flags: 1 before start, 2 after end.</param>
        /// <param name="dblDistance">Distance along the line.</param>
        /// <param name="bAsRatio">True if distance is a ratio; false for length.</param>
        /// <param name="dblLength">Length of tangent.</param>
        /// <param name="pt1">Point on the line.</param>
        /// <param name="pt2">End point of tangent.</param>
        private void GetPointAndTangentOnLine(
            Vector2D ptFrom,
            Vector2D ptTo,
            int u,
            double dblDistance,
            bool bAsRatio,
            double dblLength,
            ref Vector2D pt1,
            ref Vector2D pt2)
        {
            Vector2D diff = SingletonHolder2.Subtract(ptTo, ptFrom);
            double dblLineLength = SingletonHolder8.Length(ref diff);

            // Degenerate line gives undefined points.
            if (dblLineLength == 0d)
            {
                SingletonHolder56.SetUndefined(ref pt1);
                SingletonHolder56.SetUndefined(ref pt2);
                return;
            }

            // Convert to ratios.
            if (!bAsRatio)
                dblDistance /= dblLineLength;
            dblLength /= dblLineLength;

            // Clamp ratio to line.
            if (dblDistance < 0d && (u & 1) == 0)
                dblDistance = 0d;
            if (dblDistance > 1d && (u & 2) == 0)
                dblDistance = 1d;

            Vector2D direction = SingletonHolder2.Subtract(ptTo, ptFrom);
            pt1 = SingletonHolder7.Add(ptFrom, SingletonHolder6.Multiply(direction, dblDistance));
            pt2 = SingletonHolder7.Add(ptFrom, SingletonHolder6.Multiply(direction, dblDistance + dblLength));
        }

        /// <summary>
        /// Intersects the arc with a line.
        /// </summary>
        /// <param name="u">Extension flags of the arc: 1 before start, 2 after end.</param>
        /// <param name="ptFrom">Line start.</param>
        /// <param name="ptTo">Line end.</param>
        /// <param name="nLineMode">Extension mode of the line.</param>
        /// <param name="result">Collection to be filled with intersection points.</param>
        /// <returns>Count and flags of intersections.</returns>
        private Extent2 IntersectLine(
            int u,
            Vector2D ptFrom,
            Vector2D ptTo,
            int nLineMode,
            Vector2D[] result)
        {
            Extent2 info = default(Extent2);

            // Handle arc degenerated to line.
            if (SingletonHolder45.IsLinear(this))
            {
                info = SingletonHolder58.IntersectLines(
                    this.startPoint,
                    this.endPoint,
                    u,
                    ptFrom,
                    ptTo,
                    nLineMode,
                    ref result[0]);
                return info;
            }

            Vector2D[] points = new Vector2D[5];
            int count = 0;
            int nEndpoints = 0;
            Vector2D[] hits = new Vector2D[2];
            Vector2D[] endpointHits = new Vector2D[2];
            double[] lineRatios = new double[2];
            double tolerance = 1e-12;
            Vector2D v;

            if (VectorComparison.AreEqual(this.startPoint, this.endPoint))
            {
                // Arc with coincident endpoints.
                SingletonHolder30.ProjectPoint(this.startPoint, ptFrom, ptTo, ref points[0], nLineMode);
                v = SingletonHolder2.Subtract(points[0], this.startPoint);
                if (SingletonHolder8.Length(ref v) <= tolerance)
                    count = 1;
            }
            else
            {
                // Check line start against arc endpoints.
                v = SingletonHolder2.Subtract(ptFrom, this.startPoint);
                if (SingletonHolder8.Length(ref v) <= tolerance)
                {
                    endpointHits[nEndpoints] = SingletonHolder6.Multiply(SingletonHolder7.Add(ptFrom, this.startPoint), 0.5);
                    nEndpoints++;
                }
                else
                {
                    v = SingletonHolder2.Subtract(ptFrom, this.endPoint);
                    if (SingletonHolder8.Length(ref v) <= tolerance)
                    {
                        endpointHits[nEndpoints] = SingletonHolder6.Multiply(SingletonHolder7.Add(ptFrom, this.endPoint), 0.5);
                        nEndpoints++;
                    }
                }

                // Check line end against arc endpoints.
                v = SingletonHolder2.Subtract(ptTo, this.startPoint);
                if (SingletonHolder8.Length(ref v) <= tolerance)
                {
                    bool bAdd = true;
                    if (nEndpoints != 0)
                    {
                        v = SingletonHolder2.Subtract(endpointHits[0], ptTo);
                        bAdd = SingletonHolder8.Length(ref v) > tolerance;
                    }
                    if (bAdd)
                    {
                        endpointHits[nEndpoints] = SingletonHolder6.Multiply(SingletonHolder7.Add(ptTo, this.startPoint), 0.5);
                        nEndpoints++;
                    }
                }
                else
                {
                    v = SingletonHolder2.Subtract(ptTo, this.endPoint);
                    if (SingletonHolder8.Length(ref v) <= tolerance)
                    {
                        bool bAdd = true;
                        if (nEndpoints != 0)
                        {
                            v = SingletonHolder2.Subtract(endpointHits[0], ptTo);
                            bAdd = SingletonHolder8.Length(ref v) > tolerance;
                        }
                        if (bAdd)
                        {
                            endpointHits[nEndpoints] = SingletonHolder6.Multiply(SingletonHolder7.Add(ptTo, this.endPoint), 0.5);
                            nEndpoints++;
                        }
                    }
                }

                // Intersect line with full circle.
                Extent2 circleHits = SingletonHolder59.IntersectLineCircle(
                    this.center,
                    SingletonHolder35.GetRadius(this.segment),
                    ptFrom,
                    ptTo,
                    nLineMode,
                    hits,
                    lineRatios);
                double[] arcRatios = new double[2];

                // Snap hits to line and arc endpoints.
                for (int i = 0; i < circleHits.XMin; i++)
                {
                    bool bSnapped = false;
                    v = SingletonHolder2.Subtract(hits[i], ptFrom);
                    double dblNearest = SingletonHolder8.Length(ref v);
                    if (dblNearest <= tolerance)
                    {
                        hits[i] = ptFrom;
                        lineRatios[i] = 0d;
                    }

                    v = SingletonHolder2.Subtract(hits[i], ptTo);
                    double dbl = SingletonHolder8.Length(ref v);
                    if (dbl <= tolerance && dbl < dblNearest)
                    {
                        hits[i] = ptTo;
                        lineRatios[i] = 1d;
                        dblNearest = dbl;
                    }

                    v = SingletonHolder2.Subtract(hits[i], this.endPoint);
                    dbl = SingletonHolder8.Length(ref v);
                    if (dbl <= tolerance && dbl < dblNearest)
                    {
                        hits[i] = this.endPoint;
                        arcRatios[i] = 1d;
                        dblNearest = dbl;
                        bSnapped = true;
                    }

                    v = SingletonHolder2.Subtract(hits[i], this.startPoint);
                    dbl = SingletonHolder8.Length(ref v);
                    if (dbl <= tolerance && dbl < dblNearest)
                    {
                        hits[i] = this.startPoint;
                        arcRatios[i] = 0d;
                        dblNearest = dbl;
                        bSnapped = true;
                    }

                    if (!bSnapped)
                        arcRatios[i] = SingletonHolder60.GetParameter(this, hits[i], u);
                }

                // Drop circle hits coinciding with endpoint hits.
                int j;
                for (j = 0; j < nEndpoints; j++)
                {
                    for (int i = 0; i < circleHits.XMin; i++)
                    {
                        if (!double.IsNaN(arcRatios[i]))
                        {
                            v = SingletonHolder2.Subtract(endpointHits[j], hits[i]);
                            if (SingletonHolder8.Length(ref v) <= 2d * tolerance)
                            {
                                arcRatios[i] = double.NaN;
                                if ((circleHits.YMin >> i & 1u) != 0u)
                                    info.YMin |= 1u << j;
                            }
                        }
                    }
                }

                // Collect endpoint hits followed by remaining circle hits.
                for (j = 0; j < nEndpoints; j++)
                {
                    points[j] = endpointHits[j];
                }
                for (int i = 0; i < circleHits.XMin; i++)
                {
                    if (!double.IsNaN(arcRatios[i]))
                    {
                        points[j] = hits[i];
                        if ((circleHits.YMin >> i & 1u) != 0u)
                            info.YMin |= 1u << j;
                        j++;
                    }
                }

                count = j;
            }

            // Return intersections without arc extensions.
            if ((u & 3) == 0)
            {
                if (count == 0)
                    info.YMin = 0u;
                info.XMin = (uint)count;
                SingletonHolder61.MergeIntersections(this, ref info, points);
                SingletonHolder62.CopyPoints(points, result, count);
                return info;
            }

            // Intersect line with tangent extensions.
            double dblArcLength = SegmentLength.Of(this.segment);
            Vector2D ptTangentFrom = default(Vector2D);
            Vector2D ptTangentTo = default(Vector2D);

            if ((u & 1) != 0)
            {
                SingletonHolder63.GetPointAndTangent(this, 0, 0d, true, -dblArcLength, ref ptTangentFrom, ref ptTangentTo);
                Extent2 startHit = SingletonHolder58.IntersectLines(ptFrom, ptTo, nLineMode, ptTangentFrom, ptTangentTo, 2, ref points[count]);
                if (startHit.YMax != 0u)
                {
                    info.YMax = 1u;
                    if (startHit.XMax != 0u)
                        info.XMax = 1u;
                }
                else if (startHit.XMin != 0u)
                {
                    v = SingletonHolder2.Subtract(points[count], ptTangentFrom);
                    if (SingletonHolder8.Length(ref v) > tolerance)
                        count++;
                }
            }

            if ((u & 2) != 0)
            {
                SingletonHolder63.GetPointAndTangent(this, 0, 1d, true, dblArcLength, ref ptTangentFrom, ref ptTangentTo);
                Extent2 endHit = SingletonHolder58.IntersectLines(ptFrom, ptTo, nLineMode, ptTangentFrom, ptTangentTo, 2, ref points[count]);
                if (endHit.YMax != 0u)
                {
                    info.YMax = 1u;
                    if (endHit.XMax != 0u)
                        info.XMax = 1u;
                }
                else if (endHit.XMin != 0u)
                {
                    v = SingletonHolder2.Subtract(points[count], ptTangentFrom);
                    if (SingletonHolder8.Length(ref v) > tolerance)
                        count++;
                }
            }

            SingletonHolder62.CopyPoints(points, result, count);
            info.XMin = (uint)count;
            return info;
        }

        #endregion
    }
}
