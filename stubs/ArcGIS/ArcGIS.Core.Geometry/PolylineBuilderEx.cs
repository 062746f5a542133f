// Stand-in for the GIS host's SDK: builds a polyline from the points or segments added to it, in order.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public sealed class PolylineBuilderEx {
		private readonly List<MapPoint> points = new List<MapPoint>();
		private readonly List<Segment> segments = new List<Segment>();
		private readonly SpatialReference spatialReference;
		public PolylineBuilderEx(SpatialReference spatialReference = null) { this.spatialReference = spatialReference; }
		public bool HasZ { get; set; }
		public bool HasM { get; set; }
		public void AddPoints(IEnumerable<MapPoint> points) => this.points.AddRange(points);
		public void AddSegments(IEnumerable<Segment> segments) => this.segments.AddRange(segments);
		public Polyline ToGeometry() => segments.Count > 0
			? new Polyline(new[] { segments.ToList() }, HasZ, HasM, spatialReference)
			: new Polyline(points.ToList(), HasZ, spatialReference);
		public static Polyline CreatePolyline(IEnumerable<MapPoint> points, SpatialReference spatialReference = null) {
			var list = points.ToList();
			return new Polyline(list, list.Any(p => p.HasZ), spatialReference);
		}
		public static Polyline CreatePolyline(IEnumerable<Segment> segments, AttributeFlags attributeFlags, SpatialReference spatialReference = null) =>
			new Polyline(new[] { segments.ToList() }, attributeFlags.HasFlag(AttributeFlags.HasZ), attributeFlags.HasFlag(AttributeFlags.HasM), spatialReference);
		public static Polyline CreatePolyline(Polyline polyline, SpatialReference spatialReference = null) =>
			new Polyline(polyline.Parts.Select(p => (IReadOnlyList<Segment>)p.ToList()).ToList(), polyline.Points, polyline.HasZ, polyline.HasM, spatialReference ?? polyline.SpatialReference);
	}
}
