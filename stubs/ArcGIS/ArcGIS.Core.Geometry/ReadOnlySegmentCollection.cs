// Stand-in for the GIS host's SDK: the segments of one part, in order.
using System.Collections;
using System.Collections.Generic;

namespace ArcGIS.Core.Geometry {
	public sealed class ReadOnlySegmentCollection : IReadOnlyList<Segment> {
		private readonly IReadOnlyList<Segment> segments;
		internal ReadOnlySegmentCollection(IReadOnlyList<Segment> segments, SpatialReference spatialReference = null) { this.segments = segments; SpatialReference = spatialReference; }
		// The spatial reference of the geometry the part belongs to.
		public SpatialReference SpatialReference { get; }
		public Segment this[int index] => segments[index];
		public int Count => segments.Count;
		// The part's points: each segment's start, then the last one's end (none for no segment).
		public int PointCount => segments.Count == 0 ? 0 : segments.Count + 1;
		public IEnumerator<Segment> GetEnumerator() => segments.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
