// Stand-in for the GIS host's SDK: builds a polyline from the points or segments added to it, in order.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public sealed class PolylineBuilderEx {
		private readonly List<MapPoint> points = new List<MapPoint>();
		private readonly List<List<Segment>> parts = new List<List<Segment>>();
		public PolylineBuilderEx(SpatialReference spatialReference = null) { SpatialReference = spatialReference; }
		public PolylineBuilderEx(Polyline polyline) {
			SpatialReference = polyline.SpatialReference; HasZ = polyline.HasZ; HasM = polyline.HasM; HasID = polyline.HasID;
			foreach (var part in polyline.Parts) parts.Add(part.ToList());
		}
		public SpatialReference SpatialReference { get; set; }
		public bool HasZ { get; set; }
		public bool HasM { get; set; }
		public bool HasID { get; set; }
		public void AddPoints(IEnumerable<MapPoint> points) => this.points.AddRange(points);
		// The segments are added to the last part, or start a new one.
		public void AddSegments(IEnumerable<Segment> segments, bool startNewPart = false) {
			if (startNewPart || parts.Count == 0) parts.Add(new List<Segment>());
			parts[parts.Count - 1].AddRange(segments);
		}
		// The segment is added to the last part, or starts a new one.
		public void AddSegment(Segment segment, bool startNewPart = false) {
			if (startNewPart || parts.Count == 0) parts.Add(new List<Segment>());
			parts[parts.Count - 1].Add(segment);
		}
		public void AddPart(IEnumerable<Segment> segments) => parts.Add(segments.ToList());
		public void AddPart(IEnumerable<MapPoint> points) => parts.Add(Multipart.Lines(points.ToList(), SpatialReference).ToList());
		public void AddPart(IEnumerable<Coordinate2D> coordinates) => AddPart(coordinates.Select(coordinate => new MapPoint(coordinate.X, coordinate.Y, 0, false, SpatialReference)));
		public void AddParts(IEnumerable<IEnumerable<Segment>> parts) { foreach (var part in parts) AddPart(part); }
		public void SetEmpty() { points.Clear(); parts.Clear(); }
		public Polyline ToGeometry() {
			var polyline = parts.Count > 0
				? new Polyline(parts.Select(p => (IReadOnlyList<Segment>)p.ToList()).ToList(), HasZ, HasM, SpatialReference)
				: new Polyline(points.ToList(), HasZ, SpatialReference);
			polyline.HasID = HasID;
			return polyline;
		}
		// An empty polyline in the spatial reference.
		public static Polyline CreatePolyline(SpatialReference spatialReference) => new Polyline(new IReadOnlyList<Segment>[0], false, false, spatialReference);
		public static Polyline CreatePolyline(IEnumerable<MapPoint> points, SpatialReference spatialReference = null) {
			var list = points.ToList();
			return new Polyline(list, list.Any(p => p.HasZ), spatialReference);
		}
		public static Polyline CreatePolyline(IEnumerable<Coordinate2D> coordinates, SpatialReference spatialReference = null) =>
			CreatePolyline(coordinates.Select(c => new MapPoint(c.X, c.Y, 0, false, spatialReference)), spatialReference);
		public static Polyline CreatePolyline(IEnumerable<MapPoint> points, AttributeFlags attributeFlags, SpatialReference spatialReference = null) {
			var list = points.ToList();
			return new Polyline(new[] { Multipart.Lines(list, spatialReference) }, list, attributeFlags.HasFlag(AttributeFlags.HasZ), attributeFlags.HasFlag(AttributeFlags.HasM), spatialReference);
		}
		public static Polyline CreatePolyline(Segment segment, SpatialReference spatialReference = null) => CreatePolyline(new[] { segment }, spatialReference);
		public static Polyline CreatePolyline(IEnumerable<Segment> segments, SpatialReference spatialReference = null) {
			var list = segments.ToList();
			return new Polyline(new[] { list }, list.Any(s => s.HasZ), list.Any(s => s.HasM), spatialReference);
		}
		public static Polyline CreatePolyline(IEnumerable<Segment> segments, SpatialReference spatialReference, bool hasZ, bool hasM) =>
			new Polyline(new[] { segments.ToList() }, hasZ, hasM, spatialReference);
		public static Polyline CreatePolyline(IEnumerable<Segment> segments, AttributeFlags attributeFlags, SpatialReference spatialReference = null) =>
			new Polyline(new[] { segments.ToList() }, attributeFlags.HasFlag(AttributeFlags.HasZ), attributeFlags.HasFlag(AttributeFlags.HasM), spatialReference);
		public static Polyline CreatePolyline(Polyline polyline, SpatialReference spatialReference = null) =>
			new Polyline(polyline.Parts.Select(p => (IReadOnlyList<Segment>)p.ToList()).ToList(), polyline.Points, polyline.HasZ, polyline.HasM, spatialReference ?? polyline.SpatialReference);
	}
}
