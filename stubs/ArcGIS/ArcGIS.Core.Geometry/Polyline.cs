// Stand-in for the GIS host's SDK: a polyline, the parts it was built from in order.
using System.Collections.Generic;

namespace ArcGIS.Core.Geometry {
	public sealed class Polyline : Multipart {
		internal Polyline(IReadOnlyList<MapPoint> points, bool hasZ, SpatialReference spatialReference)
			: base(new[] { Lines(points, spatialReference) }, points, hasZ, false, spatialReference) { }
		internal Polyline(IReadOnlyList<IReadOnlyList<Segment>> parts, bool hasZ, bool hasM, SpatialReference spatialReference)
			: base(parts, hasZ, hasM, spatialReference) { }
		internal Polyline(IReadOnlyList<IReadOnlyList<Segment>> parts, IReadOnlyList<MapPoint> points, bool hasZ, bool hasM, SpatialReference spatialReference)
			: base(parts, points, hasZ, hasM, spatialReference) { }
		public override GeometryType GeometryType => GeometryType.Polyline;
	}
}
