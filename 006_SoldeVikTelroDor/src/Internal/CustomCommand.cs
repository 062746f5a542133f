/*
 * Finds the shortest distance between two map shapes and records where on each shape that nearest
 * location lies, by double dispatch on the shape kind. ShapeMeasure and its multipoint, polyline
 * and polygon subclasses each wrap one geometry plus a Measure and Offset pair; overloads either
 * compute directly, reverse the pair and hand it to another overload, or turn a polygon into a
 * polyline and measure against that. Multipoint overloads split the shape into single points,
 * measure each, and keep the smallest result. The solver decides between a geodesic calculation
 * and a planar one from ArcGIS point-and-distance queries. SegmentDistances compares segment lists
 * pair by pair by brute force.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Brute-force search over every pairing of two segment lists, with dispatch on segment type.
	/// </summary>
	internal sealed class SegmentDistances
	{
		/// <summary>
		/// Tests every segment of segmentsB against every segment of segmentsA, so the cost is
		/// countB times countA distance calls. The strict comparison keeps the first pair found on
		/// ties: with pair distances 3, 1, 1 the indexes of the first 1 are kept.
		/// </summary>
		public static double ClosestPairDistance(List<ArcGIS.Core.Geometry.Segment> segmentsB, List<ArcGIS.Core.Geometry.Segment> segmentsA, ref ArcGIS.Core.Geometry.Coordinate2D coordB, ref ArcGIS.Core.Geometry.Coordinate2D coordA, ref int? indexB, ref int? indexA)
		{
			int countB = ListCounter.nwa(segmentsB);
			int countA = ListCounter.nwa(segmentsA);
			double minDistance = double.MaxValue;
			int bestB = 0;
			int bestA = 0;
			for (int i = 0; i < countB; i++)
			{
				ArcGIS.Core.Geometry.Segment segmentB = SegmentListIndexer.nwe(segmentsB, i);
				for (int j = 0; j < countA; j++)
				{
					ArcGIS.Core.Geometry.Segment segmentA = SegmentListIndexer.nwe(segmentsA, j);
					double distance = SegmentToSegmentDistance(segmentB, segmentA);
					if (minDistance > distance)
					{
						minDistance = distance;
						bestB = i;
						bestA = j;
					}
				}
			}
			// Each index is written only when the SingletonHolder1222 check on it passes;
			// otherwise the caller's value is left as passed in.
			if (SingletonHolder1222.ryt(ref indexB))
			{
				indexB = bestB;
			}
			if (SingletonHolder1222.ryt(ref indexA))
			{
				indexA = bestA;
			}
			// The nearest points are computed once, for the winning pair only, after the search,
			// not inside the loop.
			Vector2D pointB = default(Vector2D);
			Vector2D pointA = default(Vector2D);
			ClosestPoints(SegmentListIndexer.nwe(segmentsB, bestB), SegmentListIndexer.nwe(segmentsA, bestA), ref pointB, ref pointA);
			coordB = SingletonHolder0674.Invoke(pointB);
			coordA = SingletonHolder0674.Invoke(pointA);
			return minDistance;
		}

		/// <summary>
		/// Runs the same pair scan as ClosestPairDistance but reports only the distance and the
		/// winning indexes, with no coordinates.
		/// </summary>
		public static double FarthestPairDistance(List<ArcGIS.Core.Geometry.Segment> segmentsB, List<ArcGIS.Core.Geometry.Segment> segmentsA, ref int? indexB, ref int? indexA)
		{
			int countB = ListCounter.nwa(segmentsB);
			int countA = ListCounter.nwa(segmentsA);
			// With either list empty the loops never run, so double.MaxValue is returned and any
			// index written is 0.
			double minDistance = double.MaxValue;
			int bestB = 0;
			int bestA = 0;
			for (int i = 0; i < countB; i++)
			{
				ArcGIS.Core.Geometry.Segment segmentB = SegmentListIndexer.nwe(segmentsB, i);
				for (int j = 0; j < countA; j++)
				{
					ArcGIS.Core.Geometry.Segment segmentA = SegmentListIndexer.nwe(segmentsA, j);
					double distance = SegmentToSegmentDistance(segmentB, segmentA);
					if (minDistance > distance)
					{
						minDistance = distance;
						bestB = i;
						bestA = j;
					}
				}
			}
			if (SingletonHolder1222.ryt(ref indexB))
			{
				indexB = bestB;
			}
			if (SingletonHolder1222.ryt(ref indexA))
			{
				indexA = bestA;
			}
			return minDistance;
		}

		/// <summary>
		/// Picks a calculation by the source segment's type; a type matching none of the three
		/// cases returns NaN.
		/// </summary>
		private static double SegmentToSegmentDistance(ArcGIS.Core.Geometry.Segment source, ArcGIS.Core.Geometry.Segment target)
		{
			double result = double.NaN;
			switch (SingletonHolder0804.Invoke(source))
			{
			case ArcGIS.Core.Geometry.SegmentType.Line:
			{
				ArcGIS.Core.Geometry.LineSegment lineSegment = SingletonHolder0814.Invoke(source);
				result = SingletonHolder0824.Invoke(lineSegment, target);
				break;
			}
			case ArcGIS.Core.Geometry.SegmentType.Bezier:
			{
				ArcGIS.Core.Geometry.CubicBezierSegment bezierSegment = SingletonHolder0884.Invoke(source);
				result = SingletonHolder0894.Invoke(bezierSegment, target);
				break;
			}
			case ArcGIS.Core.Geometry.SegmentType.EllipticArc:
			{
				// The elliptic-arc case casts with as, so obj can be null, and the
				// SingletonHolder0834 result on it chooses which of two arc routines measures the
				// distance.
				ArcGIS.Core.Geometry.EllipticArcSegment obj = source as ArcGIS.Core.Geometry.EllipticArcSegment;
				if (SingletonHolder0834.Invoke(obj))
				{
					ArcGIS.Core.Geometry.EllipticArcSegment arcSegment = SingletonHolder0844.Invoke(source);
					result = SingletonHolder0854.Invoke(arcSegment, target);
				}
				else
				{
					ArcGIS.Core.Geometry.EllipticArcSegment arcSegment = SingletonHolder0864.Invoke(source);
					result = SingletonHolder0874.Invoke(arcSegment, target);
				}
				break;
			}
			}
			return result;
		}

		/// <summary>
		/// Uses the same type dispatch as SegmentToSegmentDistance, but fills the two ref points
		/// instead of returning a value. For an unmatched segment type both points are left exactly
		/// as the caller passed them.
		/// </summary>
		private static void ClosestPoints(ArcGIS.Core.Geometry.Segment source, ArcGIS.Core.Geometry.Segment target, ref Vector2D pointOnSource, ref Vector2D pointOnTarget)
		{
			switch (SingletonHolder0804.Invoke(source))
			{
			case ArcGIS.Core.Geometry.SegmentType.Line:
			{
				ArcGIS.Core.Geometry.LineSegment lineSegment = SingletonHolder0814.Invoke(source);
				SingletonHolder0904.Invoke(lineSegment, target, ref pointOnSource, ref pointOnTarget);
				break;
			}
			case ArcGIS.Core.Geometry.SegmentType.Bezier:
			{
				ArcGIS.Core.Geometry.CubicBezierSegment bezierSegment = SingletonHolder0884.Invoke(source);
				SingletonHolder0934.Invoke(bezierSegment, target, ref pointOnSource, ref pointOnTarget);
				break;
			}
			case ArcGIS.Core.Geometry.SegmentType.EllipticArc:
			{
				ArcGIS.Core.Geometry.EllipticArcSegment obj = source as ArcGIS.Core.Geometry.EllipticArcSegment;
				if (SingletonHolder0834.Invoke(obj))
				{
					ArcGIS.Core.Geometry.EllipticArcSegment arcSegment = SingletonHolder0844.Invoke(source);
					SingletonHolder0914.Invoke(arcSegment, target, ref pointOnSource, ref pointOnTarget);
				}
				else
				{
					ArcGIS.Core.Geometry.EllipticArcSegment arcSegment = SingletonHolder0864.Invoke(source);
					SingletonHolder0924.Invoke(arcSegment, target, ref pointOnSource, ref pointOnTarget);
				}
				break;
			}
			}
		}
	}
}

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Holds one geometry plus a Measure and Offset pair that distance calls write as a side
	/// effect. In the point-to-polyline paths these carry the X and Y of the nearest location
	/// found.
	/// </summary>
	public class ShapeMeasure
	{
		private double measure;

		private double offset;

		private ArcGIS.Core.Geometry.Geometry shape;

		public double Measure
		{
			get
			{
				return measure;
			}
			set
			{
				measure = value;
			}
		}

		public double Offset
		{
			get
			{
				return offset;
			}
			set
			{
				offset = value;
			}
		}

		public ArcGIS.Core.Geometry.Geometry Shape
		{
			get
			{
				return shape;
			}
			set
			{
				shape = value;
			}
		}

		public virtual double DistanceTo(GeodesicSolver solver, ShapeMeasure other)
		{
			return SingletonHolder0944.Invoke(solver, this, other);
		}

		public virtual double DistanceTo(GeodesicSolver solver, MultipointMeasure other)
		{
			return SingletonHolder0274.Invoke(other, solver, this);
		}

		/// <summary>
		/// Always runs the planar ArcGIS point-and-distance query first, even when the geodesic
		/// path is taken afterwards and discards its results.
		/// </summary>
		public virtual double DistanceTo(GeodesicSolver solver, PolylineMeasure other)
		{
			double distanceFromCurve = 0.0;
			double distanceAlongCurve = 0.0;
			ArcGIS.Core.Geometry.LeftOrRightSide leftOrRight = default(ArcGIS.Core.Geometry.LeftOrRightSide);
			ArcGIS.Core.Geometry.Polyline polyline = ShapeReader.GetShape(other) as ArcGIS.Core.Geometry.Polyline;
			// NoExtension keeps the nearest point on the polyline itself rather than on an
			// extended end segment, and AsLength reports distance along the curve in length units
			// rather than as a ratio.
			ArcGIS.Core.Geometry.MapPoint mapPoint = PolylineMeasurer.QueryPointAndDistance(SpatialReferenceProvider.GetConfiguredContext(), polyline, ArcGIS.Core.Geometry.SegmentExtensionType.NoExtension, SingletonHolder0954.Invoke(this) as ArcGIS.Core.Geometry.MapPoint, ArcGIS.Core.Geometry.AsRatioOrLength.AsLength, ref distanceAlongCurve, ref distanceFromCurve, ref leftOrRight);
			// When the SingletonHolder0964 check on the solver passes, both the distance and the
			// nearest coordinates come from SingletonHolder0974; otherwise the planar query's
			// nearest point and distance from the curve are used.
			if (SingletonHolder0964.Invoke(solver))
			{
				double cxCoord = 0.0;
				double cyCoord = 0.0;
				double distance = SingletonHolder0974.Invoke(solver, SingletonHolder0954.Invoke(this) as ArcGIS.Core.Geometry.MapPoint, ShapeReader.GetShape(other), ref cxCoord, ref cyCoord);
				MeasureWriter.SetMeasure(other, cxCoord);
				OffsetWriter.SetOffset(other, cyCoord);
				return distance;
			}
			// The nearest point's X and Y are stored on the polyline as its measure and offset.
			MeasureWriter.SetMeasure(other, PointXReader.nuo(mapPoint));
			OffsetWriter.SetOffset(other, PointYReader.nuq(mapPoint));
			return distanceFromCurve;
		}

		/// <summary>
		/// Measures against a temporary polyline made from the polygon. The temporary object's
		/// measure and offset are then copied onto the polygon measure, because the temporary is
		/// dropped when the method returns.
		/// </summary>
		public virtual double DistanceTo(GeodesicSolver solver, PolygonMeasure other)
		{
			ArcGIS.Core.Geometry.Polygon polygon = ShapeReader.GetShape(other) as ArcGIS.Core.Geometry.Polygon;
			PolylineMeasure boundary = SingletonHolder0454.Invoke();
			ShapeWriter.SetShape(boundary, PolygonToPolyline.Convert(SpatialReferenceProvider.GetConfiguredContext(), polygon) as ArcGIS.Core.Geometry.Polyline);
			PolylineMeasure tPoly = boundary;
			double result = DistanceDispatcher.Compute(this, solver, tPoly);
			MeasureWriter.SetMeasure(other, MeasureReader.GetMeasure(tPoly));
			OffsetWriter.SetOffset(other, OffsetReader.GetOffset(tPoly));
			return result;
		}
	}
}

namespace SoldeVik.TelroDor.Internal
{
	public sealed class MultipointMeasure : ShapeMeasure
	{
		public override double DistanceTo(GeodesicSolver solver, ShapeMeasure other)
		{
			// Each point of the multipoint is wrapped as its own point measure and measured
			// against other; the smallest distance wins.
			ArcGIS.Core.Geometry.ReadOnlyPointCollection points = MultipointPointsGetter.GetPoints((ArcGIS.Core.Geometry.Multipoint)SingletonHolder0954.Invoke(this));
			double minDistance = double.MaxValue;
			IEnumerator<ArcGIS.Core.Geometry.MapPoint> enumerator = PointCollectionEnumerator.GetEnumerator(points);
			try
			{
				while (EnumeratorMoveNext2.MoveNext(enumerator))
				{
					ArcGIS.Core.Geometry.MapPoint mapPoint = SingletonHolder088.Invoke(enumerator);
					ShapeMeasure pointMeasure = PointSelector.Select(solver, mapPoint, false);
					double distance = SingletonHolder0274.Invoke(pointMeasure, solver, other);
					// Written as a negated comparison, so a NaN distance also counts as an
					// improvement. After that, minDistance is NaN and every later point replaces
					// it.
					if (!(distance >= minDistance))
					{
						SingletonHolder0984.Invoke(this, MeasureReader.GetMeasure(pointMeasure));
						SingletonHolder0994.Invoke(this, OffsetReader.GetOffset(pointMeasure));
						minDistance = distance;
					}
				}
			}
			finally
			{
				// The enumerator is disposed in finally, so it is released even when a distance
				// call throws.
				if (enumerator != null)
				{
					EnumeratorDisposer.Dispose(enumerator);
				}
			}
			// An empty multipoint returns double.MaxValue and leaves this object's measure and
			// offset untouched.
			return minDistance;
		}

		/// <summary>
		/// Compares every source point with every target point, re-creating the target enumerator
		/// for each source point. Both objects' measure and offset are updated on every
		/// improvement, so they end up describing the closest pair, with the first pair kept on
		/// ties.
		/// </summary>
		public override double DistanceTo(GeodesicSolver solver, MultipointMeasure other)
		{
			ArcGIS.Core.Geometry.ReadOnlyPointCollection sourcePoints = MultipointPointsGetter.GetPoints((ArcGIS.Core.Geometry.Multipoint)SingletonHolder0954.Invoke(this));
			ArcGIS.Core.Geometry.ReadOnlyPointCollection targetPoints = MultipointPointsGetter.GetPoints((ArcGIS.Core.Geometry.Multipoint)ShapeReader.GetShape(other));
			double minDistance = double.MaxValue;
			IEnumerator<ArcGIS.Core.Geometry.MapPoint> enumerator = PointCollectionEnumerator.GetEnumerator(sourcePoints);
			try
			{
				while (EnumeratorMoveNext2.MoveNext(enumerator))
				{
					ArcGIS.Core.Geometry.MapPoint mapPoint = SingletonHolder088.Invoke(enumerator);
					ShapeMeasure sourceMeasure = PointSelector.Select(solver, mapPoint, false);
					IEnumerator<ArcGIS.Core.Geometry.MapPoint> enumerator2 = PointCollectionEnumerator.GetEnumerator(targetPoints);
					try
					{
						while (EnumeratorMoveNext2.MoveNext(enumerator2))
						{
							ArcGIS.Core.Geometry.MapPoint mapPoint2 = SingletonHolder088.Invoke(enumerator2);
							ShapeMeasure targetMeasure = PointSelector.Select(solver, mapPoint2, false);
							double distance = SingletonHolder0274.Invoke(sourceMeasure, solver, targetMeasure);
							if (distance >= minDistance)
							{
								continue;
							}
							SingletonHolder0984.Invoke(this, MeasureReader.GetMeasure(sourceMeasure));
							SingletonHolder0994.Invoke(this, OffsetReader.GetOffset(sourceMeasure));
							MeasureWriter.SetMeasure(other, MeasureReader.GetMeasure(targetMeasure));
							OffsetWriter.SetOffset(other, OffsetReader.GetOffset(targetMeasure));
							minDistance = distance;
						}
					}
					finally
					{
						if (enumerator2 != null)
						{
							EnumeratorDisposer.Dispose(enumerator2);
						}
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					EnumeratorDisposer.Dispose(enumerator);
				}
			}
			return minDistance;
		}

		/// <summary>
		/// Each call through DistanceDispatcher overwrites other's measure and offset, so the
		/// values for the best point are saved as the loop runs and written back afterwards. For
		/// example, with point distances 5, 2 and 7, the last call leaves point 2's values, and the
		/// saved values from point 1 are restored.
		/// </summary>
		public override double DistanceTo(GeodesicSolver solver, PolylineMeasure other)
		{
			ArcGIS.Core.Geometry.Multipoint multipoint = SingletonHolder0954.Invoke(this) as ArcGIS.Core.Geometry.Multipoint;
			ArcGIS.Core.Geometry.ReadOnlyPointCollection points = MultipointPointsGetter.GetPoints(multipoint);
			double minDistance = double.MaxValue;
			double measure = 0.0;
			double offset = 0.0;
			int bestIndex = -1;
			// PartCounter.Count on the multipoint bounds the loop, and the same index addresses
			// points through SingletonHolder539.
			for (int i = 0; i < PartCounter.Count(multipoint); i++)
			{
				double distance = DistanceDispatcher.Compute(PointSelector.Select(solver, SingletonHolder539.Invoke(points, i), false), solver, other);
				if (minDistance > distance)
				{
					measure = MeasureReader.GetMeasure(other);
					offset = OffsetReader.GetOffset(other);
					bestIndex = i;
					minDistance = distance;
				}
			}
			MeasureWriter.SetMeasure(other, measure);
			OffsetWriter.SetOffset(other, offset);
			// bestIndex stays -1 when no point was measured; then other is still set to 0 and 0,
			// this keeps its old values, and double.MaxValue is returned.
			if (bestIndex >= 0)
			{
				// The winning point's own X and Y are stored as this object's measure and offset.
				SingletonHolder0984.Invoke(this, PointXReader.nuo(SingletonHolder539.Invoke(points, bestIndex)));
				SingletonHolder0994.Invoke(this, PointYReader.nuq(SingletonHolder539.Invoke(points, bestIndex)));
			}
			return minDistance;
		}

		/// <summary>
		/// Follows the same save-and-restore pattern as the polyline overload, but each point is
		/// measured through SingletonHolder0294 against the polygon.
		/// </summary>
		public override double DistanceTo(GeodesicSolver solver, PolygonMeasure other)
		{
			ArcGIS.Core.Geometry.Multipoint multipoint = SingletonHolder0954.Invoke(this) as ArcGIS.Core.Geometry.Multipoint;
			ArcGIS.Core.Geometry.ReadOnlyPointCollection points = MultipointPointsGetter.GetPoints(multipoint);
			double minDistance = double.MaxValue;
			double measure = 0.0;
			double offset = 0.0;
			int bestIndex = -1;
			for (int i = 0; i < PartCounter.Count(multipoint); i++)
			{
				double distance = SingletonHolder0294.Invoke(PointSelector.Select(solver, SingletonHolder539.Invoke(points, i), false), solver, other);
				if (minDistance > distance)
				{
					measure = MeasureReader.GetMeasure(other);
					offset = OffsetReader.GetOffset(other);
					bestIndex = i;
					minDistance = distance;
				}
			}
			MeasureWriter.SetMeasure(other, measure);
			OffsetWriter.SetOffset(other, offset);
			if (bestIndex >= 0)
			{
				SingletonHolder0984.Invoke(this, PointXReader.nuo(SingletonHolder539.Invoke(points, bestIndex)));
				SingletonHolder0994.Invoke(this, PointYReader.nuq(SingletonHolder539.Invoke(points, bestIndex)));
			}
			return minDistance;
		}
	}
}

namespace SoldeVik.TelroDor.Internal
{
	public sealed class PolylineMeasure : ShapeMeasure
	{
		/// <summary>
		/// Reverses the pair so that the point-side overload does the work on behalf of the
		/// polyline.
		/// </summary>
		public override double DistanceTo(GeodesicSolver solver, ShapeMeasure other)
		{
			return DistanceDispatcher.Compute(other, solver, this);
		}

		public override double DistanceTo(GeodesicSolver solver, MultipointMeasure other)
		{
			return DistanceDispatcher.Compute(other, solver, this);
		}

		public override double DistanceTo(GeodesicSolver solver, PolylineMeasure other)
		{
			return SingletonHolder1004.Invoke(solver, this, other);
		}

		/// <summary>
		/// Measures against a temporary polyline made from the polygon, then copies the temporary
		/// object's measure and offset onto the polygon measure.
		/// </summary>
		public override double DistanceTo(GeodesicSolver solver, PolygonMeasure other)
		{
			ArcGIS.Core.Geometry.Polygon polygon = ShapeReader.GetShape(other) as ArcGIS.Core.Geometry.Polygon;
			PolylineMeasure boundary = SingletonHolder0454.Invoke();
			ShapeWriter.SetShape(boundary, PolygonToPolyline.Convert(SpatialReferenceProvider.GetConfiguredContext(), polygon));
			PolylineMeasure tPoly = boundary;
			double result = DistanceDispatcher.Compute(this, solver, tPoly);
			MeasureWriter.SetMeasure(other, MeasureReader.GetMeasure(tPoly));
			OffsetWriter.SetOffset(other, OffsetReader.GetOffset(tPoly));
			return result;
		}
	}
}

namespace SoldeVik.TelroDor.Internal
{
	public sealed class PolygonMeasure : ShapeMeasure
	{
		/// <summary>
		/// Every non-polygon partner is handed to SingletonHolder0294 with the pair reversed, so
		/// the polygon always appears as the second argument.
		/// </summary>
		public override double DistanceTo(GeodesicSolver solver, ShapeMeasure other)
		{
			return SingletonHolder0294.Invoke(other, solver, this);
		}

		public override double DistanceTo(GeodesicSolver solver, MultipointMeasure other)
		{
			return SingletonHolder0294.Invoke(other, solver, this);
		}

		public override double DistanceTo(GeodesicSolver solver, PolylineMeasure other)
		{
			return SingletonHolder0294.Invoke(other, solver, this);
		}

		/// <summary>
		/// Both polygons become temporary polylines, and the distance is computed between those.
		/// The nearest-location values are then copied from each temporary back onto its own
		/// polygon measure, because the temporaries are not kept.
		/// </summary>
		public override double DistanceTo(GeodesicSolver solver, PolygonMeasure other)
		{
			PolylineMeasure sourceBoundary = SingletonHolder0454.Invoke();
			ShapeWriter.SetShape(sourceBoundary, PolygonToPolyline.Convert(SpatialReferenceProvider.GetConfiguredContext(), SingletonHolder0954.Invoke(this)));
			PolylineMeasure targetBoundary = SingletonHolder0454.Invoke();
			ShapeWriter.SetShape(targetBoundary, PolygonToPolyline.Convert(SpatialReferenceProvider.GetConfiguredContext(), ShapeReader.GetShape(other)));
			PolylineMeasure p = sourceBoundary;
			PolylineMeasure tsource = targetBoundary;
			double result = DistanceDispatcher.Compute(p, solver, tsource);
			SingletonHolder0984.Invoke(this, MeasureReader.GetMeasure(p));
			SingletonHolder0994.Invoke(this, OffsetReader.GetOffset(p));
			MeasureWriter.SetMeasure(other, MeasureReader.GetMeasure(tsource));
			OffsetWriter.SetOffset(other, OffsetReader.GetOffset(tsource));
			return result;
		}
	}
}
