// Stand-in for the GIS host's SDK: a polyline or polygon, the parts (runs of segments) it was built from, in order.
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public abstract class Multipart : Geometry {
		internal Multipart(IReadOnlyList<IReadOnlyList<Segment>> parts, bool hasZ, bool hasM, SpatialReference spatialReference)
			: this(parts, parts.SelectMany(PartPoints).ToList(), hasZ, hasM, spatialReference) { }
		internal Multipart(IReadOnlyList<IReadOnlyList<Segment>> parts, IReadOnlyList<MapPoint> points, bool hasZ, bool hasM, SpatialReference spatialReference)
			: base(spatialReference, hasZ, hasM) {
			Parts = new ReadOnlyPartCollection(parts.Select(p => new ReadOnlySegmentCollection(p, spatialReference)).ToList());
			Points = new ReadOnlyPointCollection(points);
		}
		// A part's vertices: the first segment's start, then each segment's end.
		internal static IEnumerable<MapPoint> PartPoints(IEnumerable<Segment> part) =>
			part.Take(1).Select(s => s.StartPoint).Concat(part.Select(s => s.EndPoint));
		internal static IReadOnlyList<Segment> Lines(IReadOnlyList<MapPoint> points, SpatialReference spatialReference) =>
			Enumerable.Range(0, System.Math.Max(points.Count - 1, 0)).Select(i => (Segment)new LineSegment(points[i], points[i + 1], spatialReference)).ToList();
		public ReadOnlyPartCollection Parts { get; }
		public ReadOnlyPointCollection Points { get; }
		public IEnumerable<Segment> Segments => Parts.SelectMany(p => p);
		public int PartCount => Parts.Count;
		public bool HasCurves => Parts.Any(p => p.Any(s => s.SegmentType != SegmentType.Line));
		public double Length => Parts.Sum(p => p.Sum(s => s.Length));
		internal override IReadOnlyList<MapPoint> Vertices => Points;
		// As Geometry.IsEqual, part by part.
		public override bool IsEqual(Geometry other) => base.IsEqual(other) && other is Multipart multipart
			&& multipart.Parts.Count == Parts.Count && Parts.Zip(multipart.Parts, (a, b) => a.Count == b.Count).All(same => same);
	}
}
