// Stand-in for the GIS host's SDK: a polyline, the points it was built from in order.
using System.Collections.Generic;

namespace ArcGIS.Core.Geometry {
	public sealed class Polyline : Geometry {
		internal Polyline(IReadOnlyList<MapPoint> points, bool hasZ, SpatialReference spatialReference) : base(spatialReference) {
			Points = points; HasZ = hasZ;
		}
		public IReadOnlyList<MapPoint> Points { get; }
		public int PointCount => Points.Count;
		public bool HasZ { get; }
		public override GeometryType GeometryType => GeometryType.Polyline;
		internal override IReadOnlyList<MapPoint> Vertices => Points;
	}
}
