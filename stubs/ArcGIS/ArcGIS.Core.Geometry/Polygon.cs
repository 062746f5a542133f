// Stand-in for the GIS host's SDK: a polygon, the rings it was built from in order; its area is not stood in for curved rings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Geometry {
	public sealed class Polygon : Multipart {
		internal Polygon(IReadOnlyList<IReadOnlyList<Segment>> parts, bool hasZ, bool hasM, SpatialReference spatialReference)
			: base(parts, hasZ, hasM, spatialReference) { }
		public override GeometryType GeometryType => GeometryType.Polygon;
		// Shoelace sum over each ring; clockwise rings count positive, as the host's outer rings do.
		public double Area => Parts.Sum(ring => {
			if (ring.Any(s => s.SegmentType != SegmentType.Line)) throw new NotSupportedException("The area of curved rings is not stood in.");
			return ring.Sum(s => s.StartPoint.Y * s.EndPoint.X - s.StartPoint.X * s.EndPoint.Y) / 2;
		});
		// An exterior ring is clockwise (its shoelace sum positive, as Area counts it).
		public bool IsExteriorRing(int partIndex) => Parts[partIndex].Sum(s => s.StartPoint.Y * s.EndPoint.X - s.StartPoint.X * s.EndPoint.Y) > 0;
	}
}
