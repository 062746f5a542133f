/*
 * Measures the shortest distance between a cubic Bezier segment and another segment, and finds the
 * pair of points where that distance occurs. Lines and arcs are handed off to their own curve
 * classes. Bezier pairs are seeded with endpoint-to-curve distances and then refined by recursive
 * halving. During that search a shared best distance and point pair, passed by reference, let
 * pruning tests discard whole sub-curve pairs. Halving edits control-point arrays in place, so the
 * class depends on GetControlPoints returning the live array rather than a copy.
 */
using System;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class BezierCurve
	{
		/// <summary>
		/// The ArcGIS segment this curve wraps; SplitInHalf replaces it together with controlPoints
		/// so the two stay in step.
		/// </summary>
		private CubicBezierSegment segment;
		/// <summary>
		/// Holds start, first control, second control and end, in that order, as plain vectors for
		/// the arithmetic below.
		/// </summary>
		private Vector2D[] controlPoints = new Vector2D[4];

		/// <summary>
		/// The explicit cast throws for any segment that is not a CubicBezierSegment, so callers
		/// must pass Bezier segments only.
		/// </summary>
		public BezierCurve(Segment source)
		{
			this.segment = (CubicBezierSegment)source;
			this.controlPoints[0] = Vector2D.FromMapPoint(this.segment.StartPoint);
			this.controlPoints[1] = Vector2D.FromMapPoint(this.segment.ControlPoint1);
			this.controlPoints[2] = Vector2D.FromMapPoint(this.segment.ControlPoint2);
			this.controlPoints[3] = Vector2D.FromMapPoint(this.segment.EndPoint);
		}

		/// <summary>
		/// Picks the algorithm by the other segment's type; line and arc cases reverse the roles
		/// and pass this segment to the other curve class. Unlisted segment types return 0.0.
		/// </summary>
		public double DistanceTo(Segment other)
		{
			switch (other.SegmentType)
			{
			case SegmentType.Line:
				return new LineCurve(other).DistanceTo(this.segment);
			case SegmentType.Bezier:
			{
				BezierCurve curve = new BezierCurve(other);
				Vector2D pointOnThis = default(Vector2D);
				Vector2D pointOnOther = default(Vector2D);
				return this.GetClosestDistance(curve, ref pointOnThis, ref pointOnOther);
			}
			case SegmentType.EllipticArc:
				if ((other as EllipticArcSegment).IsCircular)
				{
					return new CircularArcCurve(other).DistanceTo(this.segment);
				}
				return new EllipticArcCurve(other).DistanceTo(this.segment);
			default:
			{
				return 0.0;
			}
			}
		}

		/// <summary>
		/// Follows the same type dispatch as DistanceTo but keeps only the closest point pair; for
		/// unlisted types both ref points are left as the caller passed them.
		/// </summary>
		public void Subdivide(Segment other, ref Vector2D pointOnThis, ref Vector2D pointOnOther)
		{
			switch (other.SegmentType)
			{
			case SegmentType.Line:
				new LineCurve(other).Subdivide(this.segment, ref pointOnThis, ref pointOnOther);
				return;
			case SegmentType.Bezier:
			{
				BezierCurve curve = new BezierCurve(other);
				this.GetClosestDistance(curve, ref pointOnThis, ref pointOnOther);
				return;
			}
			case SegmentType.EllipticArc:
				if ((other as EllipticArcSegment).IsCircular)
				{
					new CircularArcCurve(other).Subdivide(this.segment, ref pointOnThis, ref pointOnOther);
					return;
				}
				new EllipticArcCurve(other).Subdivide(this.segment, ref pointOnThis, ref pointOnOther);
				return;
			default:
				return;
			}
		}

		public int GetDegree()
		{
			return 3;
		}

		/// <summary>
		/// Returns the field itself, not a copy, so SplitInHalf's in-place writes change this
		/// curve's stored points.
		/// </summary>
		public Vector2D[] GetControlPoints()
		{
			return this.controlPoints;
		}

		/// <summary>
		/// Fills at most two entries of points with the curve points whose tangent is parallel to
		/// direction, ordered by parameter, and returns how many were written; points must hold at
		/// least two entries.
		/// </summary>
		public int FindParameters(Vector2D direction, Vector2D[] points)
		{
			double[] parameters = new double[2];
			int result = this.FindExtremumParameters(direction, parameters);
			for (int i = 0; i < result; i++)
			{
				points[i] = this.Evaluate(parameters[i]);
			}
			return result;
		}

		/// <summary>
		/// The segment is wrapped in a one-segment polyline and queried with NoExtension, so the
		/// nearest point is clamped to the curve itself; only the distance from the curve is
		/// returned, and the distance along it is dropped.
		/// </summary>
		public double GetDistanceToPoint(MapPoint point, out MapPoint nearestPoint)
		{
			Polyline polyline = PolylineBuilderEx.CreatePolyline(this.segment, null);
			double distanceAlong;
			double result;
			LeftOrRightSide side;
			nearestPoint = GeometryEngine.Instance.QueryPointAndDistance(polyline, SegmentExtensionType.NoExtension, point, AsRatioOrLength.AsLength, out distanceAlong, out result, out side);
			return result;
		}

		/// <summary>
		/// The cubic's derivative is three times a quadratic Bezier on the edge vectors; projecting
		/// those edges onto the normal of direction gives the quadratic whose roots are where the
		/// tangent runs parallel to direction.
		/// </summary>
		private int FindExtremumParameters(Vector2D direction, double[] parameters)
		{
			double length = this.GetControlPolygonLength();
			double epsilon = length * 1E-12;
			// For a nonzero polygon length this reduces to 1e-10 whatever the length: a length of
			// 5 gives epsilon 5e-12 and a tolerance of 100 * 5e-12 / 5 = 1e-10.
			double tolerance = 100.0 * epsilon / length;
			if (tolerance > 10.0)
			{
				tolerance = 0.1;
			}
			else if (tolerance > 0.01)
			{
				tolerance = 0.01;
			}
			// NaN marks slots that receive no root.
			parameters[0] = (parameters[1] = double.NaN);
			double[] projections = new double[3];
			Vector2D normal = Vector2D.Normalize(Vector2D.Perpendicular(direction, true));
			for (int i = 0; i < 3; i++)
			{
				projections[i] = Vector2D.Dot(this.controlPoints[i + 1] - this.controlPoints[i], normal);
			}
			// Expands d0(1-t)^2 + 2d1 t(1-t) + d2 t^2 into at^2 + bt + c, with d0, d1 and d2 being
			// the projected edges.
			double quadratic = projections[0] - 2.0 * projections[1] + projections[2];
			double linear = 2.0 * (projections[1] - projections[0]);
			double constant = projections[0];
			double solverTolerance = this.GetControlPolygonLength() * 1E-08;
			double[] roots = new double[2];
			int rootCount = GeometryMath.SolveQuadratic(quadratic, linear, constant, solverTolerance, roots);
			int count = 0;
			int index = 0;
			while (index < rootCount)
			{
				// Roots within tolerance of an end are snapped to 0 or 1 and then rejected by the
				// strict interior test, because the endpoints are handled separately by callers.
				if (Math.Abs(roots[index]) <= tolerance)
				{
					roots[index] = 0.0;
				}
				else if (Math.Abs(roots[index] - 1.0) <= tolerance)
				{
					roots[index] = 1.0;
				}
				if (roots[index] > 0.0 && roots[index] < 1.0)
				{
					parameters[count] = roots[index];
					count++;
				}
				index++;
			}
			// Two roots closer than the tolerance are merged into their midpoint, for example 0.4
			// and 0.4 + 5e-11 become one parameter.
			if (count == 2 && Math.Abs(parameters[0] - parameters[1]) <= tolerance)
			{
				parameters[0] = (parameters[0] + parameters[1]) * 0.5;
				count = 1;
			}
			if (count == 2 && parameters[0] > parameters[1])
			{
				ref double second = ref parameters[1];
				ref double first = ref parameters[0];
				double firstValue = parameters[0];
				double secondValue = parameters[1];
				second = firstValue;
				first = secondValue;
			}
			return count;
		}

		/// <summary>
		/// Evaluates the Bernstein form by a Horner-like loop; at t = 0.5 the weights come out as
		/// 0.125, 0.375, 0.375 and 0.125 for the four control points.
		/// </summary>
		private Vector2D Evaluate(double t)
		{
			int degree = 3;
			double epsilon = 1E-12;
			// A collapsed polygon, t near 0 and t near 1 return control points directly without
			// arithmetic.
			if (this.GetControlPolygonLength() < epsilon)
			{
				return this.controlPoints[0];
			}
			if (Math.Abs(t) < epsilon)
			{
				return this.controlPoints[0];
			}
			if (Math.Abs(t - 1.0) <= epsilon)
			{
				return this.controlPoints[degree];
			}
			// With all control points on the chord line, the point is taken by linear
			// interpolation along the chord.
			if (this.IsControlPolygonStraight())
			{
				return this.controlPoints[0] + (this.controlPoints[degree] - this.controlPoints[0]) * t;
			}
			double coefficient = 1.0;
			double complement = 1.0 - t;
			Vector2D result = default(Vector2D);
			result.X = 0.0;
			result.Y = 0.0;
			for (int i = 0; i < degree; i++)
			{
				result = (result + this.controlPoints[i] * coefficient) * complement;
				// Advances the binomial weight; for example at t = 0.5 after the first step it is
				// 1 * 0.5 * 3 / 1 = 1.5.
				coefficient *= t * (double)(degree - i) / (double)(i + 1);
			}
			return result + this.controlPoints[degree] * coefficient;
		}

		/// <summary>
		/// The sum of the three control-polygon edges bounds the curve's length from above and
		/// scales the tolerances used elsewhere.
		/// </summary>
		private double GetControlPolygonLength()
		{
			double length = 0.0;
			for (int i = 1; i <= 3; i++)
			{
				Vector2D edge = this.controlPoints[i] - this.controlPoints[i - 1];
				length += edge.Length;
			}
			return length;
		}

		/// <summary>
		/// The two inner control points must each classify with bit 1 set against the start-to-end
		/// line; otherwise the polygon is not straight.
		/// </summary>
		private bool IsControlPolygonStraight()
		{
			for (int i = 1; i < 3; i++)
			{
				if ((GeometryMath.ClassifyPoint(this.controlPoints[i], this.controlPoints[0], this.controlPoints[3], OutputFormatKind.Tolerant) & 1) == 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Seeds the best distance with the four endpoint-to-other-curve distances, keeping the
		/// smallest and its point pair, so the refinement starts with a bound it can use to prune.
		/// </summary>
		private double GetClosestDistance(BezierCurve other, ref Vector2D pointOnThis, ref Vector2D pointOnOther)
		{
			Vector2D[] otherPoints = other.GetControlPoints();
			MapPoint point = Vector2D.ToMapPoint(otherPoints[0]);
			MapPoint nearest;
			double distance = this.GetDistanceToPoint(point, out nearest);
			pointOnThis = Vector2D.FromMapPoint(nearest);
			pointOnOther = otherPoints[0];
			int degree = this.GetDegree();
			point = MapPointBuilderEx.CreateMapPoint(otherPoints[degree].X, otherPoints[degree].Y, null);
			double candidate = this.GetDistanceToPoint(point, out nearest);
			if (distance > candidate)
			{
				distance = candidate;
				pointOnThis = Vector2D.FromMapPoint(nearest);
				pointOnOther = otherPoints[degree];
			}
			Vector2D[] ownPoints = this.GetControlPoints();
			point = MapPointBuilderEx.CreateMapPoint(ownPoints[0].X, ownPoints[0].Y, null);
			candidate = other.GetDistanceToPoint(point, out nearest);
			if (distance > candidate)
			{
				distance = candidate;
				pointOnOther = Vector2D.FromMapPoint(nearest);
				pointOnThis = ownPoints[0];
			}
			point = MapPointBuilderEx.CreateMapPoint(ownPoints[degree].X, ownPoints[degree].Y, null);
			candidate = other.GetDistanceToPoint(point, out nearest);
			if (distance > candidate)
			{
				distance = candidate;
				pointOnOther = Vector2D.FromMapPoint(nearest);
				pointOnThis = ownPoints[degree];
			}
			// Refinement only ever lowers distance, so the endpoint seed is an upper bound on the
			// result.
			RefineClosestDistance(this, other, ref distance, ref pointOnThis, ref pointOnOther);
			return distance;
		}

		/// <summary>
		/// Gives a new BezierCurve its own segment, so that splitting the copy cannot alter the
		/// caller's curve.
		/// </summary>
		private static CubicBezierSegment CopySegment(CubicBezierSegment source)
		{
			return CubicBezierBuilderEx.CreateCubicBezierSegment(source, null);
		}

		/// <summary>
		/// Branch-and-bound search: a pair of sub-curves is dropped when its envelope gap or the
		/// side test shows it cannot beat the current best. If either curve is flat it is treated
		/// as its chord, and otherwise both are halved and all four pairings are recursed.
		/// </summary>
		private static void RefineClosestDistance(BezierCurve first, BezierCurve second, ref double distance, ref Vector2D firstPoint, ref Vector2D secondPoint)
		{
			Envelope firstExtent = PolylineBuilderEx.CreatePolyline(first.segment, null).Extent;
			Envelope secondExtent = PolylineBuilderEx.CreatePolyline(second.segment, null).Extent;
			// A NaN gap from an empty envelope compares false here, so that pair falls through to
			// the next tests.
			if (GetEnvelopeDistance(firstExtent, secondExtent) >= distance)
			{
				return;
			}
			if (AreSeparated(first, second, distance))
			{
				return;
			}
			int degree = first.GetDegree();
			Vector2D[] points = first.GetControlPoints();
			if (first.IsFlat())
			{
				double lineDistance = GeometryMath.DistanceToLine(second, points[0], points[degree], ref firstPoint, ref secondPoint);
				if (distance > lineDistance)
				{
					distance = lineDistance;
				}
				return;
			}
			points = second.GetControlPoints();
			if (second.IsFlat())
			{
				double lineDistance = GeometryMath.DistanceToLine(first, points[0], points[degree], ref firstPoint, ref secondPoint);
				if (distance > lineDistance)
				{
					distance = lineDistance;
				}
				return;
			}
			// Tails get their content from SplitInHalf as well; the copied segment only gives each
			// of them a separate object to overwrite.
			BezierCurve firstTail = new BezierCurve(CopySegment(first.segment));
			BezierCurve firstHead = new BezierCurve(CopySegment(first.segment));
			BezierCurve secondTail = new BezierCurve(CopySegment(second.segment));
			BezierCurve secondHead = new BezierCurve(CopySegment(second.segment));
			SplitInHalf(firstHead, firstTail);
			SplitInHalf(secondHead, secondTail);
			RefineClosestDistance(firstHead, secondHead, ref distance, ref firstPoint, ref secondPoint);
			RefineClosestDistance(firstHead, secondTail, ref distance, ref firstPoint, ref secondPoint);
			RefineClosestDistance(firstTail, secondHead, ref distance, ref firstPoint, ref secondPoint);
			RefineClosestDistance(firstTail, secondTail, ref distance, ref firstPoint, ref secondPoint);
		}

		/// <summary>
		/// De Casteljau subdivision at t = 0.5: first keeps [P0, m01, m012, mid] and second
		/// receives [mid, m123, m23, P3], where each m is a midpoint of the level above.
		/// </summary>
		private static void SplitInHalf(BezierCurve first, BezierCurve second)
		{
			int degree = first.GetDegree();
			Vector2D[] left = first.GetControlPoints();
			Vector2D[] right = new Vector2D[4];
			right[degree] = left[degree];
			// Each level writes the saved value back one slot behind, so left keeps the leading
			// edge of every level while right collects the trailing edge from the end backwards.
			for (int level = 1; level <= degree; level++)
			{
				Vector2D midpoint = left[level - 1];
				for (int i = level; i <= degree; i++)
				{
					Vector2D previous = midpoint;
					midpoint = (left[i - 1] + left[i]) * 0.5;
					left[i - 1] = previous;
				}
				right[degree - level] = midpoint;
				left[degree] = midpoint;
			}
			first.segment = CubicBezierBuilderEx.CreateCubicBezierSegment(Vector2D.ToMapPoint(left[0]), Vector2D.ToMapPoint(left[1]), Vector2D.ToMapPoint(left[2]), Vector2D.ToMapPoint(left[3]), null);
			first.controlPoints = left;
			second.segment = CubicBezierBuilderEx.CreateCubicBezierSegment(Vector2D.ToMapPoint(right[0]), Vector2D.ToMapPoint(right[1]), Vector2D.ToMapPoint(right[2]), Vector2D.ToMapPoint(right[3]), null);
			second.controlPoints = right;
		}

		/// <summary>
		/// Per axis the gap is zero when the ranges overlap, otherwise the space between them; for
		/// gaps of 3 and 4 the result is 5.
		/// </summary>
		private static double GetEnvelopeDistance(Envelope first, Envelope second)
		{
			if (IsEmpty(first))
			{
				return double.NaN;
			}
			double dx = 0.0;
			if (first.XMin > second.XMax)
			{
				dx = first.XMin - second.XMax;
			}
			else if (first.XMax < second.XMin)
			{
				dx = first.XMax - second.XMin;
			}
			double dy = 0.0;
			if (first.YMin > second.YMax)
			{
				dy = first.YMin - second.YMax;
			}
			else if (first.YMax < second.YMin)
			{
				dy = first.YMax - second.YMin;
			}
			return Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>
		/// An empty envelope is detected from a NaN XMin.
		/// </summary>
		private static bool IsEmpty(Envelope envelope)
		{
			return double.IsNaN(envelope.XMin);
		}

		/// <summary>
		/// Tests the chord of each curve in turn as a separating line. The curve's own bulge beyond
		/// the chord is measured from its extreme points, and the other curve from its endpoints
		/// and extreme points. If the other curve lies wholly on one side and is at least distance
		/// further out than that bulge, no closer pair can exist.
		/// </summary>
		private static bool AreSeparated(BezierCurve first, BezierCurve second, double distance)
		{
			int degree = first.GetDegree();
			Vector2D[] firstPoints = first.GetControlPoints();
			double epsilon = 1E-12;
			Vector2D chord = firstPoints[degree] - firstPoints[0];
			// A closed or collapsed chord gives no line to measure against, so no separation is
			// claimed.
			if (chord.Length <= epsilon)
			{
				return false;
			}
			Vector2D[] secondPoints = second.GetControlPoints();
			chord = secondPoints[degree] - secondPoints[0];
			if (chord.Length <= epsilon)
			{
				return false;
			}
			// A curve whose polygon has collapsed is a single point, so a point-to-curve distance
			// settles the question.
			if (first.GetControlPolygonLength() <= epsilon)
			{
				MapPoint point = Vector2D.ToMapPoint(firstPoints[0]);
				MapPoint nearest;
				return second.GetDistanceToPoint(point, out nearest) >= distance;
			}
			if (second.GetControlPolygonLength() <= epsilon)
			{
				MapPoint point = Vector2D.ToMapPoint(secondPoints[0]);
				MapPoint nearest;
				return first.GetDistanceToPoint(point, out nearest) >= distance;
			}
			Vector2D[] hull = new Vector2D[4];
			double ownMaxFirstSide = 0.0;
			double ownMaxSecondSide = 0.0;
			double otherMaxFirstSide = 0.0;
			double otherMaxSecondSide = 0.0;
			double minFirstSide = 0.0;
			double minSecondSide = 0.0;
			int count = first.FindParameters(firstPoints[degree] - firstPoints[0], hull);
			MeasureSideDistances(firstPoints[0], firstPoints[degree], count, hull, ref ownMaxFirstSide, ref ownMaxSecondSide, ref minFirstSide, ref minSecondSide);
			hull[0] = secondPoints[0];
			hull[1] = secondPoints[degree];
			Vector2D[] extrema = new Vector2D[2];
			// The other curve's endpoints fill slots 0 and 1 and its extreme points follow; the
			// first count entries of hull are measured.
			count = 2 + second.FindParameters(firstPoints[degree] - firstPoints[0], extrema);
			Array.Copy(extrema, 0, hull, 2, 2);
			MeasureSideDistances(firstPoints[0], firstPoints[degree], count, hull, ref otherMaxFirstSide, ref otherMaxSecondSide, ref minFirstSide, ref minSecondSide);
			// A value of -1 for minFirstSide means no point lay on the first side, so the other
			// curve sits entirely on the second side.
			if (minFirstSide < 0.0 && minSecondSide - ownMaxSecondSide >= distance)
			{
				return true;
			}
			if (minSecondSide < 0.0 && minFirstSide - ownMaxFirstSide >= distance)
			{
				return true;
			}
			count = second.FindParameters(secondPoints[degree] - secondPoints[0], hull);
			MeasureSideDistances(secondPoints[0], secondPoints[degree], count, hull, ref ownMaxFirstSide, ref ownMaxSecondSide, ref minFirstSide, ref minSecondSide);
			hull[0] = firstPoints[0];
			hull[1] = firstPoints[degree];
			count = 2 + first.FindParameters(secondPoints[degree] - secondPoints[0], extrema);
			Array.Copy(extrema, 0, hull, 2, 2);
			MeasureSideDistances(secondPoints[0], secondPoints[degree], count, hull, ref otherMaxFirstSide, ref otherMaxSecondSide, ref minFirstSide, ref minSecondSide);
			if (minFirstSide < 0.0 && minSecondSide - ownMaxSecondSide >= distance)
			{
				return true;
			}
			if (minSecondSide < 0.0 && minFirstSide - ownMaxFirstSide >= distance)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sorts the points by which side of the start-to-end line they fall on, using bits 2 and 4
		/// of the classification, and reports the farthest and nearest perpendicular distance on
		/// each side. A side with no points reports -1 as its minimum, and a point on the line
		/// forces both minimums to 0.
		/// </summary>
		private static void MeasureSideDistances(Vector2D start, Vector2D end, int count, Vector2D[] points, ref double maxFirstSide, ref double maxSecondSide, ref double minFirstSide, ref double minSecondSide)
		{
			double maxFirst = 0.0;
			double maxSecond = 0.0;
			double minFirst = double.PositiveInfinity;
			double minSecond = double.PositiveInfinity;
			for (int i = 0; i < count; i++)
			{
				Vector2D foot;
				GeometryMath.ProjectOntoLine(points[i], start, end, out foot, 3);
				Vector2D offset = points[i] - foot;
				double squaredDistance = offset.LengthSquared;
				int position = GeometryMath.ClassifyPoint(points[i], start, end, OutputFormatKind.Tolerant);
				if ((position & 2) != 0)
				{
					if (maxFirst < squaredDistance)
					{
						maxFirst = squaredDistance;
					}
					if (minFirst > squaredDistance)
					{
						minFirst = squaredDistance;
					}
				}
				else if ((position & 4) != 0)
				{
					if (maxSecond < squaredDistance)
					{
						maxSecond = squaredDistance;
					}
					if (minSecond > squaredDistance)
					{
						minSecond = squaredDistance;
					}
				}
				else if ((position & 1) != 0)
				{
					minFirst = (minSecond = 0.0);
				}
			}
			maxFirstSide = Math.Sqrt(maxFirst);
			maxSecondSide = Math.Sqrt(maxSecond);
			minFirstSide = (double.IsPositiveInfinity(minFirst) ? (-1.0) : Math.Sqrt(minFirst));
			minSecondSide = (double.IsPositiveInfinity(minSecond) ? (-1.0) : Math.Sqrt(minSecond));
		}

		/// <summary>
		/// A curve counts as flat when its polygon has collapsed, or when its farthest points on
		/// both sides of the chord together lie within 1e-12 of it. A curve that returns to its
		/// start point is never flat.
		/// </summary>
		private bool IsFlat()
		{
			double tolerance = 1E-12;
			if (this.GetControlPolygonLength() <= tolerance)
			{
				return true;
			}
			int degree = this.GetDegree();
			if (this.controlPoints[0] == this.controlPoints[degree])
			{
				return false;
			}
			double maxFirstSide = 0.0;
			double maxSecondSide = 0.0;
			double minSide = 0.0;
			if (degree != 3)
			{
				MeasureSideDistances(this.controlPoints[0], this.controlPoints[degree], degree - 1, this.controlPoints, ref maxFirstSide, ref maxSecondSide, ref minSide, ref minSide);
			}
			else
			{
				Vector2D[] extrema = new Vector2D[2];
				int count = this.FindParameters(this.controlPoints[degree] - this.controlPoints[0], extrema);
				MeasureSideDistances(this.controlPoints[0], this.controlPoints[degree], count, extrema, ref maxFirstSide, ref maxSecondSide, ref minSide, ref minSide);
			}
			return maxFirstSide + maxSecondSide <= tolerance;
		}
	}
}
