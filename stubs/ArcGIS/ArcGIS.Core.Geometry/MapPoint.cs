// Stand-in for the GIS host's SDK: a point.
using System.Collections.Generic;

namespace ArcGIS.Core.Geometry {
	public sealed class MapPoint : Geometry {
		internal MapPoint(double x, double y, double z, bool hasZ, SpatialReference spatialReference) : base(spatialReference) {
			X = x; Y = y; Z = z; HasZ = hasZ;
		}
		public double X { get; }
		public double Y { get; }
		public double Z { get; }
		public bool HasZ { get; }
		public override GeometryType GeometryType => GeometryType.Point;
		internal override IReadOnlyList<MapPoint> Vertices => new[] { this };
		public bool IsEqual(Geometry other) => other is MapPoint p && p.X == X && p.Y == Y && p.Z == Z && p.HasZ == HasZ;
	}
}
