// Stand-in for the GIS host's SDK: the engine's walks along a polyline or polygon's straight segments (QueryPoint,
// QueryPointAndDistance, SplitAtPoint, a polyline's Cut); z and m are interpolated along a segment; curves are not stood in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	internal static class LinearReferencing {
		private static IReadOnlyList<Segment> Straight(IReadOnlyList<Segment> part) =>
			part.Any(s => s.SegmentType != SegmentType.Line) ? throw new NotSupportedException("Engine operations on curves are not stood in.") : part;

		// The point at ratio t (0..1, or past either end) of the straight line through the segment's ends.
		internal static MapPoint At(Segment s, double t, SpatialReference sr) {
			MapPoint a = s.StartPoint, b = s.EndPoint;
			return new MapPoint(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Z + (b.Z - a.Z) * t, a.HasZ, a.M + (b.M - a.M) * t, a.HasM, sr);
		}

		// The point at a distance (or ratio of the length) along the parts' segments, taken in order; past the ends it stays at the
		// end, or runs on along the end segment's line where the extension type asks for it.
		internal static MapPoint QueryPoint(Multipart multipart, SegmentExtensionType extension, double distance, AsRatioOrLength asRatioOrLength) {
			var segments = multipart.Parts.SelectMany(p => Straight(p)).Where(s => s.Length > 0).ToList();
			if (segments.Count == 0) throw new GeometryObjectException("The geometry has no length to query a point along.");
			double length = segments.Sum(s => s.Length);
			if (asRatioOrLength == AsRatioOrLength.AsRatio) distance *= length;
			var sr = multipart.SpatialReference;
			if (distance <= 0) {
				bool extend = (extension & SegmentExtensionType.ExtendTangentAtFrom) != 0;
				return At(segments[0], extend ? distance / segments[0].Length : 0, sr);
			}
			double walked = 0;
			foreach (var s in segments) {
				if (distance <= walked + s.Length) return At(s, (distance - walked) / s.Length, sr);
				walked += s.Length;
			}
			var last = segments[segments.Count - 1];
			bool extendTo = (extension & SegmentExtensionType.ExtendTangentAtTo) != 0;
			return At(last, extendTo ? 1 + (distance - length) / last.Length : 1, sr);
		}

		// The nearest place on the segments (or on the end segments' lines past the ends, where the extension type asks for it),
		// its distance along the segments (or ratio of their length), its distance from the point, and the side the point is on.
		internal static MapPoint QueryPointAndDistance(Multipart multipart, SegmentExtensionType extension, MapPoint inPoint, AsRatioOrLength asRatioOrLength,
			out double distanceAlongCurve, out double distanceFromCurve, out LeftOrRightSide whichSide) {
			var segments = multipart.Parts.SelectMany(p => Straight(p)).Where(s => s.Length > 0).ToList();
			if (segments.Count == 0) throw new GeometryObjectException("The geometry has no length to query a point along.");
			var sr = multipart.SpatialReference;
			MapPoint best = null; Segment bestSegment = null;
			double bestDistance = double.PositiveInfinity, bestAlong = 0, walked = 0;
			for (int i = 0; i < segments.Count; i++) {
				var s = segments[i];
				double dx = s.EndPoint.X - s.StartPoint.X, dy = s.EndPoint.Y - s.StartPoint.Y;
				double t = ((inPoint.X - s.StartPoint.X) * dx + (inPoint.Y - s.StartPoint.Y) * dy) / (dx * dx + dy * dy);
				double low = i == 0 && (extension & SegmentExtensionType.ExtendTangentAtFrom) != 0 ? double.NegativeInfinity : 0;
				double high = i == segments.Count - 1 && (extension & SegmentExtensionType.ExtendTangentAtTo) != 0 ? double.PositiveInfinity : 1;
				t = Math.Clamp(t, low, high);
				var foot = At(s, t, sr);
				double d = Distance(foot.X, foot.Y, inPoint.X, inPoint.Y);
				if (d < bestDistance) { bestDistance = d; best = foot; bestSegment = s; bestAlong = walked + t * s.Length; }
				walked += s.Length;
			}
			distanceAlongCurve = asRatioOrLength == AsRatioOrLength.AsRatio ? bestAlong / walked : bestAlong;
			distanceFromCurve = bestDistance;
			double cross = (bestSegment.EndPoint.X - bestSegment.StartPoint.X) * (inPoint.Y - bestSegment.StartPoint.Y)
				- (bestSegment.EndPoint.Y - bestSegment.StartPoint.Y) * (inPoint.X - bestSegment.StartPoint.X);
			whichSide = cross > 0 ? LeftOrRightSide.LeftSide : LeftOrRightSide.RightSide;
			return best;
		}

		// Ratio along the segment of the point's foot, kept within the segment.
		private static double Foot(Segment s, double x, double y) {
			double dx = s.EndPoint.X - s.StartPoint.X, dy = s.EndPoint.Y - s.StartPoint.Y, l2 = dx * dx + dy * dy;
			return l2 == 0 ? 0 : Math.Clamp(((x - s.StartPoint.X) * dx + (y - s.StartPoint.Y) * dy) / l2, 0, 1);
		}

		private static double Distance(double x1, double y1, double x2, double y2) => Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));

		// Inserts a vertex at the nearest place on the segments: the point itself where it lies within the xy tolerance, its foot where
		// projectOnto asks for it, else nothing. A point on an existing vertex splits nothing unless a new part is made there.
		// partIndex and segmentIndex name the segment that starts at the split point (-1 where nothing was split).
		internal static Geometry SplitAtPoint(Multipart multipart, MapPoint splitPoint, bool projectOnto, bool createPart,
			out bool splitOccurred, out int partIndex, out int segmentIndex) {
			splitOccurred = false; partIndex = -1; segmentIndex = -1;
			var parts = multipart.Parts.Select(p => Straight(p).ToList()).ToList();
			var sr = multipart.SpatialReference;
			int bestPart = -1, bestSegment = -1; double bestT = 0, bestDistance = double.PositiveInfinity;
			for (int p = 0; p < parts.Count; p++)
				for (int i = 0; i < parts[p].Count; i++) {
					double t = Foot(parts[p][i], splitPoint.X, splitPoint.Y);
					var foot = At(parts[p][i], t, sr);
					double d = Distance(foot.X, foot.Y, splitPoint.X, splitPoint.Y);
					if (d < bestDistance) { bestDistance = d; bestPart = p; bestSegment = i; bestT = t; }
				}
			double tolerance = sr?.XYTolerance ?? 0.001;
			if (bestPart < 0 || (!projectOnto && bestDistance > tolerance)) return multipart;
			var part = parts[bestPart];
			var segment = part[bestSegment];
			var at = At(segment, bestT, sr);
			if (!projectOnto) at = new MapPoint(splitPoint.X, splitPoint.Y, at.Z, at.HasZ, at.M, at.HasM, sr);
			bool isPolygon = multipart is Polygon;
			int startOfNew;
			if (at.X == segment.StartPoint.X && at.Y == segment.StartPoint.Y) startOfNew = bestSegment;
			else if (at.X == segment.EndPoint.X && at.Y == segment.EndPoint.Y) startOfNew = bestSegment + 1;
			else {
				part[bestSegment] = new LineSegment(segment.StartPoint, at, sr);
				part.Insert(bestSegment + 1, new LineSegment(at, segment.EndPoint, sr));
				splitOccurred = true;
				startOfNew = bestSegment + 1;
			}
			if (createPart && !isPolygon && startOfNew > 0 && startOfNew < part.Count) {
				parts[bestPart] = part.Take(startOfNew).ToList();
				parts.Insert(bestPart + 1, part.Skip(startOfNew).ToList());
				splitOccurred = true;
				partIndex = bestPart + 1; segmentIndex = 0;
			} else if (splitOccurred) {
				partIndex = bestPart; segmentIndex = startOfNew;
			}
			if (!splitOccurred) return multipart;
			var built = parts.Select(p => (IReadOnlyList<Segment>)p).ToList();
			return isPolygon ? new Polygon(built, multipart.HasZ, multipart.HasM, sr) : new Polyline(built, multipart.HasZ, multipart.HasM, sr);
		}

		// Each part of the polyline split at the given points that lie inside its segments; the pieces in order, one polyline each.
		internal static IReadOnlyList<Geometry> Cut(Polyline polyline, IReadOnlyList<(double X, double Y)> at, double tolerance) {
			var sr = polyline.SpatialReference;
			var pieces = new List<List<Segment>>();
			bool cut = false;
			foreach (var part in polyline.Parts) {
				var piece = new List<Segment>();
				var segments = Straight(part);
				for (int i = 0; i < segments.Count; i++) {
					var segment = segments[i];
					var ts = at.Where(c => {
						var foot = At(segment, Foot(segment, c.X, c.Y), sr);
						return Distance(foot.X, foot.Y, c.X, c.Y) <= tolerance;
					}).Select(c => Foot(segment, c.X, c.Y)).Distinct().OrderBy(t => t).ToList();
					var start = segment.StartPoint;
					bool consumed = false;
					foreach (var t in ts) {
						if (t == 1 && i == segments.Count - 1) continue;
						if (t > 0) {
							var point = t == 1 ? segment.EndPoint : At(segment, t, sr);
							piece.Add(start == segment.StartPoint && t == 1 ? segment : new LineSegment(start, point, sr));
							start = point; consumed = t == 1;
						}
						if (piece.Count > 0) { pieces.Add(piece); piece = new List<Segment>(); cut = true; }
					}
					if (!consumed) piece.Add(start == segment.StartPoint ? segment : new LineSegment(start, segment.EndPoint, sr));
				}
				if (piece.Count > 0) pieces.Add(piece);
			}
			if (!cut) return new Geometry[0];
			return pieces.Select(p => (Geometry)new Polyline(new[] { (IReadOnlyList<Segment>)p }, polyline.HasZ, polyline.HasM, sr)).ToList();
		}
	}
}
