// Stand-in for the GIS host's SDK: builds a polygon from the rings (or segments, part by part) it is given; a ring of points is closed back to its first point.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public sealed class PolygonBuilderEx {
		private readonly List<List<Segment>> parts = new List<List<Segment>>();
		public PolygonBuilderEx(SpatialReference spatialReference = null) { SpatialReference = spatialReference; }
		public PolygonBuilderEx(Polygon polygon) {
			SpatialReference = polygon.SpatialReference; HasZ = polygon.HasZ; HasM = polygon.HasM;
			foreach (var part in polygon.Parts) parts.Add(part.ToList());
		}
		public SpatialReference SpatialReference { get; set; }
		public bool HasZ { get; set; }
		public bool HasM { get; set; }
		public void SetEmpty() => parts.Clear();
		public void AddPart(IEnumerable<Segment> segments) => parts.Add(segments.ToList());
		public void AddPart(IEnumerable<MapPoint> points) => parts.Add(Ring(points.ToList(), SpatialReference).ToList());
		// The segments are added to the last part (a first part where there is none), or start a new one.
		public void AddSegments(IEnumerable<Segment> segments, bool startNewPart = false) {
			if (startNewPart || parts.Count == 0) parts.Add(new List<Segment>());
			parts[parts.Count - 1].AddRange(segments);
		}
		// The segment is added to the last part, or starts a new one.
		public void AddSegment(Segment segment, bool startNewPart = false) {
			if (startNewPart || parts.Count == 0) parts.Add(new List<Segment>());
			parts[parts.Count - 1].Add(segment);
		}
		public void AddParts(IEnumerable<IEnumerable<Segment>> parts) { foreach (var part in parts) AddPart(part); }
		public Polygon ToGeometry() => new Polygon(parts.Select(p => (IReadOnlyList<Segment>)p.ToList()).ToList(), HasZ, HasM, SpatialReference);
		private static IReadOnlyList<Segment> Ring(IReadOnlyList<MapPoint> points, SpatialReference spatialReference) {
			var ring = points.ToList();
			if (ring.Count > 1 && !ring[0].IsEqual(ring[ring.Count - 1])) ring.Add(ring[0]);
			return Multipart.Lines(ring, spatialReference);
		}
		// An empty polygon in the spatial reference.
		public static Polygon CreatePolygon(SpatialReference spatialReference) => new Polygon(new IReadOnlyList<Segment>[0], false, false, spatialReference);
		public static Polygon CreatePolygon(IEnumerable<MapPoint> points, SpatialReference spatialReference = null) {
			var list = points.ToList();
			return new Polygon(new[] { Ring(list, spatialReference) }, list.Any(p => p.HasZ), list.Any(p => p.HasM), spatialReference);
		}
		public static Polygon CreatePolygon(IEnumerable<Segment> segments, SpatialReference spatialReference = null) {
			var list = segments.ToList();
			return new Polygon(new[] { list }, list.Any(s => s.HasZ), list.Any(s => s.HasM), spatialReference);
		}
		public static Polygon CreatePolygon(IEnumerable<Segment> segments, SpatialReference spatialReference, bool hasZ, bool hasM) =>
			new Polygon(new[] { segments.ToList() }, hasZ, hasM, spatialReference);
		public static Polygon CreatePolygon(IEnumerable<IEnumerable<Segment>> parts, AttributeFlags attributeFlags, SpatialReference spatialReference = null) =>
			new Polygon(parts.Select(p => (IReadOnlyList<Segment>)p.ToList()).ToList(),
				attributeFlags.HasFlag(AttributeFlags.HasZ), attributeFlags.HasFlag(AttributeFlags.HasM), spatialReference);
		public static Polygon CreatePolygon(IEnumerable<IEnumerable<Segment>> parts, SpatialReference spatialReference = null) {
			var list = parts.Select(p => (IReadOnlyList<Segment>)p.ToList()).ToList();
			return new Polygon(list, list.Any(p => p.Any(s => s.HasZ)), list.Any(p => p.Any(s => s.HasM)), spatialReference);
		}
		public static Polygon CreatePolygon(IEnumerable<Segment> segments, AttributeFlags attributeFlags, SpatialReference spatialReference = null) =>
			new Polygon(new[] { segments.ToList() }, attributeFlags.HasFlag(AttributeFlags.HasZ), attributeFlags.HasFlag(AttributeFlags.HasM), spatialReference);
		// The envelope's rectangle, clockwise from its lower left corner (an empty envelope: an empty polygon).
		public static Polygon CreatePolygon(Envelope envelope, SpatialReference spatialReference = null) {
			var sr = spatialReference ?? envelope.SpatialReference;
			if (envelope.IsEmpty) return CreatePolygon(sr);
			MapPoint Corner(double x, double y) => new MapPoint(x, y, 0, false, sr);
			return CreatePolygon(new[] { Corner(envelope.XMin, envelope.YMin), Corner(envelope.XMin, envelope.YMax), Corner(envelope.XMax, envelope.YMax),
				Corner(envelope.XMax, envelope.YMin) }, sr);
		}
		public static Polygon CreatePolygon(Polygon polygon, SpatialReference spatialReference = null) =>
			new Polygon(polygon.Parts.Select(p => (IReadOnlyList<Segment>)p.ToList()).ToList(), polygon.HasZ, polygon.HasM, spatialReference ?? polygon.SpatialReference);
	}
}
