// Stand-in for the GIS host's SDK: the geometry engine is not rebuilt. Intersects answers in 2D for points, polylines (their
// segments) and envelopes (boxes), Contains and Within for envelopes and points, and through NetTopologySuite for the others; Generalize, IsSimpleAsFeature, SimplifyAsFeature, Buffer, Boundary,
// Cut, Centroid, LabelPoint, Disjoint, Touches, Crosses, Relate, Equals, Intersection, Difference, Union, Area, NearestPoint, DensifyByLength
// and SimplifyPolyline are handed to NetTopologySuite (2D, straight segments), and so are WKB import and export; Move and Rotate move
// each vertex (z and m kept); QueryPoint, MovePointAlongLine (no offset),
// QueryPointAndDistance and SplitAtPoint walk the straight
// segments (LinearReferencing); geometry JSON is read and written by GeometryJson; Project only hands back a geometry already in
// the spatial reference asked for; the other operations are not stood in and throw.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public sealed class GeometryEngine : IGeometryEngine {
		public static IGeometryEngine Instance { get; } = new GeometryEngine();
		private GeometryEngine() { }

		public bool Intersects(Geometry geometry1, Geometry geometry2) {
			if (geometry1.IsEmpty || geometry2.IsEmpty) return false;
			if (geometry1 is Envelope box1 && InBox(box1, geometry2.Vertices.Any)) return true;
			if (geometry2 is Envelope box2 && InBox(box2, geometry1.Vertices.Any)) return true;
			return Segments(geometry1).Any(s => Segments(geometry2).Any(t => SegmentsMeet(s.Item1, s.Item2, t.Item1, t.Item2)));
		}

		public bool Contains(Geometry containing, Geometry contained) {
			if (containing.IsEmpty || contained.IsEmpty) return false;
			if (containing is Envelope box) return InBox(box, contained.Vertices.All);
			if (containing is MapPoint point) return contained.Vertices.All(p => p.X == point.X && p.Y == point.Y);
			return TopologyBridge.ToNts(containing).Contains(TopologyBridge.ToNts(contained));
		}

		public bool Within(Geometry inner, Geometry outer) => Contains(outer, inner);
		public bool Crosses(Geometry geometry1, Geometry geometry2) => !geometry1.IsEmpty && !geometry2.IsEmpty && TopologyBridge.ToNts(geometry1).Crosses(TopologyBridge.ToNts(geometry2));
		public bool Overlaps(Geometry geometry1, Geometry geometry2) => throw new NotSupportedException("Overlaps is not stood in.");
		// Their boundaries meet and their interiors don't (2D).
		public bool Touches(Geometry geometry1, Geometry geometry2) => !geometry1.IsEmpty && !geometry2.IsEmpty && TopologyBridge.ToNts(geometry1).Touches(TopologyBridge.ToNts(geometry2));
		public Geometry ImportFromJSON(JsonImportFlags flags, string jsonString) => GeometryJson.Read(jsonString);
		public Geometry ImportFromJson(JsonImportFlags flags, string jsonString) => ImportFromJSON(flags, jsonString);
		public string ExportToJSON(JsonExportFlags flags, Geometry geometry) => GeometryJson.Write(geometry);
		public string ExportToJson(JsonExportFlags flags, Geometry geometry) => ExportToJSON(flags, geometry);
		public Geometry ImportFromWKB(WkbImportFlags flags, byte[] buffer, SpatialReference spatialReference) => TopologyBridge.FromNts(new NetTopologySuite.IO.WKBReader().Read(buffer), spatialReference, false);
		public byte[] ExportToWKB(WkbExportFlags flags, Geometry geometry) => new NetTopologySuite.IO.WKBWriter().Write(TopologyBridge.ToNts(geometry));
		public MapPoint Centroid(Geometry geometry) {
			var centroid = TopologyBridge.ToNts(geometry).Centroid;
			return centroid.IsEmpty ? MapPointBuilderEx.CreateMapPoint(geometry.SpatialReference) : new MapPoint(centroid.X, centroid.Y, 0, false, geometry.SpatialReference);
		}
		// A point inside the geometry (a point is its own); empty for an empty geometry.
		public MapPoint LabelPoint(Geometry geometry) {
			if (geometry is MapPoint point) return point;
			var inside = TopologyBridge.ToNts(geometry).InteriorPoint;
			return inside.IsEmpty ? MapPointBuilderEx.CreateMapPoint(geometry.SpatialReference) : new MapPoint(inside.X, inside.Y, 0, false, geometry.SpatialReference);
		}
		// One geometry per part: a polyline's parts, a multipoint's points, a polygon's outer rings each with its holes (NetTopologySuite,
		// 2D; a polygon of one outer ring is handed back as it is); a point or a single part is handed back in a list.
		public IReadOnlyList<Geometry> MultipartToSinglePart(Geometry multipartGeometry) {
			switch (multipartGeometry) {
				case Polyline line when line.Parts.Count > 1:
					return line.Parts.Select(p => (Geometry)new Polyline(new[] { p }, line.HasZ, line.HasM, line.SpatialReference)).ToList();
				case Multipoint multipoint:
					return multipoint.Points.Cast<Geometry>().ToList();
				case Polygon polygon when polygon.Parts.Count > 1:
					var pieces = TopologyBridge.Components(TopologyBridge.ToNts(polygon)).Where(g => !g.IsEmpty).ToList();
					return pieces.Count <= 1 ? new[] { multipartGeometry } : pieces.Select(g => TopologyBridge.FromNts(g, polygon)).ToList();
				default:
					return new[] { multipartGeometry };
			}
		}
		// The point at that distance (or ratio) along the segments, as QueryPoint; a point set off the line is not stood in.
		public MapPoint MovePointAlongLine(Multipart multipart, double distanceAlong, bool asRatio, double offset, SegmentExtensionType extensionType) =>
			offset != 0 ? throw new NotSupportedException("Offsetting a point from the line is not stood in.")
				: LinearReferencing.QueryPoint(multipart, extensionType, distanceAlong, asRatio ? AsRatioOrLength.AsRatio : AsRatioOrLength.AsLength);
		public MapPoint QueryPointAndDistance(Multipart multipart, SegmentExtensionType extensionType, MapPoint inPoint, AsRatioOrLength asRatioOrLength,
			out double distanceAlongCurve, out double distanceFromCurve, out LeftOrRightSide whichSide) =>
			LinearReferencing.QueryPointAndDistance(multipart, extensionType, inPoint, asRatioOrLength, out distanceAlongCurve, out distanceFromCurve, out whichSide);
		public Geometry Boundary(Geometry geometry) => TopologyBridge.FromNts(TopologyBridge.ToNts(geometry).Boundary, geometry.SpatialReference, true);
		public IReadOnlyList<Geometry> Cut(Multipart multipart, Polyline cutter) => TopologyBridge.Cut(multipart, cutter);
		public MapPoint QueryPoint(Multipart multipart, SegmentExtensionType extensionType, double distanceAlongCurve, AsRatioOrLength asRatioOrLength) =>
			LinearReferencing.QueryPoint(multipart, extensionType, distanceAlongCurve, asRatioOrLength);
		public Geometry Generalize(Geometry geometry, double maxDeviation, bool removeDegenerateParts, bool preserveCurves) =>
			TopologyBridge.FromNts(NetTopologySuite.Simplify.DouglasPeuckerSimplifier.Simplify(TopologyBridge.ToNts(geometry), maxDeviation), geometry);
		public bool IsSimpleAsFeature(Geometry geometry, bool forceIsSimple) {
			var nts = TopologyBridge.ToNts(geometry);
			return geometry is Polygon || geometry is Envelope ? nts.IsValid : nts.IsSimple;
		}
		public Geometry SimplifyAsFeature(Geometry geometry, bool forceSimplify = false) =>
			TopologyBridge.FromNts(NetTopologySuite.Geometries.Utilities.GeometryFixer.Fix(TopologyBridge.ToNts(geometry)), geometry);
		public Geometry Buffer(Geometry geometry, double distance) => TopologyBridge.FromNts(TopologyBridge.ToNts(geometry).Buffer(distance), geometry.SpatialReference, false);
		// The union of the geometries' buffers.
		public Geometry Buffer(IEnumerable<Geometry> geometries, double distance) => Union(geometries.Select(geometry => Buffer(geometry, distance)));
		public Geometry SplitAtPoint(Multipart multipart, MapPoint splitPoint, bool projectOnto, bool createPart, out bool splitOccurred, out int partIndex, out int segmentIndex) =>
			LinearReferencing.SplitAtPoint(multipart, splitPoint, projectOnto, createPart, out splitOccurred, out partIndex, out segmentIndex);

		public bool Disjoint(Geometry geometry1, Geometry geometry2) => TopologyBridge.ToNts(geometry1).Disjoint(TopologyBridge.ToNts(geometry2));
		// The same point set in 2D, whatever the vertices or their order.
		public bool Equals(Geometry geometry1, Geometry geometry2) => geometry1.IsEmpty || geometry2.IsEmpty
			? geometry1.IsEmpty && geometry2.IsEmpty
			: TopologyBridge.ToNts(geometry1).EqualsTopologically(TopologyBridge.ToNts(geometry2));
		public Geometry Intersection(Geometry geometry1, Geometry geometry2) =>
			TopologyBridge.Intersection(geometry1, geometry2, Math.Min(TopologyBridge.Dimension(geometry1), TopologyBridge.Dimension(geometry2)));
		public Geometry Intersection(Geometry geometry1, Geometry geometry2, GeometryDimensionType resultDimension) =>
			resultDimension == GeometryDimensionType.EsriGeometry3Dimension
				? throw new NotSupportedException("3D intersections are not stood in.")
				: TopologyBridge.Intersection(geometry1, geometry2, (int)resultDimension);
		// What of the first geometry the second doesn't cover, of the first one's kind (NetTopologySuite, 2D).
		public Geometry Difference(Geometry geometry1, Geometry geometry2) {
			var result = TopologyBridge.ToNts(geometry1).Difference(TopologyBridge.ToNts(geometry2));
			var sr = geometry1.SpatialReference;
			switch (geometry1) {
				case MapPoint point: return result.IsEmpty ? MapPointBuilderEx.CreateMapPoint(sr) : point;
				case Multipoint: return new Multipoint(result.Coordinates.Select(c => new MapPoint(c.X, c.Y, 0, false, sr)).ToList(), false, false, sr);
				case Polyline: return TopologyBridge.FromNts(result, sr, true);
				default: return result.IsEmpty ? new Polygon(new IReadOnlyList<Segment>[0], false, false, sr) : TopologyBridge.FromNts(result, sr, false);
			}
		}
		// Planar area of a polygon or envelope; 0 for points and lines.
		public double Area(Geometry geometry) => geometry.IsEmpty ? 0 : TopologyBridge.ToNts(geometry).Area;
		public bool IsSimple(Geometry geometry) => IsSimpleAsFeature(geometry, false);
		// The DE-9IM relation the pattern gives ("T*****FF*" ...), NetTopologySuite.
		public bool Relate(Geometry geometry1, Geometry geometry2, string relateString) =>
			TopologyBridge.ToNts(geometry1).Relate(TopologyBridge.ToNts(geometry2), relateString);
		// The geometry's nearest point to the point (2D) and its distance.
		public ProximityResult NearestPoint(Geometry geometry, MapPoint point) {
			var nts = TopologyBridge.ToNts(geometry);
			var target = TopologyBridge.ToNts(point);
			var nearest = NetTopologySuite.Operation.Distance.DistanceOp.NearestPoints(nts, target)[0];
			return new ProximityResult(new MapPoint(nearest.X, nearest.Y, 0, false, geometry.SpatialReference), nts.Distance(target));
		}
		public Geometry Move(Geometry geometry, double dx, double dy) => geometry is Envelope e
			? (e.IsEmpty ? e : EnvelopeBuilderEx.CreateEnvelope(new Coordinate3D(e.XMin + dx, e.YMin + dy, e.ZMin), new Coordinate3D(e.XMax + dx, e.YMax + dy, e.ZMax), e.SpatialReference))
			: Transform(geometry, (x, y) => (x + dx, y + dy));
		// Turned about the origin by the angle (radians, counter-clockwise).
		public Geometry Rotate(Geometry geometry, MapPoint origin, double rotationAngle) {
			if (geometry is Envelope) throw new NotSupportedException("Rotating an envelope is not stood in.");
			double cos = Math.Cos(rotationAngle), sin = Math.Sin(rotationAngle);
			return Transform(geometry, (x, y) => (origin.X + (x - origin.X) * cos - (y - origin.Y) * sin, origin.Y + (x - origin.X) * sin + (y - origin.Y) * cos));
		}
		public Geometry Densify(Geometry geometry, double maxSegmentLength) => DensifyByLength(geometry, maxSegmentLength);
		// Only curves are densified by deviation: a geometry of straight segments is handed back; curves are not stood in.
		public Geometry DensifyByDeviation(Geometry geometry, double maxDeviation) =>
			geometry is Multipart multipart && multipart.HasCurves ? throw new NotSupportedException("Engine operations on curves are not stood in.") : geometry;
		public Geometry ProjectEx(Geometry geometry, ProjectionTransformation projectionTransformation) => Project(geometry, projectionTransformation.OutputSpatialReference);

		// Each vertex moved by the function, z and m kept; straight segments only.
		private static Geometry Transform(Geometry geometry, Func<double, double, (double, double)> move) {
			MapPoint At(MapPoint p) {
				if (double.IsNaN(p.X)) return p;
				var (x, y) = move(p.X, p.Y);
				return new MapPoint(x, y, p.Z, p.HasZ, p.M, p.HasM, p.SpatialReference);
			}
			switch (geometry) {
				case MapPoint point: return At(point);
				case Multipoint multipoint: return new Multipoint(multipoint.Points.Select(At).ToList(), multipoint.HasZ, multipoint.HasM, multipoint.SpatialReference);
				case Multipart multipart:
					var parts = multipart.Parts.Select(part => (IReadOnlyList<Segment>)part.Select(s => s is LineSegment
						? (Segment)new LineSegment(At(s.StartPoint), At(s.EndPoint), s.SpatialReference)
						: throw new NotSupportedException("Engine operations on curves are not stood in.")).ToList()).ToList();
					return multipart is Polygon
						? new Polygon(parts, multipart.HasZ, multipart.HasM, multipart.SpatialReference)
						: new Polyline(parts, multipart.HasZ, multipart.HasM, multipart.SpatialReference);
				default: throw new NotSupportedException($"{geometry.GeometryType} is not stood in for engine operations.");
			}
		}
		public Geometry Union(IEnumerable<Geometry> geometries) {
			var list = geometries.ToList();
			if (list.Count == 0) throw new ArgumentException("No geometry to union.", nameof(geometries));
			return TopologyBridge.FromNts(NetTopologySuite.Operation.Union.UnaryUnionOp.Union(list.Select(TopologyBridge.ToNts).ToList()), list[0]);
		}
		public Geometry Union(Geometry geometry1, Geometry geometry2) => Union(new[] { geometry1, geometry2 });
		// A length of zero or less hands the geometry back as it is.
		public Geometry DensifyByLength(Geometry geometry, double maxSegmentLength) => maxSegmentLength <= 0 ? geometry
			: TopologyBridge.FromNts(NetTopologySuite.Densify.Densifier.Densify(TopologyBridge.ToNts(geometry), maxSegmentLength), geometry);
		// Planar: the lines are split where they cross or touch and shared stretches kept once; network: each part is kept,
		// its segments of no length dropped.
		public Polyline SimplifyPolyline(Polyline polyline, SimplifyType simplifyType, bool forceSimplify) {
			if (simplifyType == SimplifyType.Planar)
				return (Polyline)TopologyBridge.FromNts(NetTopologySuite.Operation.Union.UnaryUnionOp.Union(TopologyBridge.ToNts(polyline)), polyline);
			var parts = polyline.Parts.Select(p => (IReadOnlyList<Segment>)p.Where(s => s.StartPoint.X != s.EndPoint.X || s.StartPoint.Y != s.EndPoint.Y).ToList())
				.Where(p => p.Count > 0).ToList();
			return new Polyline(parts, polyline.HasZ, polyline.HasM, polyline.SpatialReference);
		}
		// No projection engine stands behind the stand-in: a geometry already in the output spatial reference (or in none) is
		// handed back; other projections throw, and so does a missing output spatial reference.
		public Geometry Project(Geometry geometry, SpatialReference outputSpatialReference) {
			var sr = geometry.SpatialReference;
			if (outputSpatialReference == null) throw new ArgumentNullException(nameof(outputSpatialReference));
			if (sr == null || ReferenceEquals(sr, outputSpatialReference)
				|| (sr.Wkid != 0 && sr.Wkid == outputSpatialReference.Wkid) || (sr.Wkid == 0 && sr.Wkt != null && sr.Wkt == outputSpatialReference.Wkt))
				return geometry;
			throw new NotSupportedException("Projecting between spatial references is not stood in.");
		}

		public double GeodesicLength(Geometry geometry) => throw new NotSupportedException("Geodesic measures are not stood in (NetTopologySuite measures in the plane).");
		public double GeodesicArea(Geometry geometry) => throw new NotSupportedException("Geodesic measures are not stood in (NetTopologySuite measures in the plane).");

		// Each part's segments in reverse order, each segment turned end for start; only straight segments are stood in.
		public Geometry ReverseOrientation(Multipart multipart) {
			var parts = multipart.Parts.Select(p => (IReadOnlyList<Segment>)p.Reverse().Select(s => s is LineSegment
				? (Segment)new LineSegment(s.EndPoint, s.StartPoint, s.SpatialReference)
				: throw new NotSupportedException("Reversing curves is not stood in.")).ToList()).ToList();
			return multipart is Polygon
				? new Polygon(parts, multipart.HasZ, multipart.HasM, multipart.SpatialReference)
				: new Polyline(parts, multipart.HasZ, multipart.HasM, multipart.SpatialReference);
		}

		private static bool InBox(Envelope box, Func<Func<MapPoint, bool>, bool> quantifier) =>
			quantifier(p => p.X >= box.XMin && p.X <= box.XMax && p.Y >= box.YMin && p.Y <= box.YMax);

		// A point is a segment of length zero; an envelope is its closed outline.
		private static IEnumerable<(MapPoint, MapPoint)> Segments(Geometry geometry) {
			var v = geometry.Vertices;
			if (v.Count == 1) return new[] { (v[0], v[0]) };
			var segments = Enumerable.Range(0, v.Count - 1).Select(i => (v[i], v[i + 1]));
			return geometry is Envelope ? segments.Append((v[v.Count - 1], v[0])) : segments;
		}

		private static double Cross(MapPoint o, MapPoint a, MapPoint b) => (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);

		private static bool OnSegment(MapPoint a, MapPoint b, MapPoint p) =>
			Cross(a, b, p) == 0 && p.X >= Math.Min(a.X, b.X) && p.X <= Math.Max(a.X, b.X) && p.Y >= Math.Min(a.Y, b.Y) && p.Y <= Math.Max(a.Y, b.Y);

		private static bool SegmentsMeet(MapPoint a, MapPoint b, MapPoint c, MapPoint d) {
			double d1 = Cross(c, d, a), d2 = Cross(c, d, b), d3 = Cross(a, b, c), d4 = Cross(a, b, d);
			if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0))) return true;
			return OnSegment(c, d, a) || OnSegment(c, d, b) || OnSegment(a, b, c) || OnSegment(a, b, d);
		}
	}
}
