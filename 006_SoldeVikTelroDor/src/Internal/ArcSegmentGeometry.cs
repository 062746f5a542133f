/*
 * Wraps one circular arc segment and answers geometric questions about it: whether a direction
 * from its center falls inside its sweep, where a point sits along it as a sweep ratio, which
 * point lies at a given ratio or length, and where a line crosses it. It also measures how close
 * the arc comes to lines, other circular arcs and cubic Bezier curves. The center and end points
 * are read from the segment once in the constructor and reused by every method. Distances to
 * points go through the ArcGIS geometry engine, and the arc-to-arc and arc-to-curve searches
 * combine those with end-point checks and Intersect. An int flags argument runs through
 * GetParameter, AngleToParameter, EvaluatePoint and Intersect: bit 1 allows results before the
 * start and bit 2 allows results past the end, along the end tangents.
 */
using System;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
	// Circular arc geometry used for distance, containment and intersection tests.
	internal sealed class ArcSegmentGeometry
	{
		/// <summary>
		/// The wrapped segment. The cast in the constructor throws InvalidCastException for any
		/// segment that is not an EllipticArcSegment, so callers must check the segment type first,
		/// as GetDistanceToSegment does before building a second instance.
		/// </summary>
		private readonly EllipticArcSegment arc;

		// Cache the center, start and end points.
		private Vector2D center;
		private Vector2D startPoint;
		private Vector2D endPoint;

		public ArcSegmentGeometry(Segment segment)
		{
			arc = (EllipticArcSegment)segment;
			// Center, start and end are converted to Vector2D once here. Later comparisons use
			// these cached values, while GetRadius and the angle queries still read the segment on
			// each call.
			Coordinate2D centerCoordinate = SingletonHolder1424.GetCenterCoordinate(arc);
			center = SingletonHolder0614.FromCoordinate(centerCoordinate);
			startPoint = SingletonHolder0614.FromCoordinate(SingletonHolder1014.GetStartCoordinate(arc));
			endPoint = SingletonHolder0614.FromCoordinate(SingletonHolder1024.GetEndCoordinate(arc));
		}

		public Vector2D GetCenter()
		{
			return center;
		}

		public double GetRadius()
		{
			return SingletonHolder1434.GetRadius(arc);
		}

		public Vector2D GetStartPoint()
		{
			return startPoint;
		}

		public Vector2D GetEndPoint()
		{
			return endPoint;
		}

		public bool IsZeroSweep()
		{
			return AbsoluteValueHelper.Abs(SingletonHolder1444.GetCentralAngle(arc)) < 1e-12;
		}

		public bool IsMinorArc()
		{
			// Sweeps up to and including π count as minor in either direction, so a half circle
			// returns true.
			return AbsoluteValueHelper.Abs(SingletonHolder1444.GetCentralAngle(arc)) <= Math.PI;
		}

		public bool ContainsPoint(Vector2D point, bool compareEnds)
		{
			// A point at the center has no defined direction, so it is accepted before the angle
			// test.
			if (SingletonHolder0724.AreEqual(point, center))
				return true;
			// Only the direction from the center is tested, not the distance, so any point inside
			// the arc's wedge counts whether it is near or far. Bit 1 of ClassifyAngle carries the
			// answer; compareEnds only affects bit 2, which is ignored here.
			return (ClassifyAngle(CoordinateScaler.nvc(point.Y - center.Y, point.X - center.X), compareEnds) & 1) != 0;
		}

		// Brings the angle relative to the start angle into the sweep direction of the arc.
		private double NormalizeAngle(double angle)
		{
			double angleEps = 1e-08;
			// After the start angle is subtracted, a counter-clockwise arc gets its offset wrapped
			// into [0, 2π) and a clockwise arc into (-2π, 0], so the result can be divided by the
			// signed central angle. Example: counter-clockwise, start 3.0, angle -3.0 gives -6.0,
			// which wraps to 0.283.
			angle -= ArcStartAngleReader.GetStartAngle(arc);
			// Offsets within 1e-8 of zero snap to exactly zero, so a point at the start does not
			// wrap to a full turn.
			if (AbsoluteValueHelper.Abs(angle) < angleEps)
				angle = 0d;

			if (SingletonHolder1464.IsCounterClockwise(arc))
			{
				if (angle < 0d)
					angle += 2 * Math.PI;
			}
			else if (angle > 0d)
			{
				angle -= 2 * Math.PI;
			}

			double centralAngle = SingletonHolder1444.GetCentralAngle(arc);
			// An offset within 1e-8 of the sweep snaps to the central angle, so AngleToParameter
			// yields exactly 1 at the end.
			if (AbsoluteValueHelper.Abs(angle - centralAngle) < angleEps)
				angle = centralAngle;
			return angle;
		}

		public double GetDistanceTo(MapPoint point, out MapPoint nearestPoint)
		{
			// AsRatio only shapes distanceAlongCurve, which is discarded; the return value is the
			// distance from the curve.
			double distanceAlongCurve = 0d, distanceFromCurve = 0d;
			LeftOrRightSide side = default(LeftOrRightSide);
			// The arc is wrapped in a polyline so the geometry engine's point query can be used,
			// and NoExtension keeps the nearest point on the arc itself.
			Polyline polyline = SegmentProjector.CreatePolyline(arc, null);
			nearestPoint = PolylineMeasurer.QueryPointAndDistance(SpatialReferenceProvider.GetConfiguredContext(), polyline,
				SegmentExtensionType.NoExtension, point, AsRatioOrLength.AsRatio,
				ref distanceAlongCurve, ref distanceFromCurve, ref side);
			return distanceFromCurve;
		}

		public double GetDistanceToSegment(Segment segment)
		{
			// These outputs are only scratch for the shared helpers; this method reports the
			// distance alone.
			Vector2D point = default(Vector2D), otherPoint = default(Vector2D);
			switch (SingletonHolder0804.Invoke(segment))
			{
				case SegmentType.Line:
					return SingletonHolder0824.Invoke(SingletonHolder0814.Invoke(segment), arc);
				case SegmentType.EllipticArc:
					// A circular arc gets a second ArcSegmentGeometry. A non-circular one goes to
					// GetDistanceToEllipticArc, which returns NaN.
					if (SingletonHolder0834.Invoke(segment as EllipticArcSegment))
						return GetDistanceToArc(new ArcSegmentGeometry(segment), ref point, ref otherPoint);
					return GetDistanceToEllipticArc(SingletonHolder0864.CreateEllipticArcAnalyzer(segment), ref point, ref otherPoint);
				case SegmentType.Bezier:
					return GetDistanceToBezier(SingletonHolder0884.wps(segment), ref point, ref otherPoint);
				// Any other segment type reports a distance of 0.
				default:
					return 0d;
			}
		}

		public void CalculateClosestPoints(Segment segment, ref Vector2D point, ref Vector2D otherPoint)
		{
			switch (SingletonHolder0804.Invoke(segment))
			{
				case SegmentType.Line:
					// otherPoint is passed before point here, reversing the order used in the
					// other cases, to match the line-then-arc argument order.
					SingletonHolder1504.CalculateClosestPoints(SingletonHolder0814.Invoke(segment), arc, ref otherPoint, ref point);
					return;
				case SegmentType.EllipticArc:
					if (SingletonHolder0834.Invoke((EllipticArcSegment)segment))
					{
						GetDistanceToArc(new ArcSegmentGeometry(segment), ref point, ref otherPoint);
						return;
					}
					GetDistanceToEllipticArc(SingletonHolder0864.CreateEllipticArcAnalyzer(segment), ref point, ref otherPoint);
					return;
				case SegmentType.Bezier:
					GetDistanceToBezier(SingletonHolder0884.wps(segment), ref point, ref otherPoint);
					return;
				// Unknown segment types leave both points unchanged.
				default:
					return;
			}
		}

		// Non-circular elliptic arcs are not supported.
		private double GetDistanceToEllipticArc(EllipticArcAnalyzer ellipticArc, ref Vector2D point, ref Vector2D otherPoint)
		{
			point.X = double.NaN;
			otherPoint.X = double.NaN;
			return double.NaN;
		}

		private double GetDistanceToBezier(CubicBezierCurve curve, ref Vector2D point, ref Vector2D curvePoint)
		{
			MapPoint nearest = null;
			// With a NaN center no distance is computed: NaN is returned and both outputs are left
			// untouched.
			if (SingletonHolder1514.IsNaN(ref center))
				return double.NaN;

			double distance;
			Coordinate2D centerCoordinate;
			// When start and end coincide, the curve's distance to the arc's center is returned,
			// with the arc's start as the near point.
			if (SingletonHolder0724.AreEqual(startPoint, endPoint))
			{
				centerCoordinate = SingletonHolder1424.GetCenterCoordinate(arc);
				distance = SingletonHolder1224.wsi(curve, SingletonHolder1524.ToMapPoint(ref centerCoordinate, null), ref nearest);
				point = startPoint;
				curvePoint = SingletonHolder0644.FromMapPoint(nearest);
				return distance;
			}

			// An arc that the degenerate test accepts is measured as its chord from start to end.
			if (IsZeroSweep())
				return SingletonHolder1294.wsw(curve, startPoint, endPoint, ref point, ref curvePoint);

			// The minimum is searched over five candidates: the curve's first and last control
			// points measured to the arc, the arc's two end points measured to the curve, and the
			// curve point nearest the arc's center. The first candidate seeds the minimum, and
			// each later one replaces it only when strictly smaller.
			Vector2D[] controlPoints = curve.GetControlPoints();
			int lastIndex = SingletonHolder1274.wss(curve);

			MapPoint candidate = SingletonHolder1184.ToMapPoint(controlPoints[0]);
			double minimumDistance = GetDistanceTo(candidate, out nearest);
			curvePoint = controlPoints[0];
			point = SingletonHolder0644.FromMapPoint(nearest);

			candidate = SingletonHolder1184.ToMapPoint(controlPoints[lastIndex]);
			distance = GetDistanceTo(candidate, out nearest);
			if (distance < minimumDistance)
			{
				minimumDistance = distance;
				curvePoint = controlPoints[lastIndex];
				point = SingletonHolder0644.FromMapPoint(nearest);
			}

			candidate = SingletonHolder1184.ToMapPoint(startPoint);
			distance = SingletonHolder1224.wsi(curve, candidate, ref nearest);
			if (distance < minimumDistance)
			{
				minimumDistance = distance;
				point = startPoint;
				curvePoint = SingletonHolder0644.FromMapPoint(nearest);
			}

			candidate = SingletonHolder1184.ToMapPoint(endPoint);
			distance = SingletonHolder1224.wsi(curve, candidate, ref nearest);
			if (distance < minimumDistance)
			{
				minimumDistance = distance;
				point = endPoint;
				curvePoint = SingletonHolder0644.FromMapPoint(nearest);
			}

			// If the curve point nearest the center lies in a direction within the sweep, its
			// distance to the circle is the gap between its distance to the center and the radius.
			// Example: with radius 5, a curve point 7 from the center gives 2, and one 3 from the
			// center also gives 2.
			centerCoordinate = SingletonHolder1424.GetCenterCoordinate(arc);
			candidate = SingletonHolder1524.ToMapPoint(ref centerCoordinate, null);
			distance = SingletonHolder1224.wsi(curve, candidate, ref nearest);
			Vector2D candidatePoint = SingletonHolder0644.FromMapPoint(nearest);
			double radius = SingletonHolder1434.GetRadius(arc);
			if (ContainsPoint(candidatePoint, false))
			{
				distance = distance > radius ? distance - radius : radius - distance;
				if (minimumDistance > distance)
				{
					minimumDistance = distance;
					GetDistanceTo(SingletonHolder1184.ToMapPoint(candidatePoint), out nearest);
					point = SingletonHolder0644.FromMapPoint(nearest);
					curvePoint = candidatePoint;
				}
			}
			return minimumDistance;
		}

		// Bit 1: the angle lies within the sweep of the arc.
		// Bit 2: the angle is closer to the start than to the end.
		private int ClassifyAngle(double angle, bool compareEnds)
		{
			// Example: counter-clockwise, start 0, sweep 1.571, angle 0.5. fromStart is 0.5 and
			// fromEnd is -1.071, which is below the margin, so bit 1 is set. Since 0.5 < 1.071,
			// bit 2 is also set, giving 3.
			int result = 0;
			bool counterClockwise = SingletonHolder1464.IsCounterClockwise(arc);
			double startAngle = ArcStartAngleReader.GetStartAngle(arc);
			double centralAngle = SingletonHolder1444.GetCentralAngle(arc);
			double fromStart = angle - startAngle;
			double fromEnd;

			if (counterClockwise)
			{
				// Counter-clockwise offsets are wrapped into [0, 2π), with a 1e-12 margin so an
				// angle a hair before the start still counts as the start. The angle is inside
				// when the offset does not exceed the sweep.
				if (fromStart < -1e-12)
					fromStart += 2 * Math.PI;
				fromEnd = fromStart - centralAngle;
				if (fromEnd < 1e-12)
					result = 1;
			}
			else
			{
				// Clockwise offsets are wrapped into (-2π, 0]. Inside then means fromStart is no
				// lower than the central angle, which this test expects to be negative for a
				// clockwise arc.
				if (fromStart > 1e-12)
					fromStart -= 2 * Math.PI;
				fromEnd = fromStart - centralAngle;
				if (fromEnd >= -1e-12)
					result = 1;
			}

			if (compareEnds)
			{
				// Both offsets are folded into [0, π], so the nearer end is judged the shorter way
				// round the circle, even for angles outside the sweep.
				fromStart = AbsoluteValueHelper.Abs(fromStart);
				if (fromStart > Math.PI)
					fromStart = 2 * Math.PI - fromStart;
				fromEnd = AbsoluteValueHelper.Abs(fromEnd);
				if (fromEnd > Math.PI)
					fromEnd = 2 * Math.PI - fromEnd;
				if (fromStart < fromEnd)
					result |= 2;
			}
			return result;
		}

		private double GetDistanceToArc(ArcSegmentGeometry other, ref Vector2D point, ref Vector2D otherPoint)
		{
			// If either center is NaN, NaN is returned without touching the outputs.
			if (SingletonHolder1514.IsNaN(ref center))
				return double.NaN;
			if (SingletonHolder1514.IsNaN(ref other.center))
				return double.NaN;

			Vector2D[] points = new Vector2D[2];
			Vector2D[] otherPoints = new Vector2D[2];
			int otherCount = 0;
			// For two circles the closest and farthest points lie on the line through both
			// centers, so each arc is cut with that line, with no extension bits. This arc uses
			// line type 3 and the other uses line type 1, and the other arc is only cut when this
			// one had crossings.
			int count = (int)Intersect(0, center, other.center, 3, points).Left;
			if (count != 0)
				otherCount = (int)other.Intersect(0, center, other.center, 1, otherPoints).Left;

			// The minimum stays at double.MaxValue when the center line misses either arc, and
			// then the end-point checks below decide alone.
			double minimumDistance = double.MaxValue;
			if (count != 0 && otherCount != 0)
			{
				// All pairs are compared by squared length, and the square root is taken once
				// after the loops.
				for (int i = 0; i < count; i++)
				{
					for (int j = 0; j < otherCount; j++)
					{
						Vector2D difference = SingletonHolder1094.Subtract(points[i], otherPoints[j]);
						double squaredDistance = SingletonHolder1394.LengthSquared(ref difference);
						if (minimumDistance > squaredDistance)
						{
							minimumDistance = squaredDistance;
							point = points[i];
							otherPoint = otherPoints[j];
						}
					}
				}
				minimumDistance = SingletonHolder0392.rsj(minimumDistance);
			}

			MapPoint nearest;
			// Each end point of one arc is then measured to the other arc through the geometry
			// engine, to cover a closest pair that sits at an arc end rather than on the center
			// line. A candidate replaces the minimum only when strictly smaller.
			MapPoint candidate = SingletonHolder1184.ToMapPoint(other.startPoint);
			double distance = GetDistanceTo(candidate, out nearest);
			if (minimumDistance > distance)
			{
				minimumDistance = distance;
				point = SingletonHolder0644.FromMapPoint(nearest);
				otherPoint = SingletonHolder0644.FromMapPoint(candidate);
			}

			candidate = SingletonHolder1184.ToMapPoint(other.endPoint);
			distance = GetDistanceTo(candidate, out nearest);
			if (minimumDistance > distance)
			{
				minimumDistance = distance;
				point = SingletonHolder0644.FromMapPoint(nearest);
				otherPoint = SingletonHolder0644.FromMapPoint(candidate);
			}

			candidate = SingletonHolder1184.ToMapPoint(startPoint);
			distance = other.GetDistanceTo(candidate, out nearest);
			if (minimumDistance > distance)
			{
				minimumDistance = distance;
				point = SingletonHolder0644.FromMapPoint(candidate);
				otherPoint = SingletonHolder0644.FromMapPoint(nearest);
			}

			candidate = SingletonHolder1184.ToMapPoint(endPoint);
			distance = other.GetDistanceTo(candidate, out nearest);
			if (minimumDistance > distance)
			{
				minimumDistance = distance;
				point = SingletonHolder0644.FromMapPoint(candidate);
				otherPoint = SingletonHolder0644.FromMapPoint(nearest);
			}
			return minimumDistance;
		}

		// Position of the point along the arc as a ratio of the sweep.
		private double GetParameter(Vector2D point, int flags)
		{
			// The end points are read from the segment here rather than from the cached fields.
			Vector2D start = SingletonHolder0644.FromMapPoint(EndPointAccessor.ntu(arc));
			Vector2D end = SingletonHolder0644.FromMapPoint(SegmentEndPointReader.ntw(arc));
			// An arc that the degenerate test accepts is parameterised as a line from start to
			// end.
			if (IsZeroSweep())
				return SingletonHolder1594.GetLineParameter(point, start, end, flags);

			double tolerance = 1e-12;
			Coordinate2D centerCoordinate = SingletonHolder1424.GetCenterCoordinate(arc);
			Vector2D arcCenter = SingletonHolder0644.FromMapPoint(SingletonHolder1524.ToMapPoint(ref centerCoordinate, null));
			// Coincident end points give no usable sweep, so every point maps to 0.
			if (SingletonHolder0724.AreEqual(start, end))
				return 0d;

			Vector2D offset = SingletonHolder1094.Subtract(point, arcCenter);
			// A point at the center has no direction and also maps to 0.
			if (SingletonHolder1154.Length(ref offset) <= tolerance)
				return 0d;

			// For a full circle whose chord is within tolerance, the classification of the point
			// decides. An accepted classification maps to 0; otherwise the flags choose NaN,
			// MaxValue or MinValue, as AngleToParameter does for a zero sweep.
			if (SingletonHolder1604.IsFullCircle(this))
			{
				Vector2D chord = SingletonHolder1094.Subtract(start, end);
				if (SingletonHolder1154.Length(ref chord) <= tolerance)
				{
					int classification = SingletonHolder1164.Classify(point, arcCenter, start, default(Layout));
					if ((classification & 1) != 0 && (classification & 128) == 0)
						return 0d;
					if ((flags & 3) == 0)
						return double.NaN;
					if ((flags & 3) == 3)
						return (classification & 4) != 0 ? double.MaxValue : double.MinValue;
					return (flags & 2) != 0 ? double.MaxValue : double.MinValue;
				}
			}
			// In every other case the direction from the center is turned into a sweep ratio.
			return AngleToParameter(CoordinateScaler.nvc(point.Y - arcCenter.Y, point.X - arcCenter.X), flags);
		}

		private double AngleToParameter(double angle, int flags)
		{
			// The angle is first brought into (-π, π], so that the single 2π wrap in
			// NormalizeAngle is enough.
			if (angle <= -Math.PI)
				angle += 2 * Math.PI;
			else if (angle > Math.PI)
				angle -= 2 * Math.PI;

			angle = NormalizeAngle(angle);
			double centralAngle = SingletonHolder1444.GetCentralAngle(arc);
			// A zero sweep has no ratio. The start direction maps to 0. Any other direction gives
			// NaN without flags, or MaxValue or MinValue by flag; with both bits set, an offset up
			// to π picks MaxValue.
			if (centralAngle == 0d)
			{
				if (angle == 0d)
					return 0d;
				if ((flags & 3) == 0)
					return double.NaN;
				if ((flags & 1) != 0 && (flags & 2) != 0)
					return AbsoluteValueHelper.Abs(angle) <= Math.PI ? double.MaxValue : double.MinValue;
				return (flags & 2) != 0 ? double.MaxValue : double.MinValue;
			}

			// Dividing by the signed sweep gives 0 at the start and 1 at the end in either
			// direction. Values within 1e-12 of those snap to them, and anything below the
			// tolerance, negatives included, becomes 0.
			double parameter = angle / centralAngle;
			double tolerance = 1e-12;
			if (parameter < tolerance)
				parameter = 0d;
			if (AbsoluteValueHelper.Abs(parameter - 1d) < tolerance)
				parameter = 1d;
			// Ratios up to 1 are returned as they are. Larger ratios are also returned unchanged
			// when only bit 2 is set, since the point then reads as lying past the end.
			if (parameter <= 1d || ((flags & 1) == 0 && (flags & 2) != 0))
				return parameter;

			if ((flags & 3) == 0)
				return double.NaN;
			// beforeStart reads the same angle the other way round, as a negative ratio before the
			// start, and with both bits set the smaller overshoot wins. Example: a
			// counter-clockwise sweep of π/2 and an offset of 3π/2 give parameter 3 and
			// beforeStart (3π/2 - 2π)/(π/2) = -1; since 1 < 2, -1 is returned.
			double beforeStart = (AbsoluteValueHelper.Abs(angle) - 2 * Math.PI) / AbsoluteValueHelper.Abs(centralAngle);
			if ((flags & 1) != 0 && (flags & 2) == 0)
				return beforeStart;
			return -beforeStart < parameter - 1d ? beforeStart : parameter;
		}

		/// <summary>
		/// Works on a UIntRect whose Left is the point count and whose Top holds one flag bit per
		/// point. Points within 1e-12 of each other are merged, then the array is compacted and
		/// both fields are rewritten to match.
		/// </summary>
		private void RemoveDuplicatePoints(ref UIntRect result, Vector2D[] points)
		{
			PointOrderComparer comparer = new PointOrderComparer();
			if (result.Left < 2u)
				return;

			// A sorted copy puts near-equal points side by side, ordered by X with tolerance and
			// then by Y, so each point only needs comparing with the last one kept.
			Vector2D[] sorted = new Vector2D[(int)result.Left];
			int[] order = new int[sorted.Length];
			for (int i = 0; i < result.Left; i++)
			{
				sorted[i] = points[i];
				order[i] = i;
			}

			comparer.Tolerance = 1e-12;
			Array.Sort(sorted, order, System.Collections.Generic.Comparer<Vector2D>.Create(comparer.ComparePoints));

			bool removed = false;
			int kept = 0;
			for (int i = 1; i < result.Left; i++)
			{
				Vector2D difference = SingletonHolder1094.Subtract(sorted[i], sorted[kept]);
				if (SingletonHolder1154.Length(ref difference) <= comparer.Tolerance)
				{
					bool currentFlag = (result.Top >> order[i] & 1u) != 0u;
					bool keptFlag = (result.Top >> order[kept] & 1u) != 0u;
					removed = true;
					// Of two merged points the earlier is dropped and the later kept, unless only
					// the earlier carries a flag bit, in which case the earlier stays. A dropped
					// point is marked by setting it to NaN.
					bool keepPrevious = currentFlag != keptFlag && keptFlag;
					if (keepPrevious)
					{
						SingletonHolder1634.SetNaN(ref points[order[i]]);
					}
					else
					{
						SingletonHolder1634.SetNaN(ref points[order[kept]]);
						kept = i;
					}
				}
				else
				{
					kept = i;
				}
			}

			if (!removed)
				return;

			// Compaction moves each surviving point down to the next free slot and carries its
			// flag bit with it, then clears bits beyond the new count. Example: three points with
			// the middle one NaN and Top 0b100 end as two points with Top 0b10.
			int count = 0;
			for (int i = 0; i < result.Left; i++)
			{
				if (!SingletonHolder1514.IsNaN(ref points[i]))
				{
					if (count < i)
					{
						points[count] = points[i];
						if ((result.Top >> i & 1u) != 0u)
							result.Top |= 1u << count;
						else
							result.Top &= ~(1u << count);
					}
					count++;
				}
			}
			result.Top &= (1u << count) - 1u;
			result.Left = (uint)count;
		}

		// Point at the given position along the arc and a point offset along the tangent there.
		private void EvaluatePoint(int flags, double position, bool asRatio, double offset, ref Vector2D point, ref Vector2D tangentPoint)
		{
			// An arc that the degenerate test accepts is evaluated along its chord.
			if (IsZeroSweep())
			{
				EvaluateLinePoint(startPoint, endPoint, flags, position, asRatio, offset, ref point, ref tangentPoint);
				return;
			}

			double centralAngle = SingletonHolder1444.GetCentralAngle(arc);
			double startAngle = ArcStartAngleReader.GetStartAngle(arc);
			bool counterClockwise = SingletonHolder1464.IsCounterClockwise(arc);
			Vector2D direction;

			// With coincident end points and a ratio, the point stays at the start and only the
			// tangent direction moves with the ratio. With a length, the point moves along the
			// start tangent when the position is not positive and along the end tangent otherwise,
			// each clamped to zero unless its extension bit is set.
			if (SingletonHolder0724.AreEqual(startPoint, endPoint))
			{
				if (asRatio)
				{
					point = startPoint;
					if (position < 0d && (flags & 1) == 0)
						position = 0d;
					if (position > 1d && (flags & 2) == 0)
						position = 1d;
					double angle = startAngle + centralAngle * position;
					direction = default(Vector2D);
					direction.X = SingletonHolder0232.rrd(angle);
					direction.Y = SingletonHolder0222.rrb(angle);
					tangentPoint = SingletonHolder1094.Subtract(startPoint,
						SingletonHolder1134.Multiply(SingletonHolder1074.Perpendicular(direction, counterClockwise), offset));
					return;
				}
				if (position <= 0d)
				{
					if ((flags & 1) == 0)
						position = 0d;
					direction = default(Vector2D);
					direction.X = SingletonHolder0232.rrd(startAngle);
					direction.Y = SingletonHolder0222.rrb(startAngle);
					Vector2D tangent = SingletonHolder1074.Perpendicular(direction, counterClockwise);
					point = SingletonHolder1094.Subtract(startPoint, SingletonHolder1134.Multiply(tangent, position));
					tangentPoint = SingletonHolder1144.Add(point, SingletonHolder1134.Multiply(tangent, offset));
				}
				if (position > 0d)
				{
					if ((flags & 2) == 0)
						position = 0d;
					direction = default(Vector2D);
					direction.X = SingletonHolder0232.rrd(startAngle + centralAngle);
					direction.Y = SingletonHolder0222.rrb(startAngle + centralAngle);
					Vector2D tangent = SingletonHolder1074.Perpendicular(direction, counterClockwise);
					point = SingletonHolder1094.Subtract(endPoint, SingletonHolder1134.Multiply(tangent, position));
					tangentPoint = SingletonHolder1094.Subtract(point, SingletonHolder1134.Multiply(tangent, offset));
				}
				return;
			}

			// From here on position is a length and ratio a fraction, so the extensions below can
			// step whole lengths, and a zero arc length makes a length-based ratio 0. Example: arc
			// length 10 with ratio -0.2 gives position -2, placing the point 2 units out along the
			// start tangent when bit 1 is set.
			double length = SingletonHolder0412.GetArcLength(arc);
			double ratio;
			if (asRatio)
			{
				ratio = position;
				position *= length;
			}
			else
			{
				ratio = length > 0d ? position / length : 0d;
			}

			Coordinate2D centerCoordinate = SingletonHolder1424.GetCenterCoordinate(arc);
			Vector2D arcCenter = SingletonHolder0644.FromMapPoint(SingletonHolder1524.ToMapPoint(ref centerCoordinate, null));
			double radius = SingletonHolder1434.GetRadius(arc);
			double tolerance = 1e-12;
			Vector2D difference;

			// Extension before the start along the tangent.
			if (ratio < 0d && (flags & 1) != 0)
			{
				// The radius vector at the start is turned a quarter turn and divided by the
				// radius to give a unit tangent. Results within 1e-12 of the start snap to it
				// exactly.
				Vector2D tangent = SingletonHolder1134.Multiply(
					SingletonHolder1074.Perpendicular(SingletonHolder1094.Subtract(startPoint, arcCenter), counterClockwise), 1d / radius);
				point = SingletonHolder1094.Subtract(startPoint, SingletonHolder1134.Multiply(tangent, position));
				difference = SingletonHolder1094.Subtract(point, startPoint);
				if (SingletonHolder1154.Length(ref difference) <= tolerance)
					point = startPoint;
				tangentPoint = SingletonHolder1144.Add(point, SingletonHolder1134.Multiply(tangent, offset));
				return;
			}

			// Extension past the end along the tangent.
			if (ratio > 1d && (flags & 2) != 0)
			{
				// The end tangent uses the reversed radius vector, and the point moves past the
				// end by the overshoot, position minus length.
				Vector2D tangent = SingletonHolder1134.Multiply(
					SingletonHolder1074.Perpendicular(SingletonHolder1094.Subtract(arcCenter, endPoint), counterClockwise), 1d / radius);
				point = SingletonHolder1144.Add(endPoint, SingletonHolder1134.Multiply(tangent, position - length));
				difference = SingletonHolder1094.Subtract(point, endPoint);
				if (SingletonHolder1154.Length(ref difference) <= tolerance)
					point = endPoint;
				tangentPoint = SingletonHolder1144.Add(point, SingletonHolder1134.Multiply(tangent, offset));
				return;
			}

			// Without the matching bit, ratios outside [0, 1] are clamped to the nearest end.
			if (ratio < 0d && (flags & 1) == 0)
				ratio = 0d;
			if (ratio > 1d && (flags & 2) == 0)
				ratio = 1d;

			double pointAngle = startAngle + centralAngle * ratio;
			direction = default(Vector2D);
			direction.X = SingletonHolder0232.rrd(pointAngle);
			direction.Y = SingletonHolder0222.rrb(pointAngle);
			point = SingletonHolder1144.Add(arcCenter, SingletonHolder1134.Multiply(direction, radius));

			// Snapping to the cached end points lets callers compare results with them exactly,
			// despite rounding in the cosine and sine.
			difference = SingletonHolder1094.Subtract(point, startPoint);
			if (SingletonHolder1154.Length(ref difference) <= tolerance)
			{
				point = startPoint;
			}
			else
			{
				difference = SingletonHolder1094.Subtract(point, endPoint);
				if (SingletonHolder1154.Length(ref difference) <= tolerance)
					point = endPoint;
			}
			tangentPoint = SingletonHolder1094.Subtract(point,
				SingletonHolder1134.Multiply(SingletonHolder1074.Perpendicular(direction, counterClockwise), offset));
		}

		/// <summary>
		/// Evaluates a straight segment with the same conventions as EvaluatePoint; a zero-length
		/// segment has no direction, so both outputs become NaN. Position and offset are both
		/// turned into ratios of the length. Example: length 5, position 2 by length and offset 1
		/// give ratios 0.4 and 0.2, so the tangent point sits at ratio 0.6, 3 units from the start.
		/// </summary>
		private void EvaluateLinePoint(Vector2D from, Vector2D to, int flags, double position, bool asRatio, double offset,
			ref Vector2D point, ref Vector2D tangentPoint)
		{
			Vector2D direction = SingletonHolder1094.Subtract(to, from);
			double length = SingletonHolder1154.Length(ref direction);
			if (length == 0d)
			{
				SingletonHolder1634.SetNaN(ref point);
				SingletonHolder1634.SetNaN(ref tangentPoint);
				return;
			}

			if (!asRatio)
				position /= length;
			offset /= length;
			if (position < 0d && (flags & 1) == 0)
				position = 0d;
			if (position > 1d && (flags & 2) == 0)
				position = 1d;

			Vector2D delta = SingletonHolder1094.Subtract(to, from);
			point = SingletonHolder1144.Add(from, SingletonHolder1134.Multiply(delta, position));
			tangentPoint = SingletonHolder1144.Add(from, SingletonHolder1134.Multiply(delta, position + offset));
		}

		/// <summary>
		/// Intersects a line with the arc. Left returns the number of points written to result and
		/// Top holds one bit per point, copied from the circle-line test; Bottom and Right are set
		/// only by the tangent extension tests. Touch points at shared end points come first, then
		/// crossings that lie on the arc.
		/// </summary>
		private UIntRect Intersect(int flags, Vector2D lineStart, Vector2D lineEnd, int lineType, Vector2D[] result)
		{
			UIntRect intersection = default(UIntRect);
			if (IsZeroSweep())
			{
				intersection = SingletonHolder1664.IntersectLines(startPoint, endPoint, flags, lineStart, lineEnd, lineType, ref result[0]);
				return intersection;
			}

			// Scratch buffers: points collects results before copying, touchPoints holds the
			// end-point contacts, and circlePoints with circleParameters holds the raw circle
			// crossings.
			Vector2D[] points = new Vector2D[5];
			int count = 0;
			int touchCount = 0;
			Vector2D[] circlePoints = new Vector2D[2];
			Vector2D[] touchPoints = new Vector2D[2];
			double[] circleParameters = new double[2];
			double tolerance = 1e-12;
			Vector2D difference;

			// When start and end coincide, the arc is treated as a single point, counted only if
			// the line passes within 1e-12 of it.
			if (SingletonHolder0724.AreEqual(startPoint, endPoint))
			{
				SingletonHolder1384.GetClosestPointOnLine(startPoint, lineStart, lineEnd, ref points[0], lineType);
				difference = SingletonHolder1094.Subtract(points[0], startPoint);
				if (SingletonHolder1154.Length(ref difference) <= tolerance)
					count = 1;
			}
			else
			{
				// Line end points touching the arc end points.
				difference = SingletonHolder1094.Subtract(lineStart, startPoint);
				if (SingletonHolder1154.Length(ref difference) <= tolerance)
				{
					// A touch point is the midpoint of the two near-equal points, splitting their
					// small difference.
					touchPoints[touchCount] = SingletonHolder1134.Multiply(SingletonHolder1144.Add(lineStart, startPoint), 0.5);
					touchCount++;
				}
				else
				{
					difference = SingletonHolder1094.Subtract(lineStart, endPoint);
					if (SingletonHolder1154.Length(ref difference) <= tolerance)
					{
						touchPoints[touchCount] = SingletonHolder1134.Multiply(SingletonHolder1144.Add(lineStart, endPoint), 0.5);
						touchCount++;
					}
				}

				difference = SingletonHolder1094.Subtract(lineEnd, startPoint);
				if (SingletonHolder1154.Length(ref difference) <= tolerance)
				{
					// A touch from the line's end is skipped when it lies within tolerance of the
					// first touch.
					bool isNew = true;
					if (touchCount != 0)
					{
						difference = SingletonHolder1094.Subtract(touchPoints[0], lineEnd);
						isNew = SingletonHolder1154.Length(ref difference) > tolerance;
					}
					if (isNew)
					{
						touchPoints[touchCount] = SingletonHolder1134.Multiply(SingletonHolder1144.Add(lineEnd, startPoint), 0.5);
						touchCount++;
					}
				}
				else
				{
					difference = SingletonHolder1094.Subtract(lineEnd, endPoint);
					if (SingletonHolder1154.Length(ref difference) <= tolerance)
					{
						bool isNew = true;
						if (touchCount != 0)
						{
							difference = SingletonHolder1094.Subtract(touchPoints[0], lineEnd);
							isNew = SingletonHolder1154.Length(ref difference) > tolerance;
						}
						if (isNew)
						{
							touchPoints[touchCount] = SingletonHolder1134.Multiply(SingletonHolder1144.Add(lineEnd, endPoint), 0.5);
							touchCount++;
						}
					}
				}

				UIntRect crossings = SingletonHolder1674.IntersectCircleLine(center, SingletonHolder1434.GetRadius(arc),
					lineStart, lineEnd, lineType, circlePoints, circleParameters);
				double[] arcParameters = new double[2];
				// Each crossing is snapped to whichever line end, arc end or arc start lies within
				// 1e-12 and nearest. An arc-end snap fixes its ratio at 1 or 0, and the rest get a
				// ratio from GetParameter, which is NaN for crossings off the arc when no
				// extension bit is set.
				for (int i = 0; i < crossings.Left; i++)
				{
					bool snapped = false;
					difference = SingletonHolder1094.Subtract(circlePoints[i], lineStart);
					double nearest = SingletonHolder1154.Length(ref difference);
					if (nearest <= tolerance)
						circlePoints[i] = lineStart;

					difference = SingletonHolder1094.Subtract(circlePoints[i], lineEnd);
					double distance = SingletonHolder1154.Length(ref difference);
					if (distance <= tolerance && distance < nearest)
					{
						circlePoints[i] = lineEnd;
						nearest = distance;
					}

					difference = SingletonHolder1094.Subtract(circlePoints[i], endPoint);
					distance = SingletonHolder1154.Length(ref difference);
					if (distance <= tolerance && distance < nearest)
					{
						circlePoints[i] = endPoint;
						arcParameters[i] = 1d;
						nearest = distance;
						snapped = true;
					}

					difference = SingletonHolder1094.Subtract(circlePoints[i], startPoint);
					distance = SingletonHolder1154.Length(ref difference);
					if (distance <= tolerance && distance < nearest)
					{
						circlePoints[i] = startPoint;
						arcParameters[i] = 0d;
						nearest = distance;
						snapped = true;
					}

					if (!snapped)
						arcParameters[i] = GetParameter(circlePoints[i], flags);
				}

				int index;
				// Crossings within twice the tolerance of a touch point are dropped by marking
				// their ratio NaN, and their flag bit moves to the touch point's index so it is
				// kept.
				for (index = 0; index < touchCount; index++)
				{
					for (int j = 0; j < crossings.Left; j++)
					{
						if (!SingletonHolder1344.IsNaN(arcParameters[j]))
						{
							difference = SingletonHolder1094.Subtract(touchPoints[index], circlePoints[j]);
							if (SingletonHolder1154.Length(ref difference) <= 2d * tolerance)
							{
								arcParameters[j] = double.NaN;
								if ((crossings.Top >> j & 1u) != 0u)
									intersection.Top |= 1u << index;
							}
						}
					}
				}

				// The output order is touch points first, then surviving crossings, with each
				// crossing's bit placed at its new index.
				for (index = 0; index < touchCount; index++)
					points[index] = touchPoints[index];

				for (int j = 0; j < crossings.Left; j++)
				{
					if (!SingletonHolder1344.IsNaN(arcParameters[j]))
					{
						points[index] = circlePoints[j];
						if ((crossings.Top >> j & 1u) != 0u)
							intersection.Top |= 1u << index;
						index++;
					}
				}
				count = index;
			}

			// Without extension bits the result ends here, with duplicates merged before the copy.
			if ((flags & 3) == 0)
			{
				if (count == 0)
					intersection.Top = 0u;
				intersection.Left = (uint)count;
				RemoveDuplicatePoints(ref intersection, points);
				SingletonHolder1714.CopyPoints(points, result, count);
				return intersection;
			}

			double length = SingletonHolder0412.GetArcLength(arc);
			double extensionTolerance = 1e-12;
			Vector2D tangentStart = default(Vector2D);
			Vector2D tangentEnd = default(Vector2D);

			// Tangent extension before the start.
			if ((flags & 1) != 0)
			{
				// Each extension is a line from the arc end to a point one arc length along its
				// tangent: here EvaluatePoint with offset -length returns the start and that
				// point. The line is then intersected with the input line as type 2.
				EvaluatePoint(0, 0d, true, -length, ref tangentStart, ref tangentEnd);
				UIntRect extension = SingletonHolder1664.IntersectLines(lineStart, lineEnd, lineType, tangentStart, tangentEnd, 2, ref points[count]);
				// A nonzero Bottom from the line test is passed on as Bottom, together with Right,
				// without adding a point. Otherwise a single crossing counts only if it is not the
				// arc's start itself, which the main pass already handled.
				if (extension.Bottom != 0u)
				{
					intersection.Bottom = 1u;
					if (extension.Right != 0u)
						intersection.Right = 1u;
				}
				else if (extension.Left != 0u)
				{
					difference = SingletonHolder1094.Subtract(points[count], tangentStart);
					if (SingletonHolder1154.Length(ref difference) > extensionTolerance)
						count++;
				}
			}

			// Tangent extension past the end.
			if ((flags & 2) != 0)
			{
				// The end extension mirrors this, from ratio 1 with offset length, and a crossing
				// at the arc end itself is not added again.
				EvaluatePoint(0, 1d, true, length, ref tangentStart, ref tangentEnd);
				UIntRect extension = SingletonHolder1664.IntersectLines(lineStart, lineEnd, lineType, tangentStart, tangentEnd, 2, ref points[count]);
				if (extension.Bottom != 0u)
				{
					intersection.Bottom = 1u;
					if (extension.Right != 0u)
						intersection.Right = 1u;
				}
				else if (extension.Left != 0u)
				{
					difference = SingletonHolder1094.Subtract(points[count], tangentStart);
					if (SingletonHolder1154.Length(ref difference) > extensionTolerance)
						count++;
				}
			}

			// With extension bits set, the points are copied without the duplicate merge, and Left
			// is the final count.
			SingletonHolder1714.CopyPoints(points, result, count);
			intersection.Left = (uint)count;
			return intersection;
		}

		/// <summary>
		/// Orders points for the duplicate merge: X values further apart than Tolerance decide the
		/// order, and otherwise Y is compared exactly.
		/// </summary>
		internal sealed class PointOrderComparer
		{
			/// <summary>
			/// Must be set before the comparer is used; RemoveDuplicatePoints sets it to 1e-12.
			/// </summary>
			public double Tolerance;

			internal int ComparePoints(Vector2D first, Vector2D second)
			{
				if (AbsoluteValueHelper.Abs(first.X - second.X) > Tolerance)
					return SingletonHolder1724.CompareX(first, second);
				if (first.Y < second.Y)
					return -1;
				if (first.Y > second.Y)
					return 1;
				return 0;
			}
		}

		/// <summary>
		/// Names the flag bits the methods test by value: 1 permits results before the start and 2
		/// permits results past the end.
		/// </summary>
		private enum ArcBoundaryFlags : int
		{
			IncludeStart = 1,
			IncludeEnd = 2,
		}
	}
}
